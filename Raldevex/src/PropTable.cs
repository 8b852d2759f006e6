using System;
using System.Collections.Generic;

namespace Raldevex
{
	/// <summary>
	/// A named row of typed, named columns; a column holds text or a nested table. Values are kept
	/// as the text the records write (ToString of the current culture) and converted on read; a
	/// missing column reads as "", 0, false or an empty table.
	/// </summary>
	public class PropTable
	{
		internal class Column
		{
			public string name;
			public string type;
			public string value;
			public PropTable table;
		}

		internal string m_Name;
		internal List<Column> m_Columns = new List<Column>();

		public PropTable() : this("") { }
		public PropTable(string name) { m_Name = name; }

		/// <summary>
		/// The records pass is_key for their key column; neither flag changes how a value is kept.
		/// </summary>
		public void Attach(string name, string type, bool flag, bool is_key, string value)
		{
			m_Columns.Add(new Column { name = name, type = type, value = value });
		}
		public void Attach(string name, string type, PropTable table)
		{
			m_Columns.Add(new Column { name = name, type = type, table = table });
		}

		internal Column Find(string name)
		{
			return m_Columns.Find(c => c.name == name);
		}

		public string ToStr(string name)
		{
			Column c = Find(name);
			return (c != null && c.value != null) ? c.value : "";
		}

		/// <summary>
		/// A number, or the name of a member of the column's enum type (e.g. "E_MESSAGE"), which
		/// gives that member's number. Anything else logs an error and gives 0.
		/// </summary>
		public int ToInt32(string name)
		{
			Column c = Find(name);
			if (c == null) return 0;
			int num;
			if (Int32.TryParse(c.value, out num)) return num;
			Type type = c.type == null ? null : typeof(PropTable).Assembly.GetType("Raldevex." + c.type);
			object member;
			if (type != null && type.IsEnum && Enum.TryParse(type, c.value, out member) && Enum.IsDefined(type, member))
				return Convert.ToInt32(member);
			Log.Message(LOG_TYPE.ERROR, "Cannot convert [" + m_Name + "." + name + "]:" + c.value);
			return 0;
		}

		public float ToFlt(string name)
		{
			float num;
			Single.TryParse(ToStr(name), out num);
			return num;
		}

		public bool ToBoolean(string name)
		{
			bool flag;
			Boolean.TryParse(ToStr(name), out flag);
			return flag;
		}

		public PropTable ToTable(string name)
		{
			Column c = Find(name);
			return (c != null && c.table != null) ? c.table : new PropTable(name);
		}
	}
}
