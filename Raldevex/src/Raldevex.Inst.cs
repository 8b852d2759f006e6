/*
 * Holds two plain data records, a block of map-wide settings and a per-island position, and
 * converts each between PropTable, SimpleJSON nodes and a JSON-like string. Both records follow
 * one pattern. The copy overload of Initialize copies every field from a record of the same type,
 * the PropTable overload reads typed values by field name, and the JSON overload parses each value
 * from its text. ToString writes every value as a quoted string, and ToTable writes each field
 * with a type tag of int, float, bool or string. Because ToString quotes numbers and booleans,
 * reading its output back goes through the JSON overload's TryParse calls, not through JSON number
 * types.
 */
using System;
using System.Linq;
using System.Text;

namespace Raldevex
{
    /// <summary>
    /// Fourteen public fields with no validation; whatever value a source provides is stored as is.
    /// </summary>
    public class DocMapInfo : IBaseObejct
    {
        public Int32 install_version;
        public Int32 version_background;
        public Int32 version_tile;
        public Int32 version;
        public Int32 version_event;
        public Int32 max_background;
        public Int32 max_episode;
        public Int32 max_map_tile;
        public Single edge_left;
        public Single edge_right;
        public Single edge_top;
        public Single edge_bottom;
        public Boolean maintain;
        public String server_msg;


        /// <summary>
        /// Only this constructor sets server_msg to an empty string. The copy and PropTable
        /// constructors leave it null until Initialize assigns it, and it stays null if the copy is
        /// rejected.
        /// </summary>
        public DocMapInfo()
        {
            server_msg = "";
        }

        public DocMapInfo(DocMapInfo obj)
        {
            this.Initialize(obj);
        }

        public DocMapInfo(PropTable obj)
        {
            this.Initialize(obj);
        }

        public void Initialize(IBaseObejct from)
        {
            // Accepts only a DocMapInfo or a subclass; for any other type or null it logs a
            // warning and returns with every field untouched.
            DocMapInfo source = from as DocMapInfo;
            if (source == null)
            {
                Log.Message(LOG_TYPE.WARN, "Cannot Initialize [name]:DocMapInfo");
                return;
            }
            this.install_version = source.install_version;
            this.version_background = source.version_background;
            this.version_tile = source.version_tile;
            this.version = source.version;
            this.version_event = source.version_event;
            this.max_background = source.max_background;
            this.max_episode = source.max_episode;
            this.max_map_tile = source.max_map_tile;
            this.edge_left = source.edge_left;
            this.edge_right = source.edge_right;
            this.edge_top = source.edge_top;
            this.edge_bottom = source.edge_bottom;
            this.maintain = source.maintain;
            this.server_msg = source.server_msg;

        }


        /// <summary>
        /// Each value is read through the PropTable's typed accessors under the same names that
        /// ToTable writes.
        /// </summary>
        public void Initialize(PropTable obj)
        {
            this.install_version = obj.ToInt32("install_version");
            this.version_background = obj.ToInt32("version_background");
            this.version_tile = obj.ToInt32("version_tile");
            this.version = obj.ToInt32("version");
            this.version_event = obj.ToInt32("version_event");
            this.max_background = obj.ToInt32("max_background");
            this.max_episode = obj.ToInt32("max_episode");
            this.max_map_tile = obj.ToInt32("max_map_tile");
            this.edge_left = obj.ToFlt("edge_left");
            this.edge_right = obj.ToFlt("edge_right");
            this.edge_top = obj.ToFlt("edge_top");
            this.edge_bottom = obj.ToFlt("edge_bottom");
            this.maintain = obj.ToBoolean("maintain");
            this.server_msg = obj.ToStr("server_msg");
        }

        /// <summary>
        /// TryParse writes its out argument even when it fails, setting 0 for numbers and false for
        /// the flag, so a malformed entry clears the existing value instead of keeping it; for
        /// example, "version":"abc" leaves version at 0.
        /// </summary>
        public void Initialize(SimpleJSON.JSONNode obj)
        {
            Int32.TryParse(obj["install_version"].Value, out this.install_version);
            Int32.TryParse(obj["version_background"].Value, out this.version_background);
            Int32.TryParse(obj["version_tile"].Value, out this.version_tile);
            Int32.TryParse(obj["version"].Value, out this.version);
            Int32.TryParse(obj["version_event"].Value, out this.version_event);
            Int32.TryParse(obj["max_background"].Value, out this.max_background);
            Int32.TryParse(obj["max_episode"].Value, out this.max_episode);
            Int32.TryParse(obj["max_map_tile"].Value, out this.max_map_tile);
            // Single.TryParse here and float ToString in ToString and ToTable both use the current
            // culture, so 1.5 written under a comma-decimal culture becomes "1,5" and reads back
            // as 1.5 only under a culture with the same separator.
            Single.TryParse(obj["edge_left"].Value, out this.edge_left);
            Single.TryParse(obj["edge_right"].Value, out this.edge_right);
            Single.TryParse(obj["edge_top"].Value, out this.edge_top);
            Single.TryParse(obj["edge_bottom"].Value, out this.edge_bottom);
            // Boolean.TryParse accepts "true" or "false" in any letter case, which matches the
            // "True"/"False" text that ToString writes for maintain.
            Boolean.TryParse(obj["maintain"].Value, out this.maintain);
            this.server_msg = obj["server_msg"].Value;
        }

