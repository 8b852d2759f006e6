/*
 * Holds the settings for one bundle as 29 public fields of strings, integers, a flag and several
 * enums. It converts them between an instance, a PropTable, a SimpleJSON node and a JSON-like
 * string, and back to a PropTable. Each field moves as text: integers as decimal digits, the flag
 * as True or False, and enums as names handed to the GROUP, TUTORIAL, CELL, ITEM or BOSS_SKILL
 * Parse methods. ToString quotes every value so that its output feeds the JSON Initialize, and
 * ToTable writes the keys that Initialize(PropTable) reads. Field order is the same in every
 * method, so a new field needs an entry in each one.
 */
using System;

namespace Raldevex
{
    public class DocBundleInfo : IBaseObejct
    {
        /// <summary>
        /// Starts empty rather than null. The JSON path assigns the node's Value directly, and
        /// ToString still guards against null by writing nothing between the quotes.
        /// </summary>
        public string bundle_name = "";
        /// <summary>
        /// bg_index, check_count and row_count are plain integers, read with ToInt32 or
        /// Int32.TryParse and written as decimal text. No range is enforced anywhere here.
        /// </summary>
        public int bg_index = 0;
        public int check_count = 0;
        public int row_count = 0;
        /// <summary>
        /// These defaults hold only for an object made with the no-argument constructor, or after a
        /// failed copy. The PropTable and JSON overloads assign all 29 fields.
        /// </summary>
        public E_GROUP bundle_group = E_GROUP.ALL_CLEAR;
        public int bullet_amount = 0;
        public E_TUTORIAL tutorial = E_TUTORIAL.NONE;
        public E_CELL bullet_begin_1 = E_CELL.DELETED;
        public E_CELL bullet_begin_2 = E_CELL.DELETED;
        /// <summary>
        /// Each collect type sits next to its count, and every reader and writer keeps that
        /// pairing.
        /// </summary>
        public E_CELL collect_type_1 = E_CELL.DELETED;
        public int collect_count_1 = 0;
        public E_CELL collect_type_2 = E_CELL.DELETED;
        public int collect_count_2 = 0;
        /// <summary>
        /// score_limit and the three scores are independent integers. No method here compares them
        /// or enforces an order between them.
        /// </summary>
        public int score_limit = 0;
        public int score_1 = 0;
        public int score_2 = 0;
        public int score_3 = 0;
        /// <summary>
        /// The four item slots all default to NONE and are each parsed on their own, so one bad
        /// name affects only its own slot.
        /// </summary>
        public E_ITEM item_1 = E_ITEM.NONE;
        public E_ITEM item_2 = E_ITEM.NONE;
        public E_ITEM item_3 = E_ITEM.NONE;
        public E_ITEM item_4 = E_ITEM.NONE;
        /// <summary>
        /// boss_enable is the only bool. It is read with ToBoolean from a table and with
        /// Boolean.TryParse from JSON, and written as True or False.
        /// </summary>
        public bool boss_enable = false;
        public int boss_hp = 0;
        /// <summary>
        /// Both skill types use BOSS_SKILL.Parse, so numeric text is cast directly and unmatched
        /// names become NONE.
        /// </summary>
        public E_BOSS_SKILL boss_skill_type_1 = E_BOSS_SKILL.NONE;
        public E_BOSS_SKILL boss_skill_type_2 = E_BOSS_SKILL.NONE;
        /// <summary>
        /// The counts and intervals are numbered to match boss_skill_type_1 and boss_skill_type_2.
        /// They are stored and converted only, never checked against the types.
        /// </summary>
        public int boss_skill_count_1 = 0;
        public int boss_skill_count_2 = 0;
        public int boss_skill_interval_1 = 0;
        public int boss_skill_interval_2 = 0;

