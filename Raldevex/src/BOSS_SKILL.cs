/*
 * Holds one boss skill record, an E_BOSS_SKILL key plus a TString description, and converts it
 * between another instance, a PropTable, a SimpleJSON node and a JSON-like string, and back to a
 * PropTable. Every constructor creates the TString before calling Initialize, because each
 * Initialize overload writes into that existing object rather than replacing it. Parse turns
 * stored text into the enum, and DocBundleInfo also uses it for its boss skill fields.
 */
using System;

namespace Raldevex
{
    public class BOSS_SKILL : IBaseObejct
    {
        public E_BOSS_SKILL ID;
        private TString _Desc;
        public TString Desc
        {
            get { return _Desc; }
            // The setter keeps the same _Desc instance and passes the incoming value to that
            // instance's Initialize. Code that holds a reference from the getter therefore still
            // sees the live object after an assignment.
            set { _Desc.Initialize(value); }
        }

        public BOSS_SKILL()
        {
            _Desc = new TString();
        }
        public BOSS_SKILL(BOSS_SKILL obj)
        {
            _Desc = new TString();
            Initialize(obj);
        }
        public BOSS_SKILL(PropTable obj)
        {
            _Desc = new TString();
            Initialize(obj);
        }

        public void Initialize(IBaseObejct from)
        {
            // A null or differently typed argument fails the cast. The error is logged and both
            // fields keep their previous values.
            var boss_skill = from as BOSS_SKILL;
            if (boss_skill != null) // 형변환 성공
            {
                ID = boss_skill.ID;
                Desc = boss_skill.Desc;
            }
            else
            {
                Log.Message(LOG_TYPE.ERROR, "Cannot Initialize [name]:BOSS_SKILL");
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
            var table = new PropTable("BOSS_SKILL");
            table.Attach("ID", "E_BOSS_SKILL", false, true, ID.ToString());
            table.Attach("Desc", "TString", Desc.ToTable());
            return table;
        }

        public static E_BOSS_SKILL Parse(string name)
        {
            int num;
            // Numeric text is cast directly, with no check against the declared names, so "99"
            // yields (E_BOSS_SKILL)99 even if no member has that value.
            if (Int32.TryParse(name, out num) )
            {
                return (E_BOSS_SKILL)num;
            }

            if (name == "NONE") return E_BOSS_SKILL.NONE;
            if (name == "BUBBLE") return E_BOSS_SKILL.BUBBLE;
            if (name == "FIRE") return E_BOSS_SKILL.FIRE;
            if (name == "FOG") return E_BOSS_SKILL.FOG;
            if (name == "ICE") return E_BOSS_SKILL.ICE;
            if (name == "JAM") return E_BOSS_SKILL.JAM;
            if (name == "SKULL") return E_BOSS_SKILL.SKULL;
            if (name == "STONE") return E_BOSS_SKILL.STONE;
            if (name == "THORN") return E_BOSS_SKILL.THORN;
            if (name == "WOOD1") return E_BOSS_SKILL.WOOD1;
            if (name == "WOOD2") return E_BOSS_SKILL.WOOD2;

            // Name matching is case-sensitive, so "fire", null or any other unmatched text ends
            // here as NONE.
            return E_BOSS_SKILL.NONE;
        }
    }
}
