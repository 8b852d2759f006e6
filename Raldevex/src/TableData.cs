/*
 * Loads, saves, logs and clears four static row tables: BOSS_SKILL, CELL, GROUP and TUTORIAL.
 * Loading registers one callback per sheet name with an XmlReader, and each callback builds one
 * row from a sheet line keyed by its ID column. Saving writes each table as a header followed by
 * all of its rows, in the same order used for loading and printing. The lists are static state
 * shared by every method here.
 */
using System;
using Raldevex;

namespace Raldevex
{
	public partial class TableData
	{
		/// <summary>
		/// The load callbacks set this flag as soon as any line from any sheet is read, so true
		/// does not mean the whole file loaded.
		/// </summary>
		public static bool isLoad_ClientObject {
			get { return m_isLoad_ClientObject; }
			set { m_isLoad_ClientObject = value; }
		}

		public static void Print_ClientObject()
		{
			{
				BOSS_SKILL[] list = T_BOSS_SKILL.LIST.ToArray();
				foreach (var obj in list) Log.Message(LOG_TYPE.NORMAL, obj.ToString());
			}
			{
				CELL[] list = T_CELL.LIST.ToArray();
				foreach (var obj in list) Log.Message(LOG_TYPE.NORMAL, obj.ToString());
			}
			{
				GROUP[] list = T_GROUP.LIST.ToArray();
				foreach (var obj in list) Log.Message(LOG_TYPE.NORMAL, obj.ToString());
			}
			{
				TUTORIAL[] list = T_TUTORIAL.LIST.ToArray();
				foreach (var obj in list) Log.Message(LOG_TYPE.NORMAL, obj.ToString());
			}
		}
	}
}

namespace Raldevex
{
	public partial class TableData
	{
		/// <summary>
		/// Runs once for each BOSS_SKILL line: an ID of 3 keys a row as (E_BOSS_SKILL)3, which
		/// Initialize then fills from the same line before the row is disposed.
		/// </summary>
		private static void Callback_BOSS_SKILL(string sheet_name, PropTable tb)
		{
			// This is set before the ID is parsed, so the flag is already true even if conversion
			// of that line fails.
			m_isLoad_ClientObject = true;

			using (T_BOSS_SKILL row = T_BOSS_SKILL.LIST.Alloc((E_BOSS_SKILL)tb.ToInt32("ID")))
			{
				row.Initialize(tb);
			}
		}

		private static void Callback_CELL(string sheet_name, PropTable tb)
		{
			m_isLoad_ClientObject = true;

			using (T_CELL row = T_CELL.LIST.Alloc((E_CELL)tb.ToInt32("ID")))
			{
				row.Initialize(tb);
			}
		}

		private static void Callback_GROUP(string sheet_name, PropTable tb)
		{
			m_isLoad_ClientObject = true;

			using (T_GROUP row = T_GROUP.LIST.Alloc((E_GROUP)tb.ToInt32("ID")))
			{
				row.Initialize(tb);
			}
		}

		private static void Callback_TUTORIAL(string sheet_name, PropTable tb)
		{
			m_isLoad_ClientObject = true;

			using (T_TUTORIAL row = T_TUTORIAL.LIST.Alloc((E_TUTORIAL)tb.ToInt32("ID")))
			{
				row.Initialize(tb);
			}
		}

		public static bool Load_ClientObject_XML(string file_path)
		{
			using (XmlReader reader = new XmlReader())
			{
				reader.RegisterCallback_Line("BOSS_SKILL", Callback_BOSS_SKILL);
				reader.RegisterCallback_Line("CELL", Callback_CELL);
				reader.RegisterCallback_Line("GROUP", Callback_GROUP);
				reader.RegisterCallback_Line("TUTORIAL", Callback_TUTORIAL);
				// The callbacks run inside ReadFile, while the reader is still undisposed, and its
				// result is returned unchanged.
				return reader.ReadFile(file_path);
			}
		}
	}
}

namespace Raldevex
{
	public partial class TableData
	{
		/// <summary>
		/// This leaves isLoad_ClientObject unchanged.
		/// </summary>
		public static void UnLoad_ClientObject()
		{
			T_BOSS_SKILL.LIST.Clear();
			T_CELL.LIST.Clear();
			T_GROUP.LIST.Clear();
			T_TUTORIAL.LIST.Clear();
		}

		public static void Save_ClientObject_XML(string file_path)
		{
			using (XmlWriter writer = new XmlWriter())
			{
				{
					// A default instance supplies the column layout, so a header is written even
					// for an empty list, with a count of 0.
					BOSS_SKILL val = new BOSS_SKILL();
					PropTable prop = val.ToTable();
					System.Xml.XmlNode node = writer.Write_Header(prop, T_BOSS_SKILL.LIST.Count, true);

					// Each row goes under the node that Write_Header returned for its table.
					foreach (T_BOSS_SKILL list_val in T_BOSS_SKILL.LIST.ToArray())
					{
						PropTable data = list_val.ToTable();
						writer.Write_Contents(node, data);
					}
				}
				{
					CELL val = new CELL();
					PropTable prop = val.ToTable();
					System.Xml.XmlNode node = writer.Write_Header(prop, T_CELL.LIST.Count, true);

					foreach (T_CELL list_val in T_CELL.LIST.ToArray())
					{
						PropTable data = list_val.ToTable();
						writer.Write_Contents(node, data);
					}
				}
				{
					GROUP val = new GROUP();
					PropTable prop = val.ToTable();
					System.Xml.XmlNode node = writer.Write_Header(prop, T_GROUP.LIST.Count, true);

					foreach (T_GROUP list_val in T_GROUP.LIST.ToArray())
					{
						PropTable data = list_val.ToTable();
						writer.Write_Contents(node, data);
					}
				}
				{
					TUTORIAL val = new TUTORIAL();
					PropTable prop = val.ToTable();
					System.Xml.XmlNode node = writer.Write_Header(prop, T_TUTORIAL.LIST.Count, true);

					foreach (T_TUTORIAL list_val in T_TUTORIAL.LIST.ToArray())
					{
						PropTable data = list_val.ToTable();
						writer.Write_Contents(node, data);
					}
				}

				// The path is only passed once all four tables are written, so this call must stay
				// last inside the using block.
				writer.Write_End(file_path);
			}
		}
	}
}