        public DocBundleInfo()
        {
        }
        /// <summary>
        /// Delegates to the IBaseObejct overload, so a null argument logs the cast error and leaves
        /// every default in place.
        /// </summary>
        public DocBundleInfo(DocBundleInfo obj)
        {
            Initialize(obj);
        }
        /// <summary>
        /// Delegates to Initialize(PropTable), which overwrites all 29 fields from the table.
        /// </summary>
        public DocBundleInfo(PropTable obj)
        {
            Initialize(obj);
        }
        
        public void Initialize(IBaseObejct from)
        {
            // A failed cast, including for null, logs an error and changes nothing. On success all
            // 29 fields are assigned, and each is a value type or an immutable string, so the copy
            // shares nothing that can change later.
            var class_from = from as DocBundleInfo;
            if (class_from != null) // 형변환 성공
            {
                this.bundle_name = class_from.bundle_name;
                this.bg_index = class_from.bg_index;
                this.check_count = class_from.check_count;
                this.row_count = class_from.row_count;
                this.bundle_group = class_from.bundle_group;
                this.bullet_amount = class_from.bullet_amount;
                this.tutorial = class_from.tutorial;
                this.bullet_begin_1 = class_from.bullet_begin_1;
                this.bullet_begin_2 = class_from.bullet_begin_2;
                this.collect_type_1 = class_from.collect_type_1;
                this.collect_count_1 = class_from.collect_count_1;
                this.collect_type_2 = class_from.collect_type_2;
                this.collect_count_2 = class_from.collect_count_2;
                this.score_limit = class_from.score_limit;
                this.score_1 = class_from.score_1;
                this.score_2 = class_from.score_2;
                this.score_3 = class_from.score_3;
                this.item_1 = class_from.item_1;
                this.item_2 = class_from.item_2;
                this.item_3 = class_from.item_3;
                this.item_4 = class_from.item_4;
                this.boss_enable = class_from.boss_enable;
                this.boss_hp = class_from.boss_hp;
                this.boss_skill_type_1 = class_from.boss_skill_type_1;
                this.boss_skill_type_2 = class_from.boss_skill_type_2;
                this.boss_skill_count_1 = class_from.boss_skill_count_1;
                this.boss_skill_count_2 = class_from.boss_skill_count_2;
                this.boss_skill_interval_1 = class_from.boss_skill_interval_1;
                this.boss_skill_interval_2 = class_from.boss_skill_interval_2;
            }
            else
            {
                Log.Message(LOG_TYPE.ERROR, "Cannot Initialize [name]:DocBundleInfo");
            }
        }
        
