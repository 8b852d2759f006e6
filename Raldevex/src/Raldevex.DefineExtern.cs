/*
 * Defines three record types, CELL, GROUP and TUTORIAL, that each pair an enum ID with a TString
 * description and move that pair between name strings, PropTable, SimpleJSON nodes and JSON-like
 * text. Each record's static Parse turns a name or a number into its enum, and both the PropTable
 * and the JSON Initialize overloads use it to read the ID. ToTable and ToString write the ID back
 * as its enum name, which Parse can read again. Each T_ subclass adds a static LIST shared by all
 * its instances and keeps its ID equal to the key given to OnAlloc and reported by GetKey1. Every
 * constructor allocates the description before calling Initialize, because each successful
 * Initialize path writes into it.
 */
using System;
using System.Linq;
using System.Text;

namespace Raldevex
{
    /// <summary>
    /// Record for one E_CELL value; the public ID field has no checks, so any enum value, defined
    /// or not, can be stored in it.
    /// </summary>
    public class CELL : IBaseObejct
    {
        public E_CELL ID;
        /// <summary>
        /// Owned description: each constructor creates it once and nothing in this class ever
        /// replaces it, so a reference obtained through Desc stays tied to this record.
        /// </summary>
        private TString _Desc;


        /// <summary>
        /// Numbers are tried before names: any string Int32.TryParse accepts, including a sign or
        /// surrounding whitespace, is cast straight to E_CELL without checking that the value is
        /// defined, so "7" gives (E_CELL)7 and "-1" gives (E_CELL)(-1).
        /// </summary>
        public static E_CELL Parse(string name)
        {
            int _value;
            if (Int32.TryParse(name, out _value)) return (E_CELL)_value;
            // Name matching is exact and case-sensitive, so "bomb" or "BOMB " with a trailing
            // space matches no case and falls through to the default.
            switch (name)
            {
                case "DELETED": return E_CELL.DELETED;
                case "EMPTY": return E_CELL.EMPTY;
                case "RED_ANIMAL": return E_CELL.RED_ANIMAL;
                case "RED_BEE": return E_CELL.RED_BEE;
                case "RED_COIN": return E_CELL.RED_COIN;
                case "RED_EMPTY": return E_CELL.RED_EMPTY;
                case "RED_MINUS": return E_CELL.RED_MINUS;
                case "RED_PLUS": return E_CELL.RED_PLUS;
                case "INK_RED": return E_CELL.INK_RED;
                case "YELLOW_ANIMAL": return E_CELL.YELLOW_ANIMAL;
                case "YELLOW_BEE": return E_CELL.YELLOW_BEE;
                case "YELLOW_COIN": return E_CELL.YELLOW_COIN;
                case "YELLOW_EMPTY": return E_CELL.YELLOW_EMPTY;
                case "YELLOW_MINUS": return E_CELL.YELLOW_MINUS;
                case "YELLOW_PLUS": return E_CELL.YELLOW_PLUS;
                case "INK_YELLOW": return E_CELL.INK_YELLOW;
                case "BLUE_ANIMAL": return E_CELL.BLUE_ANIMAL;
                case "BLUE_BEE": return E_CELL.BLUE_BEE;
                case "BLUE_COIN": return E_CELL.BLUE_COIN;
                case "BLUE_EMPTY": return E_CELL.BLUE_EMPTY;
                case "BLUE_MINUS": return E_CELL.BLUE_MINUS;
                case "BLUE_PLUS": return E_CELL.BLUE_PLUS;
                case "INK_BLUE": return E_CELL.INK_BLUE;
                case "BROWN_ANIMAL": return E_CELL.BROWN_ANIMAL;
                case "BROWN_BEE": return E_CELL.BROWN_BEE;
                case "BROWN_COIN": return E_CELL.BROWN_COIN;
                case "BROWN_EMPTY": return E_CELL.BROWN_EMPTY;
                case "BROWN_MINUS": return E_CELL.BROWN_MINUS;
                case "BROWN_PLUS": return E_CELL.BROWN_PLUS;
                case "INK_BROWN": return E_CELL.INK_BROWN;
                case "GREEN_ANIMAL": return E_CELL.GREEN_ANIMAL;
                case "GREEN_BEE": return E_CELL.GREEN_BEE;
                case "GREEN_COIN": return E_CELL.GREEN_COIN;
                case "GREEN_EMPTY": return E_CELL.GREEN_EMPTY;
                case "GREEN_MINUS": return E_CELL.GREEN_MINUS;
                case "GREEN_PLUS": return E_CELL.GREEN_PLUS;
                case "INK_GREEN": return E_CELL.INK_GREEN;
                case "PURPLE_ANIMAL": return E_CELL.PURPLE_ANIMAL;
                case "PURPLE_BEE": return E_CELL.PURPLE_BEE;
                case "PURPLE_COIN": return E_CELL.PURPLE_COIN;
                case "PURPLE_EMPTY": return E_CELL.PURPLE_EMPTY;
                case "PURPLE_MINUS": return E_CELL.PURPLE_MINUS;
                case "PURPLE_PLUS": return E_CELL.PURPLE_PLUS;
                case "INK_PURPLE": return E_CELL.INK_PURPLE;
                case "PINK_ANIMAL": return E_CELL.PINK_ANIMAL;
                case "PINK_BEE": return E_CELL.PINK_BEE;
                case "PINK_COIN": return E_CELL.PINK_COIN;
                case "PINK_EMPTY": return E_CELL.PINK_EMPTY;
                case "PINK_MINUS": return E_CELL.PINK_MINUS;
                case "PINK_PLUS": return E_CELL.PINK_PLUS;
                case "INK_PINK": return E_CELL.INK_PINK;
                case "RAINBOW": return E_CELL.RAINBOW;
                case "ARROW_DOWN": return E_CELL.ARROW_DOWN;
                case "ARROW_LEFT": return E_CELL.ARROW_LEFT;
                case "ARROW_LEFT_DOWN": return E_CELL.ARROW_LEFT_DOWN;
                case "ARROW_LEFT_UP": return E_CELL.ARROW_LEFT_UP;
                case "ARROW_RIGHT": return E_CELL.ARROW_RIGHT;
                case "ARROW_RIGHT_DOWN": return E_CELL.ARROW_RIGHT_DOWN;
                case "ARROW_RIGHT_UP": return E_CELL.ARROW_RIGHT_UP;
                case "BOMB": return E_CELL.BOMB;
                case "BURN": return E_CELL.BURN;
                case "COIN": return E_CELL.COIN;
                case "FIRE": return E_CELL.FIRE;
                case "FOG": return E_CELL.FOG;
                case "ICE_1": return E_CELL.ICE_1;
                case "JAM": return E_CELL.JAM;
                case "LIGHTNING": return E_CELL.LIGHTNING;
                case "SKELETON": return E_CELL.SKELETON;
                case "STAR": return E_CELL.STAR;
                case "STEEL": return E_CELL.STEEL;
                case "STONE": return E_CELL.STONE;
                case "STONE_2": return E_CELL.STONE_2;
                case "THORN": return E_CELL.THORN;
                case "WOOD": return E_CELL.WOOD;
                case "WOOD_2": return E_CELL.WOOD_2;
                // MAX_COUNT is accepted like any other name and comes back as that enum value.
                case "MAX_COUNT": return E_CELL.MAX_COUNT;
                // Unknown names and a null string both end here, because a switch on a null string
                // matches no case; the DELETED result cannot be told apart from a real "DELETED"
                // input.
                default: 
                return E_CELL.DELETED;
            }
        }
        /// <summary>
        /// The getter returns the owned instance itself, so edits made through it change this
        /// record; the setter passes the value to the owned instance's Initialize and keeps the
        /// same _Desc object instead of storing the given reference.
        /// </summary>
        public TString Desc { get { return _Desc; }set { _Desc.Initialize(value); } }

