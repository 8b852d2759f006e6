/*
 * Holds one item record, an E_ITEM key with a TString description, and converts it between an
 * instance, a PropTable, a SimpleJSON node and a JSON-like string. Parse maps stored text to
 * E_ITEM, and DocBundleInfo also uses it for its four item slots. T_ITEM adds keyed storage
 * through a static LIST shared by all T_ITEM objects, with GetKey1 reading the ID and OnAlloc
 * setting it.
 */
using System;

namespace Raldevex
{
    public class ITEM : IBaseObejct
    {
        public E_ITEM ID;
        private TString _Desc;
        public TString Desc
        {
            get { return _Desc; }
            // The setter reuses _Desc and passes the value to its Initialize, which is why each
            // constructor must create _Desc first.
            set { _Desc.Initialize(value); }
        }

        public ITEM()
        {
            _Desc = new TString();
        }
        public ITEM(ITEM obj)
        {
            _Desc = new TString();
            Initialize(obj);
        }
        public ITEM(PropTable obj)
        {
            _Desc = new TString();
            Initialize(obj);
        }

        public void Initialize(IBaseObejct from)
        {
            var item = from as ITEM;
            // A null or differently typed argument fails the cast, logs an error, and leaves both
            // fields unchanged.
            if (item != null) // 형변환 성공
            {
                ID = item.ID;
                Desc = item.Desc;
            }
            else
            {
                Log.Message(LOG_TYPE.ERROR, "Cannot Initialize [name]:ITEM");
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
                sb.Append(Desc != null ? Desc.ToString() : "");
            }
            sb.Append("");
            sb.Append("}");
            return sb.ToString();
        }

        public PropTable ToTable()
        {
            var table = new PropTable("ITEM");
            table.Attach("ID", "E_ITEM", false, true, ID.ToString());
            table.Attach("Desc", "TString", Desc.ToTable());
            return table;
        }
    
        public static E_ITEM Parse(string name)
        {
            int num;
            // Digits are checked before names, so "4" returns (E_ITEM)4 directly.
            if (Int32.TryParse(name, out num) )
            {
                return (E_ITEM)num;
            }
            // A null name matches no case and falls through to NONE, as does any unlisted or
            // differently cased name such as "bomb".
            switch(name)
            {
                case "NONE": return E_ITEM.NONE;
                case "BANANA": return E_ITEM.BANANA;
                case "COIN": return E_ITEM.COIN;
                case "BOMB": return E_ITEM.BOMB;
                case "SHIELD": return E_ITEM.SHIELD;
                case "GUIDE": return E_ITEM.GUIDE;
                case "RAINBOW": return E_ITEM.RAINBOW;
                case "TELESCOPE": return E_ITEM.TELESCOPE;
                case "MORE_TURN": return E_ITEM.MORE_TURN;
            }
            return E_ITEM.NONE;
        }
    }
    
    public class T_ITEM : ITEM, IContents<E_ITEM>
    {
        public static Container_C1<T_ITEM, E_ITEM> LIST = new Container_C1<T_ITEM, E_ITEM>();
        public E_ITEM GetKey1()
        {
            return ID;
        }
        /// <summary>
        /// Sets ID so that GetKey1 returns the same key afterward.
        /// </summary>
        public void OnAlloc(E_ITEM key)
        {
            ID = key;
        }
        public void OnFree() { }
        public void Dispose() { }
    }
}