        public void Initialize(PropTable obj)
        {
            // Reads the same 29 keys that ToTable attaches, in the same order.
            this.bundle_name = obj.ToStr("bundle_name");
            this.bg_index = obj.ToInt32("bg_index");
            this.check_count = obj.ToInt32("check_count");
            this.row_count = obj.ToInt32("row_count");
            // bundle_group and tutorial go through GROUP.Parse and TUTORIAL.Parse, and the result
            // for bad input is whatever those methods return for unknown names.
            this.bundle_group = GROUP.Parse(obj.ToStr("bundle_group"));
            this.bullet_amount = obj.ToInt32("bullet_amount");
            this.tutorial = TUTORIAL.Parse(obj.ToStr("tutorial"));
            // All four E_CELL fields, the two bullet starts and the two collect types, go through
            // CELL.Parse.
            this.bullet_begin_1 = CELL.Parse(obj.ToStr("bullet_begin_1"));
            this.bullet_begin_2 = CELL.Parse(obj.ToStr("bullet_begin_2"));
            this.collect_type_1 = CELL.Parse(obj.ToStr("collect_type_1"));
            this.collect_count_1 = obj.ToInt32("collect_count_1");
            this.collect_type_2 = CELL.Parse(obj.ToStr("collect_type_2"));
            this.collect_count_2 = obj.ToInt32("collect_count_2");
            this.score_limit = obj.ToInt32("score_limit");
            this.score_1 = obj.ToInt32("score_1");
            this.score_2 = obj.ToInt32("score_2");
            this.score_3 = obj.ToInt32("score_3");
            // Items use ITEM.Parse: "BOMB" gives BOMB, "3" gives (E_ITEM)3, and an unmatched name
            // gives NONE.
            this.item_1 = ITEM.Parse(obj.ToStr("item_1"));
            this.item_2 = ITEM.Parse(obj.ToStr("item_2"));
            this.item_3 = ITEM.Parse(obj.ToStr("item_3"));
            this.item_4 = ITEM.Parse(obj.ToStr("item_4"));
            // ToTable stores this flag as the text True or False for ToBoolean to read back.
            this.boss_enable = obj.ToBoolean("boss_enable");
            this.boss_hp = obj.ToInt32("boss_hp");
            this.boss_skill_type_1 = BOSS_SKILL.Parse(obj.ToStr("boss_skill_type_1"));
            this.boss_skill_type_2 = BOSS_SKILL.Parse(obj.ToStr("boss_skill_type_2"));
            this.boss_skill_count_1 = obj.ToInt32("boss_skill_count_1");
            this.boss_skill_count_2 = obj.ToInt32("boss_skill_count_2");
            this.boss_skill_interval_1 = obj.ToInt32("boss_skill_interval_1");
            this.boss_skill_interval_2 = obj.ToInt32("boss_skill_interval_2");
        }
        
        public void Initialize(SimpleJSON.JSONNode obj)
        {
            // bundle_name takes the node's text as it is, with no parsing.
            this.bundle_name = obj["bundle_name"].Value;
            // Every Int32.TryParse here writes 0 on failure, so non-numeric text resets the field
            // to 0 instead of keeping its old value; for example "12a" sets bg_index to 0.
            Int32.TryParse(obj["bg_index"].Value, out this.bg_index);
            Int32.TryParse(obj["check_count"].Value, out this.check_count);
            Int32.TryParse(obj["row_count"].Value, out this.row_count);
            // Enum fields take the node's text and pass it to the same Parse methods the PropTable
            // path uses.
            this.bundle_group = GROUP.Parse(obj["bundle_group"].Value);
            Int32.TryParse(obj["bullet_amount"].Value, out this.bullet_amount);
            this.tutorial = TUTORIAL.Parse(obj["tutorial"].Value);
            this.bullet_begin_1 = CELL.Parse(obj["bullet_begin_1"].Value);
            this.bullet_begin_2 = CELL.Parse(obj["bullet_begin_2"].Value);
            this.collect_type_1 = CELL.Parse(obj["collect_type_1"].Value);
            Int32.TryParse(obj["collect_count_1"].Value, out this.collect_count_1);
            this.collect_type_2 = CELL.Parse(obj["collect_type_2"].Value);
            Int32.TryParse(obj["collect_count_2"].Value, out this.collect_count_2);
            Int32.TryParse(obj["score_limit"].Value, out this.score_limit);
            Int32.TryParse(obj["score_1"].Value, out this.score_1);
            Int32.TryParse(obj["score_2"].Value, out this.score_2);
            Int32.TryParse(obj["score_3"].Value, out this.score_3);
            this.item_1 = ITEM.Parse(obj["item_1"].Value);
            this.item_2 = ITEM.Parse(obj["item_2"].Value);
            this.item_3 = ITEM.Parse(obj["item_3"].Value);
            this.item_4 = ITEM.Parse(obj["item_4"].Value);
            // Boolean.TryParse accepts True or False in any letter case, which matches what
            // ToString writes. It sets false for anything else.
            Boolean.TryParse(obj["boss_enable"].Value, out this.boss_enable);
            Int32.TryParse(obj["boss_hp"].Value, out this.boss_hp);
            // BOSS_SKILL.Parse matches exactly and is case-sensitive: "FIRE" gives FIRE, but
            // "fire" gives NONE.
            this.boss_skill_type_1 = BOSS_SKILL.Parse(obj["boss_skill_type_1"].Value);
            this.boss_skill_type_2 = BOSS_SKILL.Parse(obj["boss_skill_type_2"].Value);
            Int32.TryParse(obj["boss_skill_count_1"].Value, out this.boss_skill_count_1);
            Int32.TryParse(obj["boss_skill_count_2"].Value, out this.boss_skill_count_2);
            Int32.TryParse(obj["boss_skill_interval_1"].Value, out this.boss_skill_interval_1);
            // The two skill intervals are read last, matching their place at the end of ToString
            // and ToTable.
            Int32.TryParse(obj["boss_skill_interval_2"].Value, out this.boss_skill_interval_2);
        }