        public CELL()
        {
            // _Desc must exist before any Initialize call: the PropTable and JSON overloads call
            // _Desc.Initialize, and the copy overload goes through the Desc setter, so without it
            // those calls throw NullReferenceException.
            this._Desc = new TString();
        }

        /// <summary>
        /// If obj is null or the copy is rejected, Initialize logs a warning and the new record
        /// keeps ID at its default of 0 with a freshly constructed description.
        /// </summary>
        public CELL(CELL obj)
        {
            this._Desc = new TString();
            this.Initialize(obj);
        }

        /// <summary>
        /// Builds the record from a PropTable, reading the "ID" and "Desc" fields that ToTable
        /// writes.
        /// </summary>
        public CELL(PropTable obj)
        {
            this._Desc = new TString();
            this.Initialize(obj);
        }

        /// <summary>
        /// Copies only from a CELL or a subclass such as T_CELL; any other type, or null, logs a
        /// warning and leaves this record unchanged.
        /// </summary>
        public void Initialize(IBaseObejct from)
        {
            CELL source = from as CELL;
            if (source == null)
            {
                Log.Message(LOG_TYPE.WARN, "Cannot Initialize [name]:CELL");
                return;
            }
            this.ID = source.ID;
            // This goes through the Desc setter, so the source's description is handed to this
            // record's own instance and the two records never share one TString.
            this.Desc = source.Desc;

        }


