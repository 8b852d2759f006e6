/*
 * Holds one event record, an E_EVENT key with a TString description, and converts it between an
 * instance, a PropTable, a SimpleJSON node and a JSON-like string. T_EVENT adds keyed storage on
 * top: its static LIST is shared by every T_EVENT, GetKey1 reports the ID as the key, and OnAlloc
 * sets the ID from a key. The constructors create the TString before Initialize because every
 * overload writes into it.
 */
using System;

namespace Raldevex
{
    public class EVENT : IBaseObejct
    {
        public E_EVENT ID;
        private TString _Desc;
        public TString Desc
        {
            get { return _Desc; }
            // Assigning Desc keeps the existing TString and passes the new value to its
            // Initialize, instead of swapping the reference.
            set { _Desc.Initialize(value); }
        }

        public EVENT()
        {
            _Desc = new TString();
        }
        public EVENT(EVENT obj)
        {
            _Desc = new TString();
            Initialize(obj);
        }
        public EVENT(PropTable obj)
        {
            _Desc = new TString();
            Initialize(obj);
        }

        public void Initialize(IBaseObejct from)
        {
            var e_event = from as EVENT;
            // A failed cast, including for null, logs an error and leaves ID and Desc as they
            // were.
            if (e_event != null) // 형변환 성공
            {
                ID = e_event.ID;
                Desc = e_event.Desc;
            }
            else
            {
                Log.Message(LOG_TYPE.ERROR, "Cannot Initialize [name]:EVENT");
            }
        }

        public void Initialize(PropTable obj)
        {
            ID = Parse(obj.ToStr("ID"));
            _Desc.Initialize(obj.ToTable("Desc"));
        }

        public void Initialize(SimpleJSON.JSONNode obj)
        {
            ID = Parse(obj["ID"].Value);
            _Desc.Initialize(obj["Desc"]);
        }

        override public string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("{");
            {
                sb.Append("\"ID\"");
                sb.Append(":\"");
                sb.Append(ID.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"Desc\"");
                sb.Append(":");
                // Desc is appended without surrounding quotes, so its own ToString output becomes
                // a nested value.
                sb.Append(Desc != null ? Desc.ToString() : "");
            }
            sb.Append("");
            sb.Append("}");
            return sb.ToString();
        }

        public PropTable ToTable()
        {
            var table = new PropTable("EVENT");
            table.Attach("ID", "E_EVENT", false, true, ID.ToString());
            table.Attach("Desc", "TString", Desc.ToTable());
            return table;
        }

        public static E_EVENT Parse(string name)
        {
            int num;
            // Numeric text is cast straight to E_EVENT, so "5" returns (E_EVENT)5 whether or not a
            // member has that value. Names must match exactly, including letter case.
            if (Int32.TryParse(name, out num) )
            {
                return (E_EVENT)num;
            }

            if (name == "NONE") return E_EVENT.NONE;
            if (name == "EPISODE") return E_EVENT.EPISODE;
            if (name == "INVITE") return E_EVENT.INVITE;
            if (name == "LOGIN") return E_EVENT.LOGIN;
            if (name == "REVIEW") return E_EVENT.REVIEW;
            if (name == "FIRST_PURCHASE") return E_EVENT.FIRST_PURCHASE;
            if (name == "COUPON_JCG") return E_EVENT.COUPON_JCG;
            if (name == "COUPON_YTOP10") return E_EVENT.COUPON_YTOP10;
            if (name == "COUPON_HUNGRY") return E_EVENT.COUPON_HUNGRY;
            if (name == "LINK_YTOP10") return E_EVENT.LINK_YTOP10;
            if (name == "FACEBOOK_LIKE") return E_EVENT.FACEBOOK_LIKE;
            if (name == "FACEBOOK_SCRAP") return E_EVENT.FACEBOOK_SCRAP;
            if (name == "ONE_PLUS_ONE") return E_EVENT.ONE_PLUS_ONE;
            if (name == "WEEKLY") return E_EVENT.WEEKLY;
            if (name == "WELCOME") return E_EVENT.WELCOME;
            if (name == "APPLE_REVIEW") return E_EVENT.APPLE_REVIEW;

            // Unmatched text, including null, returns NONE, so a mistyped name cannot be told
            // apart from an explicit NONE.
            return E_EVENT.NONE;
        }
    }

    public class T_EVENT : EVENT, IContents<E_EVENT>
    {
        /// <summary>
        /// One static container serves all T_EVENT objects, and it is typed to the E_EVENT key that
        /// GetKey1 returns.
        /// </summary>
        public static Container_C1<T_EVENT, E_EVENT> LIST = new Container_C1<T_EVENT, E_EVENT>();
        public E_EVENT GetKey1()
        {
            return ID;
        }
        public void OnAlloc(E_EVENT key)
        {
            ID = key;
        }
        /// <summary>
        /// Both methods are empty, so nothing is reset or released here.
        /// </summary>
        public void OnFree() { }
        public void Dispose() { }
    }
}