        override public string ToString()
        {
            var sb = new System.Text.StringBuilder();
            // Every value is written inside quotes, numbers and the flag included, and the JSON
            // Initialize reads each one through Value and parses the text. For example, boss_hp
            // 1200 becomes "boss_hp":"1200" and reads back as 1200.
            sb.Append("{");
            {
                sb.Append("\"bundle_name\"");
                sb.Append(":\"");
                // A null name is written as nothing between the quotes, so it does not come back
                // as null through the JSON Initialize.
                sb.Append(bundle_name != null ? bundle_name.ToString() : "");
                sb.Append("\"");
            }
            // A comma precedes every field after the first, which leaves no trailing comma before
            // the closing brace.
            sb.Append(",");
            {
                sb.Append("\"bg_index\"");
                sb.Append(":\"");
                sb.Append(bg_index.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"check_count\"");
                sb.Append(":\"");
                sb.Append(check_count.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"row_count\"");
                sb.Append(":\"");
                sb.Append(row_count.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"bundle_group\"");
                sb.Append(":\"");
                // Enum fields are written with ToString, which gives the member name for defined
                // values; the matching Parse method in the JSON Initialize reads that name back.
                sb.Append(bundle_group.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"bullet_amount\"");
                sb.Append(":\"");
                sb.Append(bullet_amount.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"tutorial\"");
                sb.Append(":\"");
                sb.Append(tutorial.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"bullet_begin_1\"");
                sb.Append(":\"");
                sb.Append(bullet_begin_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"bullet_begin_2\"");
                sb.Append(":\"");
                sb.Append(bullet_begin_2.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"collect_type_1\"");
                sb.Append(":\"");
                sb.Append(collect_type_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"collect_count_1\"");
                sb.Append(":\"");
                sb.Append(collect_count_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"collect_type_2\"");
                sb.Append(":\"");
                sb.Append(collect_type_2.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"collect_count_2\"");
                sb.Append(":\"");
                sb.Append(collect_count_2.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"score_limit\"");
                sb.Append(":\"");
                sb.Append(score_limit.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"score_1\"");
                sb.Append(":\"");
                sb.Append(score_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"score_2\"");
                sb.Append(":\"");
                sb.Append(score_2.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"score_3\"");
                sb.Append(":\"");
                sb.Append(score_3.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"item_1\"");
                sb.Append(":\"");
                sb.Append(item_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"item_2\"");
                sb.Append(":\"");
                sb.Append(item_2.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"item_3\"");
                sb.Append(":\"");
                sb.Append(item_3.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"item_4\"");
                sb.Append(":\"");
                sb.Append(item_4.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_enable\"");
                sb.Append(":\"");
                // bool.ToString gives True or False with a capital letter, and Boolean.TryParse in
                // the JSON Initialize accepts that form.
                sb.Append(boss_enable.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_hp\"");
                sb.Append(":\"");
                sb.Append(boss_hp.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_skill_type_1\"");
                sb.Append(":\"");
                // Skill types written by name parse back through BOSS_SKILL.Parse to the same
                // member.
                sb.Append(boss_skill_type_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_skill_type_2\"");
                sb.Append(":\"");
                sb.Append(boss_skill_type_2.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_skill_count_1\"");
                sb.Append(":\"");
                sb.Append(boss_skill_count_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_skill_count_2\"");
                sb.Append(":\"");
                sb.Append(boss_skill_count_2.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_skill_interval_1\"");
                sb.Append(":\"");
                sb.Append(boss_skill_interval_1.ToString());
                sb.Append("\"");
            }
            sb.Append(",");
            {
                sb.Append("\"boss_skill_interval_2\"");
                sb.Append(":\"");
                sb.Append(boss_skill_interval_2.ToString());
                sb.Append("\"");
            }
            sb.Append("");
            sb.Append("}");
            return sb.ToString(); 
        }