        public void Initialize(PropTable obj)
        {
            // The ID is read as text and run through Parse, so the table may hold either the enum
            // name or its number.
            this.ID = CELL.Parse(obj.ToStr("ID"));
            this._Desc.Initialize(obj.ToTable("Desc"));
        }

        public void Initialize(SimpleJSON.JSONNode obj)
        {
            // The same rule applies as in the PropTable path: the "ID" value is parsed by name or
            // by number, and an unmatched value becomes DELETED.
            this.ID = CELL.Parse(obj["ID"].Value);
            this._Desc.Initialize(obj["Desc"]);
        }

        /// <summary>
        /// Builds JSON-like text: the ID is quoted and written as its enum name, or as its number
        /// when the value is undefined, while Desc is inserted unquoted through its own ToString,
        /// for example {"ID":"BOMB","Desc":...}.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{");
            sb.Append("\"ID\"" + ":" + "\"").Append(this.ID).Append("\"");
            sb.Append(",");
            // The empty-string appends add nothing, and the Desc text is placed as is, so the
            // output is well-formed JSON only if TString renders itself as a JSON value.
            sb.Append("\"Desc\"" + ":" + "").Append(this.Desc).Append("");
            sb.Append("}");

            return sb.ToString();
        }

        /// <summary>
        /// Writes the record into a PropTable named "CELL". The ID is stored as its enum ToString
        /// text under the type "E_CELL", which Parse reads back. Desc is stored as a nested table
        /// from its own ToTable.
        /// </summary>
        public PropTable ToTable()
        {
            PropTable _table = new PropTable("CELL");
            _table.Attach("ID", "E_CELL", false, true, this.ID.ToString());
            _table.Attach("Desc", "TString", this.Desc.ToTable());


            return _table;
        }

    }

    /// <summary>
    /// Container-held variant of CELL. LIST is one static instance shared by the whole program, and
    /// because OnAlloc stores its key in ID, GetKey1 later reports that same key.
    /// </summary>
    public class T_CELL : CELL, IContents<E_CELL>, IDisposable
    {
        public static Container_C1<T_CELL, E_CELL> LIST = new Container_C1<T_CELL, E_CELL>();

        public E_CELL GetKey1() { return ID; }
        /// <summary>
        /// Only the ID is set; the description keeps whatever the constructor or an earlier
        /// Initialize left in it.
        /// </summary>
        public void OnAlloc(E_CELL key)
        {
            ID = key;
        }
        /// <summary>
        /// OnFree and Dispose do nothing, so a freed or disposed entry keeps its ID and its
        /// description.
        /// </summary>
        public void OnFree()
        {
        }
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Same shape as CELL but for E_GROUP values; only the Parse table and its fallback differ.
    /// </summary>
    public class GROUP : IBaseObejct
    {
        public E_GROUP ID;
        private TString _Desc;


        /// <summary>
        /// Numeric strings are cast unchecked as in CELL.Parse. An unknown name, a null string or a
        /// case mismatch yields ALL_CLEAR, which is also a real value, so "score" becomes
        /// ALL_CLEAR, not SCORE.
        /// </summary>
        public static E_GROUP Parse(string name)
        {
            int _value;
            if (Int32.TryParse(name, out _value)) return (E_GROUP)_value;
            switch (name)
            {
                case "ALL_CLEAR": return E_GROUP.ALL_CLEAR;
                case "COLLECT": return E_GROUP.COLLECT;
                case "DROP": return E_GROUP.DROP;
                case "RESCUE": return E_GROUP.RESCUE;
                case "SCORE": return E_GROUP.SCORE;
                default: 
                return E_GROUP.ALL_CLEAR;
            }
        }
        public TString Desc { get { return _Desc; }set { _Desc.Initialize(value); } }

        public GROUP()
        {
            this._Desc = new TString();
        }

        public GROUP(GROUP obj)
        {
            this._Desc = new TString();
            this.Initialize(obj);
        }

        public GROUP(PropTable obj)
        {
            this._Desc = new TString();
            this.Initialize(obj);
        }

        public void Initialize(IBaseObejct from)
        {
            // Accepts only a GROUP or a subclass such as T_GROUP; anything else logs a warning and
            // returns with ID and Desc untouched.
            GROUP source = from as GROUP;
            if (source == null)
            {
                Log.Message(LOG_TYPE.WARN, "Cannot Initialize [name]:GROUP");
                return;
            }
            this.ID = source.ID;
            this.Desc = source.Desc;

        }


        public void Initialize(PropTable obj)
        {
            this.ID = GROUP.Parse(obj.ToStr("ID"));
            this._Desc.Initialize(obj.ToTable("Desc"));
        }

        public void Initialize(SimpleJSON.JSONNode obj)
        {
            this.ID = GROUP.Parse(obj["ID"].Value);
            this._Desc.Initialize(obj["Desc"]);
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{");
            sb.Append("\"ID\"" + ":" + "\"").Append(this.ID).Append("\"");
            sb.Append(",");
            sb.Append("\"Desc\"" + ":" + "").Append(this.Desc).Append("");
            sb.Append("}");

            return sb.ToString();
        }

        /// <summary>
        /// Writes the same layout as CELL.ToTable, under the table name "GROUP" with the ID type
        /// "E_GROUP".
        /// </summary>
        public PropTable ToTable()
        {
            PropTable _table = new PropTable("GROUP");
            _table.Attach("ID", "E_GROUP", false, true, this.ID.ToString());
            _table.Attach("Desc", "TString", this.Desc.ToTable());


            return _table;
        }

    }

    /// <summary>
    /// Same container pairing as T_CELL, with E_GROUP as the key that OnAlloc stores and GetKey1
    /// returns.
    /// </summary>
    public class T_GROUP : GROUP, IContents<E_GROUP>, IDisposable
    {
        public static Container_C1<T_GROUP, E_GROUP> LIST = new Container_C1<T_GROUP, E_GROUP>();

        public E_GROUP GetKey1() { return ID; }
        public void OnAlloc(E_GROUP key)
        {
            ID = key;
        }
        public void OnFree()
        {
        }
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Same shape as CELL but for E_TUTORIAL values.
    /// </summary>
    public class TUTORIAL : IBaseObejct
    {
        public E_TUTORIAL ID;
        private TString _Desc;


        /// <summary>
        /// Unknown, null or wrongly cased names fall back to NONE. Several names here differ from
        /// the CELL names, such as "ICE" against "ICE_1" and "WOOD1" against "WOOD", so passing
        /// "ICE_1" here gives NONE.
        /// </summary>
        public static E_TUTORIAL Parse(string name)
        {
            int _value;
            if (Int32.TryParse(name, out _value)) return (E_TUTORIAL)_value;
            switch (name)
            {
                case "NONE": return E_TUTORIAL.NONE;
                case "BOSS": return E_TUTORIAL.BOSS;
                case "SHOOTING": return E_TUTORIAL.SHOOTING;
                case "ITEM_BOMB": return E_TUTORIAL.ITEM_BOMB;
                case "ITEM_GUIDE": return E_TUTORIAL.ITEM_GUIDE;
                case "ITEM_RAINBOW": return E_TUTORIAL.ITEM_RAINBOW;
                case "ITEM_SHIELD": return E_TUTORIAL.ITEM_SHIELD;
                case "ITEM_TELESCOPE": return E_TUTORIAL.ITEM_TELESCOPE;
                case "ITEM_006": return E_TUTORIAL.ITEM_006;
                case "ITEM_007": return E_TUTORIAL.ITEM_007;
                case "ITEM_008": return E_TUTORIAL.ITEM_008;
                case "SKILL_FOG": return E_TUTORIAL.SKILL_FOG;
                case "SKILL_002": return E_TUTORIAL.SKILL_002;
                case "SKILL_003": return E_TUTORIAL.SKILL_003;
                case "SKILL_004": return E_TUTORIAL.SKILL_004;
                case "ANIMAL": return E_TUTORIAL.ANIMAL;
                case "ARROW": return E_TUTORIAL.ARROW;
                case "COIN": return E_TUTORIAL.COIN;
                case "EMPTY": return E_TUTORIAL.EMPTY;
                case "FIRE": return E_TUTORIAL.FIRE;
                case "ICE": return E_TUTORIAL.ICE;
                case "INK": return E_TUTORIAL.INK;
                case "JAM": return E_TUTORIAL.JAM;
                case "LIGHTNING": return E_TUTORIAL.LIGHTNING;
                case "PLUS": return E_TUTORIAL.PLUS;
                case "MINUS": return E_TUTORIAL.MINUS;
                case "SKULL": return E_TUTORIAL.SKULL;
                case "STAR": return E_TUTORIAL.STAR;
                case "STONE": return E_TUTORIAL.STONE;
                case "STEEL": return E_TUTORIAL.STEEL;
                case "THORN": return E_TUTORIAL.THORN;
                case "WOOD1": return E_TUTORIAL.WOOD1;
                case "WOOD2": return E_TUTORIAL.WOOD2;
                default: 
                return E_TUTORIAL.NONE;
            }
        }
        public TString Desc { get { return _Desc; }set { _Desc.Initialize(value); } }

        public TUTORIAL()
        {
            this._Desc = new TString();
        }

        public TUTORIAL(TUTORIAL obj)
        {
            this._Desc = new TString();
            this.Initialize(obj);
        }

        public TUTORIAL(PropTable obj)
        {
            this._Desc = new TString();
            this.Initialize(obj);
        }

        public void Initialize(IBaseObejct from)
        {
            TUTORIAL source = from as TUTORIAL;
            if (source == null)
            {
                Log.Message(LOG_TYPE.WARN, "Cannot Initialize [name]:TUTORIAL");
                return;
            }
            this.ID = source.ID;
            this.Desc = source.Desc;

        }


        public void Initialize(PropTable obj)
        {
            this.ID = TUTORIAL.Parse(obj.ToStr("ID"));
            this._Desc.Initialize(obj.ToTable("Desc"));
        }

        /// <summary>
        /// The ID goes through TUTORIAL.Parse, so an unmatched "ID" value yields NONE rather than
        /// raising an error.
        /// </summary>
        public void Initialize(SimpleJSON.JSONNode obj)
        {
            this.ID = TUTORIAL.Parse(obj["ID"].Value);
            this._Desc.Initialize(obj["Desc"]);
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{");
            sb.Append("\"ID\"" + ":" + "\"").Append(this.ID).Append("\"");
            sb.Append(",");
            sb.Append("\"Desc\"" + ":" + "").Append(this.Desc).Append("");
            sb.Append("}");

            return sb.ToString();
        }

        public PropTable ToTable()
        {
            PropTable _table = new PropTable("TUTORIAL");
            _table.Attach("ID", "E_TUTORIAL", false, true, this.ID.ToString());
            _table.Attach("Desc", "TString", this.Desc.ToTable());


            return _table;
        }

    }

    /// <summary>
    /// Same container pairing as T_CELL, with E_TUTORIAL as the key that OnAlloc stores and GetKey1
    /// returns.
    /// </summary>
    public class T_TUTORIAL : TUTORIAL, IContents<E_TUTORIAL>, IDisposable
    {
        public static Container_C1<T_TUTORIAL, E_TUTORIAL> LIST = new Container_C1<T_TUTORIAL, E_TUTORIAL>();

        public E_TUTORIAL GetKey1() { return ID; }
        public void OnAlloc(E_TUTORIAL key)
        {
            ID = key;
        }
        public void OnFree()
        {
        }
        public void Dispose()
        {
        }
    }
}
