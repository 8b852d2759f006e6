/*
 * Represents one row of ten E_CELL slots plus its row number, and converts it to and from a
 * PropTable, a SimpleJSON node, another instance and a JSON-like string. All field values travel
 * as text: enum slots as names handed to CELL.Parse, and row_number as decimal digits. The string
 * written by ToString feeds the JSON Initialize, and the table built by ToTable carries the same
 * keys that Initialize(PropTable) reads.
 */
using System;

namespace Raldevex
{
    public class DocBundleData : IBaseObejct
    {
        /// <summary>
        /// Starts at 0, and the slots start at DELETED, only for an object made with the
        /// no-argument constructor. The PropTable and JSON paths both overwrite all eleven fields.
        /// </summary>
        public int row_number = 0;
        /// <summary>
        /// The ten slots are handled identically in every method, always in order from color00 to
        /// color09.
        /// </summary>
        public E_CELL color00 = E_CELL.DELETED;
        public E_CELL color01 = E_CELL.DELETED;
        public E_CELL color02 = E_CELL.DELETED;
        public E_CELL color03 = E_CELL.DELETED;
        public E_CELL color04 = E_CELL.DELETED;
        public E_CELL color05 = E_CELL.DELETED;
        public E_CELL color06 = E_CELL.DELETED;
        public E_CELL color07 = E_CELL.DELETED;
        public E_CELL color08 = E_CELL.DELETED;
        public E_CELL color09 = E_CELL.DELETED;

        public DocBundleData()
        {
        }
        /// <summary>
        /// Delegates to the IBaseObejct overload, so passing null logs the cast error and leaves
        /// the defaults in place.
        /// </summary>
        public DocBundleData(DocBundleData obj)
        {
            Initialize(obj);
        }
        /// <summary>
        /// Delegates to Initialize(PropTable), which reads every key from the table.
        /// </summary>
        public DocBundleData(PropTable obj)
        {
            Initialize(obj);
        }
        
        public void Initialize(IBaseObejct from)
        {
            // When the cast fails, including for null, the error is logged and all eleven fields
            // keep their current values. On success every field is a value type, so the two
            // objects stay independent afterward.
            var class_from = from as DocBundleData;
            if (class_from != null) // 형변환 성공
            {
                this.row_number = class_from.row_number;
                this.color00 = class_from.color00;
                this.color01 = class_from.color01;
                this.color02 = class_from.color02;
                this.color03 = class_from.color03;
                this.color04 = class_from.color04;
                this.color05 = class_from.color05;
                this.color06 = class_from.color06;
                this.color07 = class_from.color07;
                this.color08 = class_from.color08;
                this.color09 = class_from.color09;
            }
            else
            {
                Log.Message(LOG_TYPE.ERROR, "Cannot Initialize [name]:DocBundleData");
            }
        }
        
        public void Initialize(PropTable obj)
        {
            // The eleven keys read here are the same ones ToTable attaches.
            this.row_number = obj.ToInt32("row_number");
            this.color00 = CELL.Parse(obj.ToStr("color00"));
            this.color01 = CELL.Parse(obj.ToStr("color01"));
            this.color02 = CELL.Parse(obj.ToStr("color02"));
            this.color03 = CELL.Parse(obj.ToStr("color03"));
            this.color04 = CELL.Parse(obj.ToStr("color04"));
            this.color05 = CELL.Parse(obj.ToStr("color05"));
            this.color06 = CELL.Parse(obj.ToStr("color06"));
            this.color07 = CELL.Parse(obj.ToStr("color07"));
            this.color08 = CELL.Parse(obj.ToStr("color08"));
            this.color09 = CELL.Parse(obj.ToStr("color09"));
        }
        
        public void Initialize(SimpleJSON.JSONNode obj)
        {
            // Int32.TryParse writes 0 into row_number when the text is not a valid integer, so a
            // bad value replaces any earlier number rather than leaving it; for example "4x" sets
            // 0.
            Int32.TryParse(obj["row_number"].Value, out this.row_number);
            // Each slot's text, such as the enum name ToString writes, goes through CELL.Parse on
            // its own.
            this.color00 = CELL.Parse(obj["color00"].Value);
            this.color01 = CELL.Parse(obj["color01"].Value);
            this.color02 = CELL.Parse(obj["color02"].Value);
            this.color03 = CELL.Parse(obj["color03"].Value);
            this.color04 = CELL.Parse(obj["color04"].Value);
            this.color05 = CELL.Parse(obj["color05"].Value);
            this.color06 = CELL.Parse(obj["color06"].Value);
            this.color07 = CELL.Parse(obj["color07"].Value);
            this.color08 = CELL.Parse(obj["color08"].Value);
            this.color09 = CELL.Parse(obj["color09"].Value);
        }

        /// <summary>
        /// Each cell is written as its quoted enum name, and row_number as a quoted number. For
        /// example, {"row_number":"4","color00":"DELETED",...} reads back through the JSON Initialize.
        /// </summary>
        override public string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("{");
            {
                sb.Append("\"row_number\"");
                sb.Append(":\"");
                sb.Append(row_number.ToString());
                sb.Append("\"");
            }
            // A comma is emitted before each field after the first, so the object never ends with
            // a trailing comma before the closing brace.
            sb.Append(",");
            {
                sb.Append("\"color00\"");
                sb.Append(":\"");
                sb.Append(color00.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color01\"");
                sb.Append(":\"");
                sb.Append(color01.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color02\"");
                sb.Append(":\"");
                sb.Append(color02.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color03\"");
                sb.Append(":\"");
                sb.Append(color03.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color04\"");
                sb.Append(":\"");
                sb.Append(color04.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color05\"");
                sb.Append(":\"");
                sb.Append(color05.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color06\"");
                sb.Append(":\"");
                sb.Append(color06.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color07\"");
                sb.Append(":\"");
                sb.Append(color07.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color08\"");
                sb.Append(":\"");
                sb.Append(color08.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"color09\"");
                sb.Append(":\"");
                sb.Append(color09.ToString());
                sb.Append("\"");
            }
            sb.Append("");
            sb.Append("}");
            return sb.ToString(); 
        }

        public PropTable ToTable()
        {
            // Every value is attached as a string next to its type name, and the two false flags
            // are the same for all eleven entries. Enum slots go in as names, for example DELETED,
            // not as numbers.
            var table = new PropTable("DocBundleData");
            table.Attach("row_number", "int", false, false, this.row_number.ToString());
            table.Attach("color00", "E_CELL", false, false, this.color00.ToString());
            table.Attach("color01", "E_CELL", false, false, this.color01.ToString());
            table.Attach("color02", "E_CELL", false, false, this.color02.ToString());
            table.Attach("color03", "E_CELL", false, false, this.color03.ToString());
            table.Attach("color04", "E_CELL", false, false, this.color04.ToString());
            table.Attach("color05", "E_CELL", false, false, this.color05.ToString());
            table.Attach("color06", "E_CELL", false, false, this.color06.ToString());
            table.Attach("color07", "E_CELL", false, false, this.color07.ToString());
            table.Attach("color08", "E_CELL", false, false, this.color08.ToString());
            table.Attach("color09", "E_CELL", false, false, this.color09.ToString());
            return table;
        }
    }
}