        /// <summary>
        /// Every value, including the numbers and the flag, is wrapped in quotes, for example
        /// {"install_version":"3",...,"maintain":"False","server_msg":""}.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{");
            sb.Append("\"install_version\"" + ":" + "\"").Append(this.install_version).Append("\"");
            sb.Append(",");
            sb.Append("\"version_background\"" + ":" + "\"").Append(this.version_background).Append("\"");
            sb.Append(",");
            sb.Append("\"version_tile\"" + ":" + "\"").Append(this.version_tile).Append("\"");
            sb.Append(",");
            sb.Append("\"version\"" + ":" + "\"").Append(this.version).Append("\"");
            sb.Append(",");
            sb.Append("\"version_event\"" + ":" + "\"").Append(this.version_event).Append("\"");
            sb.Append(",");
            sb.Append("\"max_background\"" + ":" + "\"").Append(this.max_background).Append("\"");
            sb.Append(",");
            sb.Append("\"max_episode\"" + ":" + "\"").Append(this.max_episode).Append("\"");
            sb.Append(",");
            sb.Append("\"max_map_tile\"" + ":" + "\"").Append(this.max_map_tile).Append("\"");
            sb.Append(",");
            sb.Append("\"edge_left\"" + ":" + "\"").Append(this.edge_left).Append("\"");
            sb.Append(",");
            sb.Append("\"edge_right\"" + ":" + "\"").Append(this.edge_right).Append("\"");
            sb.Append(",");
            sb.Append("\"edge_top\"" + ":" + "\"").Append(this.edge_top).Append("\"");
            sb.Append(",");
            sb.Append("\"edge_bottom\"" + ":" + "\"").Append(this.edge_bottom).Append("\"");
            sb.Append(",");
            sb.Append("\"maintain\"" + ":" + "\"").Append(this.maintain).Append("\"");
            sb.Append(",");
            sb.Append("\"server_msg\"" + ":" + "\"").Append(this.server_msg).Append("\"");
            sb.Append("}");

            return sb.ToString();
        }

        /// <summary>
        /// Each field is attached with a primitive type name and the flag pair false,false;
        /// server_msg is passed as is, so a null message is passed as null.
        /// </summary>
        public PropTable ToTable()
        {
            PropTable _table = new PropTable("DocMapInfo");
            _table.Attach("install_version", "int", false, false, this.install_version.ToString());
            _table.Attach("version_background", "int", false, false, this.version_background.ToString());
            _table.Attach("version_tile", "int", false, false, this.version_tile.ToString());
            _table.Attach("version", "int", false, false, this.version.ToString());
            _table.Attach("version_event", "int", false, false, this.version_event.ToString());
            _table.Attach("max_background", "int", false, false, this.max_background.ToString());
            _table.Attach("max_episode", "int", false, false, this.max_episode.ToString());
            _table.Attach("max_map_tile", "int", false, false, this.max_map_tile.ToString());
            _table.Attach("edge_left", "float", false, false, this.edge_left.ToString());
            _table.Attach("edge_right", "float", false, false, this.edge_right.ToString());
            _table.Attach("edge_top", "float", false, false, this.edge_top.ToString());
            _table.Attach("edge_bottom", "float", false, false, this.edge_bottom.ToString());
            _table.Attach("maintain", "bool", false, false, this.maintain.ToString());
            _table.Attach("server_msg", "string", false, false, this.server_msg);


            return _table;
        }

    }

    /// <summary>
    /// Position record holding one integer and two floats, and it follows the same conversion
    /// pattern as DocMapInfo.
    /// </summary>
    public class DocIslandInfo : IBaseObejct
    {
        public Int32 episode;
        public Single pos_x;
        public Single pos_y;


        /// <summary>
        /// No field needs setup here, so all three start at 0.
        /// </summary>
        public DocIslandInfo()
        {
        }

        public DocIslandInfo(DocIslandInfo obj)
        {
            this.Initialize(obj);
        }

        public DocIslandInfo(PropTable obj)
        {
            this.Initialize(obj);
        }

        public void Initialize(IBaseObejct from)
        {
            // Copies only from a DocIslandInfo; anything else logs a warning and leaves the fields
            // as they were.
            DocIslandInfo source = from as DocIslandInfo;
            if (source == null)
            {
                Log.Message(LOG_TYPE.WARN, "Cannot Initialize [name]:DocIslandInfo");
                return;
            }
            this.episode = source.episode;
            this.pos_x = source.pos_x;
            this.pos_y = source.pos_y;

        }


        public void Initialize(PropTable obj)
        {
            this.episode = obj.ToInt32("episode");
            this.pos_x = obj.ToFlt("pos_x");
            this.pos_y = obj.ToFlt("pos_y");
        }

        /// <summary>
        /// A failed parse resets the field to 0, as in DocMapInfo, so a non-numeric pos_x text
        /// gives pos_x = 0.
        /// </summary>
        public void Initialize(SimpleJSON.JSONNode obj)
        {
            Int32.TryParse(obj["episode"].Value, out this.episode);
            Single.TryParse(obj["pos_x"].Value, out this.pos_x);
            Single.TryParse(obj["pos_y"].Value, out this.pos_y);
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Same quoted-value layout as DocMapInfo.ToString, for example
            // {"episode":"2","pos_x":"1.5","pos_y":"0"} under a culture that uses a point as the
            // decimal separator.
            sb.Append("{");
            sb.Append("\"episode\"" + ":" + "\"").Append(this.episode).Append("\"");
            sb.Append(",");
            sb.Append("\"pos_x\"" + ":" + "\"").Append(this.pos_x).Append("\"");
            sb.Append(",");
            sb.Append("\"pos_y\"" + ":" + "\"").Append(this.pos_y).Append("\"");
            sb.Append("}");

            return sb.ToString();
        }

        public PropTable ToTable()
        {
            PropTable _table = new PropTable("DocIslandInfo");
            _table.Attach("episode", "int", false, false, this.episode.ToString());
            _table.Attach("pos_x", "float", false, false, this.pos_x.ToString());
            _table.Attach("pos_y", "float", false, false, this.pos_y.ToString());


            return _table;
        }

    }
}