        public PropTable ToTable()
        {
            // Each value is attached as text next to its type name, and both boolean flags are
            // false for every field here. Enums go in as names, for example item_1 as NONE by
            // default.
            var table = new PropTable("DocBundleInfo");
            // bundle_name is passed directly rather than through ToString, so a null value reaches
            // Attach as null.
            table.Attach("bundle_name", "string", false, false, this.bundle_name);
            table.Attach("bg_index", "int", false, false, this.bg_index.ToString());
            table.Attach("check_count", "int", false, false, this.check_count.ToString());
            table.Attach("row_count", "int", false, false, this.row_count.ToString());
            table.Attach("bundle_group", "E_GROUP", false, false, this.bundle_group.ToString());
            table.Attach("bullet_amount", "int", false, false, this.bullet_amount.ToString());
            table.Attach("tutorial", "E_TUTORIAL", false, false, this.tutorial.ToString());
            table.Attach("bullet_begin_1", "E_CELL", false, false, this.bullet_begin_1.ToString());
            table.Attach("bullet_begin_2", "E_CELL", false, false, this.bullet_begin_2.ToString());
            table.Attach("collect_type_1", "E_CELL", false, false, this.collect_type_1.ToString());
            table.Attach("collect_count_1", "int", false, false, this.collect_count_1.ToString());
            table.Attach("collect_type_2", "E_CELL", false, false, this.collect_type_2.ToString());
            table.Attach("collect_count_2", "int", false, false, this.collect_count_2.ToString());
            table.Attach("score_limit", "int", false, false, this.score_limit.ToString());
            table.Attach("score_1", "int", false, false, this.score_1.ToString());
            table.Attach("score_2", "int", false, false, this.score_2.ToString());
            table.Attach("score_3", "int", false, false, this.score_3.ToString());
            table.Attach("item_1", "E_ITEM", false, false, this.item_1.ToString());
            table.Attach("item_2", "E_ITEM", false, false, this.item_2.ToString());
            table.Attach("item_3", "E_ITEM", false, false, this.item_3.ToString());
            table.Attach("item_4", "E_ITEM", false, false, this.item_4.ToString());
            // The flag is stored as True or False for Initialize(PropTable) to read with
            // ToBoolean.
            table.Attach("boss_enable", "bool", false, false, this.boss_enable.ToString());
            table.Attach("boss_hp", "int", false, false, this.boss_hp.ToString());
            table.Attach("boss_skill_type_1", "E_BOSS_SKILL", false, false, this.boss_skill_type_1.ToString());
            table.Attach("boss_skill_type_2", "E_BOSS_SKILL", false, false, this.boss_skill_type_2.ToString());
            table.Attach("boss_skill_count_1", "int", false, false, this.boss_skill_count_1.ToString());
            table.Attach("boss_skill_count_2", "int", false, false, this.boss_skill_count_2.ToString());
            table.Attach("boss_skill_interval_1", "int", false, false, this.boss_skill_interval_1.ToString());
            table.Attach("boss_skill_interval_2", "int", false, false, this.boss_skill_interval_2.ToString());
            return table;
        }
    }
}
