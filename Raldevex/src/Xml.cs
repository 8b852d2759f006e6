using System;
using System.Collections.Generic;
using System.Xml;

namespace Raldevex
{
	public delegate void CallbackXmlReader(string sheet_name, PropTable tb);

	/// <summary>
	/// The tables' spreadsheet XML: a Workbook of one Sheet per table (Name, Rows), a Header of
	/// column names (with their types), then a Row per record with a Cell per column. A nested
	/// table's columns are flattened as "Desc.KOR".
	/// </summary>
	public class XmlWriter : IDisposable
	{
		private XmlDocument m_Doc = new XmlDocument();

		public XmlWriter()
		{
			m_Doc.AppendChild(m_Doc.CreateXmlDeclaration("1.0", "utf-8", null));
			m_Doc.AppendChild(m_Doc.CreateElement("Workbook"));
		}

		private static void Flatten(PropTable tb, string prefix, List<PropTable.Column> columns, List<string> names)
		{
			foreach (PropTable.Column c in tb.m_Columns)
			{
				if (c.table != null) Flatten(c.table, prefix + c.name + ".", columns, names);
				else { columns.Add(c); names.Add(prefix + c.name); }
			}
		}

		/// <summary>
		/// Starts the sheet named after the table, for row_count records; with_type writes each
		/// column's type into the header, so that enum names read back as their numbers.
		/// </summary>
		public XmlNode Write_Header(PropTable tb, int row_count, bool with_type)
		{
			XmlElement sheet = m_Doc.CreateElement("Sheet");
			sheet.SetAttribute("Name", tb.m_Name);
			sheet.SetAttribute("Rows", row_count.ToString());
			XmlElement header = m_Doc.CreateElement("Header");
			List<PropTable.Column> columns = new List<PropTable.Column>();
			List<string> names = new List<string>();
			Flatten(tb, "", columns, names);
			for (int i = 0; i < columns.Count; ++i)
			{
				XmlElement cell = m_Doc.CreateElement("Cell");
				if (with_type) cell.SetAttribute("Type", columns[i].type);
				cell.InnerText = names[i];
				header.AppendChild(cell);
			}
			sheet.AppendChild(header);
			m_Doc.DocumentElement.AppendChild(sheet);
			return sheet;
		}

		public void Write_Contents(XmlNode sheet, PropTable tb)
		{
			XmlElement row = m_Doc.CreateElement("Row");
			List<PropTable.Column> columns = new List<PropTable.Column>();
			Flatten(tb, "", columns, new List<string>());
			foreach (PropTable.Column c in columns)
			{
				XmlElement cell = m_Doc.CreateElement("Cell");
				if (!string.IsNullOrEmpty(c.value)) cell.InnerText = c.value;
				row.AppendChild(cell);
			}
			sheet.AppendChild(row);
		}

		public void Write_End(string file_path)
		{
			m_Doc.Save(file_path);
		}

		public void Dispose() { }
	}

	/// <summary>
	/// Reads the XmlWriter's workbook, handing each row of a registered sheet to its callback.
	/// </summary>
	public class XmlReader : IDisposable
	{
		private Dictionary<string, CallbackXmlReader> m_Callback = new Dictionary<string, CallbackXmlReader>();

		public void RegisterCallback_Line(string sheet_name, CallbackXmlReader callback)
		{
			m_Callback[sheet_name] = callback;
		}

		/// <summary>
		/// False when the file is missing or is not XML; sheets nobody registered are skipped.
		/// </summary>
		public bool ReadFile(string file_path)
		{
			XmlDocument doc = new XmlDocument();
			try { doc.Load(file_path); }
			catch (Exception e) when (e is XmlException || e is System.IO.IOException) { return false; }

			foreach (XmlElement sheet in doc.DocumentElement.SelectNodes("Sheet"))
			{
				string sheet_name = sheet.GetAttribute("Name");
				CallbackXmlReader callback;
				if (!m_Callback.TryGetValue(sheet_name, out callback)) continue;

				XmlNodeList header = sheet.SelectNodes("Header/Cell");
				foreach (XmlElement row in sheet.SelectNodes("Row"))
				{
					PropTable tb = new PropTable(sheet_name);
					XmlNodeList cells = row.SelectNodes("Cell");
					for (int i = 0; i < header.Count && i < cells.Count; ++i)
					{
						PropTable parent = tb;
						string[] path = header[i].InnerText.Split('.');
						for (int n = 0; n < path.Length - 1; ++n)
						{
							PropTable.Column c = parent.Find(path[n]);
							if (c == null) parent.Attach(path[n], null, new PropTable(path[n]));
							parent = parent.ToTable(path[n]);
						}
						parent.Attach(path[path.Length - 1], ((XmlElement)header[i]).GetAttribute("Type"), false, false, cells[i].InnerText);
					}
					callback(sheet_name, tb);
				}
			}
			return true;
		}

		public void Dispose() { }
	}
}
