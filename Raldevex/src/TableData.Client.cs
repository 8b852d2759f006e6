/*
 * Reads the MESSAGE, EVENT and ITEM sheets of an XML file into the static row lists of T_MESSAGE,
 * T_EVENT and T_ITEM, and can log, clear or write those lists back as XML. For loading, one
 * callback is registered per sheet name, and each callback is handed a PropTable holding one
 * line's values. Saving writes each sheet as a header followed by one entry per row, and the file
 * is written last.
 */
using Raldevex;

namespace Raldevex
{
	public partial class TableData
	{
		#region LOAD
		/// <summary>
		/// Each of the three row callbacks sets this, so it becomes true once any sheet yields a
		/// line; UnLoad_Message does not reset it.
		/// </summary>
		private static bool m_isLoad_Message     = false;
		private static bool m_isLoad_ClientObject= false;

		public static bool isLoad_Message	{get{return m_isLoad_Message;	} set{m_isLoad_Message	= value;}}

		//읽어 들일 Table을 만들고 읽어들인 Table을 기준으로
		//들어오는 데이터를 분류, 최초 로딩에만 사용
		private static void Callback_MESSAGE(string sheet_name, PropTable tb)
		{
			m_isLoad_Message = true;
			// The line's ID column is converted to an integer and cast to E_MESSAGE to pick the
			// row that Alloc returns, and that row is filled from the same table inside the using
			// block.
			using(T_MESSAGE row = T_MESSAGE.LIST.Alloc((E_MESSAGE)(tb.ToInt32("ID"))))
			{
				row.Initialize(tb);
			}
		}
		private static void Callback_EVENT(string sheet_name, PropTable tb)
		{
			m_isLoad_Message = true;
			using(T_EVENT row = T_EVENT.LIST.Alloc((E_EVENT)(tb.ToInt32("ID"))))
			{
				row.Initialize(tb);
			}
		}
		private static void Callback_ITEM(string sheet_name, PropTable tb)
		{
			m_isLoad_Message = true;
			using(T_ITEM row = T_ITEM.LIST.Alloc((E_ITEM)(tb.ToInt32("ID"))))
			{
				row.Initialize(tb);
			}
		}

		public static void Print_Message()
		{
			foreach(MESSAGE row in T_MESSAGE.LIST.ToArray())
			{
				Log.Message (LOG_TYPE.RESULT_LOG, row.ToString());
			}

			foreach(EVENT row in T_EVENT.LIST.ToArray())
			{
				Log.Message (LOG_TYPE.RESULT_LOG, row.ToString());
			}

			foreach(ITEM row in T_ITEM.LIST.ToArray())
			{
				Log.Message (LOG_TYPE.RESULT_LOG, row.ToString());
			}

		}

		public static bool Load_Message_XML(string file_path)
		{
			// The callbacks are registered before ReadFile so each sheet name is tied to its
			// reader for that read; ReadFile's result is returned unchanged.
			using(XmlReader xml_reader = new XmlReader())
			{
				//각 시트 이름과 읽기 함수, 최초 로딩에만 사용
				xml_reader.RegisterCallback_Line("MESSAGE"   		, new CallbackXmlReader(Callback_MESSAGE));
				xml_reader.RegisterCallback_Line("EVENT"   		, new CallbackXmlReader(Callback_EVENT));
				xml_reader.RegisterCallback_Line("ITEM"   		, new CallbackXmlReader(Callback_ITEM));
				return xml_reader.ReadFile(file_path);
			}
		}

		public static void UnLoad_Message()
		{
			T_MESSAGE.LIST.Clear();
			T_EVENT.LIST.Clear();
			T_ITEM.LIST.Clear();
		}
		#endregion

		#region SAVE
		public static void Save_Message_XML(string file_path)
		{
			using(XmlWriter xml_writer = new XmlWriter())
			{
				{
					MESSAGE temp_tb = new MESSAGE();
					PropTable tb = temp_tb.ToTable();
					System.Xml.XmlNode node_header;
					// The header's columns come from a freshly constructed MESSAGE rather than
					// from a stored row, so a header is still written when the list is empty, with
					// a count of zero.
					node_header = xml_writer.Write_Header(tb, T_MESSAGE.LIST.Count, true);

					foreach(T_MESSAGE row in T_MESSAGE.LIST.ToArray())
					{
						PropTable data = row.ToTable();
						xml_writer.Write_Contents(node_header, data);
					}
				}
				{
					EVENT temp_tb = new EVENT();
					PropTable tb = temp_tb.ToTable();
					System.Xml.XmlNode node_header;
					node_header = xml_writer.Write_Header(tb, T_EVENT.LIST.Count, true);

					foreach(T_EVENT row in T_EVENT.LIST.ToArray())
					{
						PropTable data = row.ToTable();
						xml_writer.Write_Contents(node_header, data);
					}
				}
				{
					ITEM temp_tb = new ITEM();
					PropTable tb = temp_tb.ToTable();
					System.Xml.XmlNode node_header;
					node_header = xml_writer.Write_Header(tb, T_ITEM.LIST.Count, true);

					foreach(T_ITEM row in T_ITEM.LIST.ToArray())
					{
						PropTable data = row.ToTable();
						xml_writer.Write_Contents(node_header, data);
					}
				}

				// Called only after all three sheets have been appended, so the written file holds
				// every section.
				xml_writer.Write_End(file_path);
			}
		}
		#endregion
	}
}
