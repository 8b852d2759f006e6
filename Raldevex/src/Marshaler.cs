/*
 * Converts the game's protocol values to and from a NetBuffer: each Write appends fields in a
 * fixed order, and the matching Read takes them back in that same order. Nothing marks where a
 * field starts, so a Read and its Write must list the same fields in the same order, or every
 * later field is decoded from the wrong bytes. Sequences start with a count cast to short; TString
 * sequences instead use an int count read back with ReadInt32. Readers return false on failure.
 * Scalar and enum readers catch exceptions from the buffer, and composite readers chain those
 * results so that the first failure skips all remaining fields. The class has no fields; the read
 * and write position is kept only by the NetBuffer passed in.
 */
namespace Raldevex
{
	using System;
	using System.Collections.Generic;


	// Marshaler
	public static class Marshaler {

		/// <summary>
		/// Each scalar Write hands the value straight to NetBuffer's own overload for that type, so
		/// NetBuffer alone sets the width on the wire; the scalar Read overloads further down must
		/// read back the same widths.
		/// </summary>
		public static void Write(NetBuffer msg, bool obj) { msg.Write(obj); }
		public static void Write(NetBuffer msg, byte obj) { msg.Write(obj); }
		public static void Write(NetBuffer msg, short obj) { msg.Write(obj); }
		public static void Write(NetBuffer msg, int obj) { msg.Write(obj); }
		public static void Write(NetBuffer msg, long obj) { msg.Write(obj); }
		/// <summary>
		/// AccountID and InstanceID are cast to int, so they travel as plain ints that Read(ref
		/// AccountID) and Read(ref InstanceID) take back with ReadInt32 and cast again.
		/// </summary>
		public static void Write(NetBuffer msg, AccountID obj) { msg.Write((int)obj); }
		public static void Write(NetBuffer msg, InstanceID obj) { msg.Write((int)obj); }
		/// <summary>
		/// HostID is passed without a cast, so NetBuffer's overload is picked by HostID's declared
		/// type; Read(ref HostID) reads the value back with ReadInt16.
		/// </summary>
		public static void Write(NetBuffer msg, HostID obj) { msg.Write(obj); }
		/// <summary>
		/// VERSION is sent as an int, which matches the ReadInt32 in Read(ref VERSION).
		/// </summary>
		public static void Write(NetBuffer msg, VERSION obj) { msg.Write((int)obj); }
		public static void Write(NetBuffer msg, float obj) { msg.Write(obj); }
		/// <summary>
		/// Strings use NetBuffer's own string encoding, and Read(ref String) decodes it with
		/// ReadString.
		/// </summary>
		public static void Write(NetBuffer msg, string obj) { msg.Write(obj); }


		// bool[]
		public static void Write(NetBuffer msg, bool[] list)
		{
			// The count is cast to short and so holds 16 bits. Arrays of up to 32767 elements
			// round-trip; a 40000-element array would write -25536, and the reader would then fail
			// to allocate. A null list throws NullReferenceException here, before anything is
			// written.
			msg.Write((short)list.Length);
			// Read(out bool[]) reads one byte per element and takes any nonzero byte as true.
			foreach (bool temp in list) { msg.Write(temp); }
		}

		// byte[]
		public static void Write(NetBuffer msg, byte[] list)
		{
			// Read(out byte[]) takes all the elements back with a single ReadBytes call, so
			// exactly count bytes must follow this prefix.
			msg.Write((short)list.Length);
			// The bytes are written one at a time, which lays them out as the contiguous run that
			// the reader's ReadBytes expects.
			foreach (byte temp in list) { msg.Write(temp); }
		}

		// Int16[]
		public static void Write(NetBuffer msg, Int16[] list)
		{
			// The layout is a 16-bit count and then each short through NetBuffer.Write(short);
			// Read(out Int16[]) reads the elements back with ReadInt16.
			msg.Write((short)list.Length);
			foreach (Int16 temp in list) { msg.Write(temp); }
		}

		// Int32[]
		public static void Write(NetBuffer msg, Int32[] list)
		{
			// The layout is a count followed by ints, which Read(out Int32[]) reads back with
			// ReadInt32.
			msg.Write((short)list.Length);
			foreach (Int32 temp in list) { msg.Write(temp); }
		}

		// Int64[]
		public static void Write(NetBuffer msg, Int64[] list)
		{
			// The layout is a count followed by longs, which Read(out Int64[]) reads back with
			// ReadInt64.
			msg.Write((short)list.Length);
			foreach (Int64 temp in list) { msg.Write(temp); }
		}

		// AccountID[]
		public static void Write(NetBuffer msg, AccountID[] list)
		{
			msg.Write((short)list.Length);
			// Each element is cast to int, the same as the single-value Write(AccountID), so the
			// reader can decode every element with Read(ref AccountID).
			foreach (AccountID temp in list) { msg.Write((int)temp); }
		}

		// InstanceID[]
		public static void Write(NetBuffer msg, InstanceID[] list)
		{
			msg.Write((short)list.Length);
			// Each element is cast to int, which matches the ReadInt32 behind Read(ref
			// InstanceID).
			foreach (InstanceID temp in list) { msg.Write((int)temp); }
		}

		// HostID[]
		public static void Write(NetBuffer msg, HostID[] list)
		{
			msg.Write((short)list.Length);
			// Each element is passed without a cast, the same as Write(HostID); the reader uses
			// ReadInt16 for each element.
			foreach (HostID temp in list) { msg.Write(temp); }
		}

		// VERSION[]
		public static void Write(NetBuffer msg, VERSION[] list)
		{
			msg.Write((short)list.Length);
			// Each element travels as an int and is decoded with Read(ref VERSION).
			foreach (VERSION temp in list) { msg.Write((int)temp); }
		}

		// Single[]
		public static void Write(NetBuffer msg, Single[] list)
		{
			msg.Write((short)list.Length);
			// Each float goes through NetBuffer.Write(float), and Read(out Single[]) reads it back
			// with ReadFloat.
			foreach (Single temp in list) { msg.Write(temp); }
		}

		// String[]
		public static void Write(NetBuffer msg, String[] list)
		{
			msg.Write((short)list.Length);
			// Each element is passed straight to NetBuffer.Write(string), including any null
			// element.
			foreach (string temp in list) { msg.Write(temp); }
		}

		// MESSAGE
		public static bool Read(NetBuffer msg, MESSAGE obj)
		{
			// ret starts true, and each step runs only while ret is still true. After the first
			// failed read the remaining fields are skipped and keep their previous values. The
			// result is true only if every field was read.
			bool ret = true;

			// ID is passed by ref, so it must be a field. The C# compiler picks its Read overload
			// from the field's declared type.
			ret = ret ? Read(msg, ref obj.ID) : false;
			// Desc is passed without ref, so the overload this call resolves to reads into the
			// object Desc already refers to; it does not replace Desc.
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, MESSAGE obj)
		{
			// ID is written before Desc, the same order Read(MESSAGE) uses. Swapping one side
			// without the other would misalign both fields.
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// MESSAGE[]
		public static bool Read(NetBuffer msg, out MESSAGE[] list)
		{
			bool ret = true;
			// The count is read outside any try block, so an exception from ReadInt16 reaches the
			// caller and is not turned into false. If the count is negative, the allocation on the
			// next line throws OverflowException.
			int count = msg.ReadInt16();
			// The array is sized to the full count before any element is read, so its length does
			// not show how many elements were read successfully.
			list = new MESSAGE[count];
			for (int i = 0; i < count; ++i)
			{
				// Every slot gets a new MESSAGE even after a failure, because only the reads
				// depend on ret. For example, with a count of 3 and a failure on the second ID,
				// all three elements are non-null; the second and third keep only their
				// constructor values, and the method returns false.
				list[i] = new MESSAGE();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, MESSAGE[] list)
		{
			// The format is a 16-bit count and then each element laid out exactly as
			// Write(MESSAGE) does it, so Read(out MESSAGE[]) decodes the result.
			msg.Write((short)list.Length);
			foreach (MESSAGE temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		/// <summary>
		/// The List overload writes the same bytes as the array overload. Its output is read back
		/// with Read(out MESSAGE[]), because there is no List reader for this type.
		/// </summary>
		public static void Write(NetBuffer msg, List<MESSAGE> list)
		{
			msg.Write((short)list.Count);
			foreach (MESSAGE temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// EVENT
		public static bool Read(NetBuffer msg, EVENT obj)
		{
			// Uses the same chained-ret scheme as Read(MESSAGE): ID first, then Desc read into the
			// existing object.
			bool ret = true;

			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, EVENT obj)
		{
			// The field order must match Read(EVENT).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// EVENT[]
		public static bool Read(NetBuffer msg, out EVENT[] list)
		{
			bool ret = true;
			// This count read can throw to the caller, just like the MESSAGE array reader.
			int count = msg.ReadInt16();
			list = new EVENT[count];
			for (int i = 0; i < count; ++i)
			{
				// New instances keep being created after a failure, so the returned array always
				// has count elements.
				list[i] = new EVENT();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, EVENT[] list)
		{
			// The layout is a 16-bit count followed by ID and Desc for each element.
			msg.Write((short)list.Length);
			foreach (EVENT temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<EVENT> list)
		{
			// The List form writes the same layout as the array form, and Read(out EVENT[])
			// decodes both.
			msg.Write((short)list.Count);
			foreach (EVENT temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// ITEM
		public static bool Read(NetBuffer msg, ITEM obj)
		{
			// Reads ID by ref, then Desc into the existing object; after the first failure the
			// rest is skipped.
			bool ret = true;

			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, ITEM obj)
		{
			// The order must match Read(ITEM).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// ITEM[]
		public static bool Read(NetBuffer msg, out ITEM[] list)
		{
			bool ret = true;
			// An exception here is not caught, and a negative count fails when the array is
			// allocated.
			int count = msg.ReadInt16();
			list = new ITEM[count];
			for (int i = 0; i < count; ++i)
			{
				// A slot is filled even when ret is already false, so the returned array keeps its
				// full length.
				list[i] = new ITEM();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, ITEM[] list)
		{
			// The layout is a 16-bit count followed by the fields of each element in Read(ITEM)
			// order.
			msg.Write((short)list.Length);
			foreach (ITEM temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<ITEM> list)
		{
			// This writes the same layout as the array overload.
			msg.Write((short)list.Count);
			foreach (ITEM temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// E_MESSAGE
		public static bool Read(NetBuffer msg, ref E_MESSAGE obj)
		{
			// The int is cast to E_MESSAGE. C# allows any int in that cast, so a value with no
			// named member is kept as it is. If ReadInt32 throws, obj keeps its old value and the
			// method returns false.
			try { obj = (E_MESSAGE)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_MESSAGE obj)
		{
			// Enum values travel as ints, which matches the ReadInt32 in the reader.
			msg.Write((int)obj);
		}

		// E_MESSAGE[]
		public static bool Read(NetBuffer msg, out E_MESSAGE[] obj)
		{
			try 
			{
				// Unlike the composite array readers, this count read is inside the try, so a
				// short buffer or a negative count gives false and not an exception.
				int count = msg.ReadInt16();
				obj = new E_MESSAGE[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to the enum, the same as in Read(ref
					// E_MESSAGE).
					obj[index] = (E_MESSAGE)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				// An out parameter must be assigned on every path, so a failure reports null and
				// not a partly filled array.
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_MESSAGE[] list)
		{
			// The layout is a 16-bit count followed by each value as an int.
			msg.Write((short)list.Length);
			foreach (E_MESSAGE temp in list) { msg.Write((int)temp); }
		}

		// E_EVENT
		public static bool Read(NetBuffer msg, ref E_EVENT obj)
		{
			// Any int, named or not, becomes an E_EVENT; on failure obj is left unchanged and the
			// method returns false.
			try { obj = (E_EVENT)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_EVENT obj)
		{
			msg.Write((int)obj);
		}

		// E_EVENT[]
		public static bool Read(NetBuffer msg, out E_EVENT[] obj)
		{
			try 
			{
				// The count is inside the try, so every failure in this method ends as a null
				// array and false.
				int count = msg.ReadInt16();
				obj = new E_EVENT[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_EVENT.
					obj[index] = (E_EVENT)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_EVENT[] list)
		{
			// The layout is a 16-bit count followed by ints.
			msg.Write((short)list.Length);
			foreach (E_EVENT temp in list) { msg.Write((int)temp); }
		}

		// E_ITEM
		public static bool Read(NetBuffer msg, ref E_ITEM obj)
		{
			// If the read throws, obj keeps its previous value and false is returned.
			try { obj = (E_ITEM)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_ITEM obj)
		{
			msg.Write((int)obj);
		}

		// E_ITEM[]
		public static bool Read(NetBuffer msg, out E_ITEM[] obj)
		{
			try 
			{
				// A negative or unreadable count is caught below and gives null and false.
				int count = msg.ReadInt16();
				obj = new E_ITEM[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_ITEM.
					obj[index] = (E_ITEM)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_ITEM[] list)
		{
			// The layout is a 16-bit count followed by ints, the form Read(out E_ITEM[]) expects.
			msg.Write((short)list.Length);
			foreach (E_ITEM temp in list) { msg.Write((int)temp); }
		}

		// DocBundleInfo
		public static bool Read(NetBuffer msg, DocBundleInfo obj)
		{
			// DocBundleInfo has 29 fields, read here from bundle_name to boss_skill_interval_2.
			// Write(DocBundleInfo), Read(out DocBundleInfo[]) and both array writers list the same
			// sequence, so adding, removing or reordering a field means changing all of them
			// together.
			bool ret = true;

			// The C# compiler picks each field's Read overload from its declared type, so changing
			// a field's type changes how many bytes this step consumes.
			ret = ret ? Read(msg, ref obj.bundle_name) : false;
			ret = ret ? Read(msg, ref obj.bg_index) : false;
			ret = ret ? Read(msg, ref obj.check_count) : false;
			ret = ret ? Read(msg, ref obj.row_count) : false;
			ret = ret ? Read(msg, ref obj.bundle_group) : false;
			ret = ret ? Read(msg, ref obj.bullet_amount) : false;
			ret = ret ? Read(msg, ref obj.tutorial) : false;
			ret = ret ? Read(msg, ref obj.bullet_begin_1) : false;
			ret = ret ? Read(msg, ref obj.bullet_begin_2) : false;
			ret = ret ? Read(msg, ref obj.collect_type_1) : false;
			ret = ret ? Read(msg, ref obj.collect_count_1) : false;
			ret = ret ? Read(msg, ref obj.collect_type_2) : false;
			ret = ret ? Read(msg, ref obj.collect_count_2) : false;
			ret = ret ? Read(msg, ref obj.score_limit) : false;
			ret = ret ? Read(msg, ref obj.score_1) : false;
			ret = ret ? Read(msg, ref obj.score_2) : false;
			ret = ret ? Read(msg, ref obj.score_3) : false;
			ret = ret ? Read(msg, ref obj.item_1) : false;
			ret = ret ? Read(msg, ref obj.item_2) : false;
			ret = ret ? Read(msg, ref obj.item_3) : false;
			ret = ret ? Read(msg, ref obj.item_4) : false;
			// If any earlier field failed, boss_enable and the fields after it are not read and
			// keep their defaults.
			ret = ret ? Read(msg, ref obj.boss_enable) : false;
			ret = ret ? Read(msg, ref obj.boss_hp) : false;
			ret = ret ? Read(msg, ref obj.boss_skill_type_1) : false;
			ret = ret ? Read(msg, ref obj.boss_skill_type_2) : false;
			ret = ret ? Read(msg, ref obj.boss_skill_count_1) : false;
			ret = ret ? Read(msg, ref obj.boss_skill_count_2) : false;
			ret = ret ? Read(msg, ref obj.boss_skill_interval_1) : false;
			// This is the last field; a true result means all 29 reads succeeded in order.
			ret = ret ? Read(msg, ref obj.boss_skill_interval_2) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocBundleInfo obj)
		{
			// The fields are written in exactly the order Read(DocBundleInfo) consumes them.
			Write(msg, obj.bundle_name);
			Write(msg, obj.bg_index);
			Write(msg, obj.check_count);
			Write(msg, obj.row_count);
			Write(msg, obj.bundle_group);
			Write(msg, obj.bullet_amount);
			Write(msg, obj.tutorial);
			Write(msg, obj.bullet_begin_1);
			Write(msg, obj.bullet_begin_2);
			Write(msg, obj.collect_type_1);
			Write(msg, obj.collect_count_1);
			Write(msg, obj.collect_type_2);
			Write(msg, obj.collect_count_2);
			Write(msg, obj.score_limit);
			Write(msg, obj.score_1);
			Write(msg, obj.score_2);
			Write(msg, obj.score_3);
			Write(msg, obj.item_1);
			Write(msg, obj.item_2);
			Write(msg, obj.item_3);
			Write(msg, obj.item_4);
			Write(msg, obj.boss_enable);
			Write(msg, obj.boss_hp);
			Write(msg, obj.boss_skill_type_1);
			Write(msg, obj.boss_skill_type_2);
			Write(msg, obj.boss_skill_count_1);
			Write(msg, obj.boss_skill_count_2);
			Write(msg, obj.boss_skill_interval_1);
			// The write ends with boss_skill_interval_2, matching the last read.
			Write(msg, obj.boss_skill_interval_2);
		}

		// DocBundleInfo[]
		public static bool Read(NetBuffer msg, out DocBundleInfo[] list)
		{
			bool ret = true;
			// The count is read without a try, so a failure at this point surfaces as an
			// exception.
			int count = msg.ReadInt16();
			list = new DocBundleInfo[count];
			for (int i = 0; i < count; ++i)
			{
				// The fields are read straight into the new array slot. Once ret turns false, this
				// and later slots keep only their constructor values.
				list[i] = new DocBundleInfo();
				ret = ret ? Read(msg, ref list[i].bundle_name) : false;
				ret = ret ? Read(msg, ref list[i].bg_index) : false;
				ret = ret ? Read(msg, ref list[i].check_count) : false;
				ret = ret ? Read(msg, ref list[i].row_count) : false;
				ret = ret ? Read(msg, ref list[i].bundle_group) : false;
				ret = ret ? Read(msg, ref list[i].bullet_amount) : false;
				ret = ret ? Read(msg, ref list[i].tutorial) : false;
				ret = ret ? Read(msg, ref list[i].bullet_begin_1) : false;
				ret = ret ? Read(msg, ref list[i].bullet_begin_2) : false;
				ret = ret ? Read(msg, ref list[i].collect_type_1) : false;
				ret = ret ? Read(msg, ref list[i].collect_count_1) : false;
				ret = ret ? Read(msg, ref list[i].collect_type_2) : false;
				ret = ret ? Read(msg, ref list[i].collect_count_2) : false;
				ret = ret ? Read(msg, ref list[i].score_limit) : false;
				ret = ret ? Read(msg, ref list[i].score_1) : false;
				ret = ret ? Read(msg, ref list[i].score_2) : false;
				ret = ret ? Read(msg, ref list[i].score_3) : false;
				ret = ret ? Read(msg, ref list[i].item_1) : false;
				ret = ret ? Read(msg, ref list[i].item_2) : false;
				ret = ret ? Read(msg, ref list[i].item_3) : false;
				ret = ret ? Read(msg, ref list[i].item_4) : false;
				ret = ret ? Read(msg, ref list[i].boss_enable) : false;
				ret = ret ? Read(msg, ref list[i].boss_hp) : false;
				ret = ret ? Read(msg, ref list[i].boss_skill_type_1) : false;
				ret = ret ? Read(msg, ref list[i].boss_skill_type_2) : false;
				ret = ret ? Read(msg, ref list[i].boss_skill_count_1) : false;
				ret = ret ? Read(msg, ref list[i].boss_skill_count_2) : false;
				ret = ret ? Read(msg, ref list[i].boss_skill_interval_1) : false;
				// The last field of each element; the next loop pass starts reading the next
				// element immediately after it.
				ret = ret ? Read(msg, ref list[i].boss_skill_interval_2) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocBundleInfo[] list)
		{
			// The count is cast to short, so more than 32767 elements wrap to a negative number.
			msg.Write((short)list.Length);
			foreach (DocBundleInfo temp in list)
			{
				// The element fields are written in the same order as in Write(DocBundleInfo).
				Write(msg, temp.bundle_name);
				Write(msg, temp.bg_index);
				Write(msg, temp.check_count);
				Write(msg, temp.row_count);
				Write(msg, temp.bundle_group);
				Write(msg, temp.bullet_amount);
				Write(msg, temp.tutorial);
				Write(msg, temp.bullet_begin_1);
				Write(msg, temp.bullet_begin_2);
				Write(msg, temp.collect_type_1);
				Write(msg, temp.collect_count_1);
				Write(msg, temp.collect_type_2);
				Write(msg, temp.collect_count_2);
				Write(msg, temp.score_limit);
				Write(msg, temp.score_1);
				Write(msg, temp.score_2);
				Write(msg, temp.score_3);
				Write(msg, temp.item_1);
				Write(msg, temp.item_2);
				Write(msg, temp.item_3);
				Write(msg, temp.item_4);
				Write(msg, temp.boss_enable);
				Write(msg, temp.boss_hp);
				Write(msg, temp.boss_skill_type_1);
				Write(msg, temp.boss_skill_type_2);
				Write(msg, temp.boss_skill_count_1);
				Write(msg, temp.boss_skill_count_2);
				Write(msg, temp.boss_skill_interval_1);
				Write(msg, temp.boss_skill_interval_2);
			}
		}
		public static void Write(NetBuffer msg, List<DocBundleInfo> list)
		{
			// The List variant writes the same layout and is decoded by Read(out DocBundleInfo[]).
			msg.Write((short)list.Count);
			foreach (DocBundleInfo temp in list)
			{
				Write(msg, temp.bundle_name);
				Write(msg, temp.bg_index);
				Write(msg, temp.check_count);
				Write(msg, temp.row_count);
				Write(msg, temp.bundle_group);
				Write(msg, temp.bullet_amount);
				Write(msg, temp.tutorial);
				Write(msg, temp.bullet_begin_1);
				Write(msg, temp.bullet_begin_2);
				Write(msg, temp.collect_type_1);
				Write(msg, temp.collect_count_1);
				Write(msg, temp.collect_type_2);
				Write(msg, temp.collect_count_2);
				Write(msg, temp.score_limit);
				Write(msg, temp.score_1);
				Write(msg, temp.score_2);
				Write(msg, temp.score_3);
				Write(msg, temp.item_1);
				Write(msg, temp.item_2);
				Write(msg, temp.item_3);
				Write(msg, temp.item_4);
				Write(msg, temp.boss_enable);
				Write(msg, temp.boss_hp);
				Write(msg, temp.boss_skill_type_1);
				Write(msg, temp.boss_skill_type_2);
				Write(msg, temp.boss_skill_count_1);
				Write(msg, temp.boss_skill_count_2);
				Write(msg, temp.boss_skill_interval_1);
				Write(msg, temp.boss_skill_interval_2);
			}
		}

		// DocBundleData
		public static bool Read(NetBuffer msg, DocBundleData obj)
		{
			// DocBundleData has 11 fields: row_number followed by color00 to color09, read in that
			// order.
			bool ret = true;

			// row_number comes first, so a failure here skips all ten colour fields.
			ret = ret ? Read(msg, ref obj.row_number) : false;
			ret = ret ? Read(msg, ref obj.color00) : false;
			ret = ret ? Read(msg, ref obj.color01) : false;
			ret = ret ? Read(msg, ref obj.color02) : false;
			ret = ret ? Read(msg, ref obj.color03) : false;
			ret = ret ? Read(msg, ref obj.color04) : false;
			ret = ret ? Read(msg, ref obj.color05) : false;
			ret = ret ? Read(msg, ref obj.color06) : false;
			ret = ret ? Read(msg, ref obj.color07) : false;
			ret = ret ? Read(msg, ref obj.color08) : false;
			// color09 is the last field; Write(DocBundleData) must end with it too.
			ret = ret ? Read(msg, ref obj.color09) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocBundleData obj)
		{
			// The order must match Read(DocBundleData) exactly.
			Write(msg, obj.row_number);
			Write(msg, obj.color00);
			Write(msg, obj.color01);
			Write(msg, obj.color02);
			Write(msg, obj.color03);
			Write(msg, obj.color04);
			Write(msg, obj.color05);
			Write(msg, obj.color06);
			Write(msg, obj.color07);
			Write(msg, obj.color08);
			Write(msg, obj.color09);
		}

		// DocBundleData[]
		public static bool Read(NetBuffer msg, out DocBundleData[] list)
		{
			bool ret = true;
			// This count read is not wrapped in a try, so any exception reaches the caller.
			int count = msg.ReadInt16();
			list = new DocBundleData[count];
			for (int i = 0; i < count; ++i)
			{
				// A new instance is created for each slot whether or not earlier reads succeeded.
				list[i] = new DocBundleData();
				ret = ret ? Read(msg, ref list[i].row_number) : false;
				ret = ret ? Read(msg, ref list[i].color00) : false;
				ret = ret ? Read(msg, ref list[i].color01) : false;
				ret = ret ? Read(msg, ref list[i].color02) : false;
				ret = ret ? Read(msg, ref list[i].color03) : false;
				ret = ret ? Read(msg, ref list[i].color04) : false;
				ret = ret ? Read(msg, ref list[i].color05) : false;
				ret = ret ? Read(msg, ref list[i].color06) : false;
				ret = ret ? Read(msg, ref list[i].color07) : false;
				ret = ret ? Read(msg, ref list[i].color08) : false;
				ret = ret ? Read(msg, ref list[i].color09) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocBundleData[] list)
		{
			// The layout is a 16-bit count followed by the 11 fields of each element.
			msg.Write((short)list.Length);
			foreach (DocBundleData temp in list)
			{
				Write(msg, temp.row_number);
				Write(msg, temp.color00);
				Write(msg, temp.color01);
				Write(msg, temp.color02);
				Write(msg, temp.color03);
				Write(msg, temp.color04);
				Write(msg, temp.color05);
				Write(msg, temp.color06);
				Write(msg, temp.color07);
				Write(msg, temp.color08);
				Write(msg, temp.color09);
			}
		}
		public static void Write(NetBuffer msg, List<DocBundleData> list)
		{
			// This writes the same bytes as the array overload for the same elements.
			msg.Write((short)list.Count);
			foreach (DocBundleData temp in list)
			{
				Write(msg, temp.row_number);
				Write(msg, temp.color00);
				Write(msg, temp.color01);
				Write(msg, temp.color02);
				Write(msg, temp.color03);
				Write(msg, temp.color04);
				Write(msg, temp.color05);
				Write(msg, temp.color06);
				Write(msg, temp.color07);
				Write(msg, temp.color08);
				Write(msg, temp.color09);
			}
		}

		// BOSS_SKILL
		public static bool Read(NetBuffer msg, BOSS_SKILL obj)
		{
			// Reads ID by ref and then Desc into the existing object, stopping after the first
			// failure.
			bool ret = true;

			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, BOSS_SKILL obj)
		{
			// The order must match Read(BOSS_SKILL).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// BOSS_SKILL[]
		public static bool Read(NetBuffer msg, out BOSS_SKILL[] list)
		{
			bool ret = true;
			// The count is read outside a try; a negative value makes the allocation throw.
			int count = msg.ReadInt16();
			list = new BOSS_SKILL[count];
			for (int i = 0; i < count; ++i)
			{
				// Slots after a failure still receive instances, but no data is read into them.
				list[i] = new BOSS_SKILL();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, BOSS_SKILL[] list)
		{
			// The layout is a 16-bit count followed by ID and Desc for each element.
			msg.Write((short)list.Length);
			foreach (BOSS_SKILL temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<BOSS_SKILL> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (BOSS_SKILL temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// CELL
		public static bool Read(NetBuffer msg, CELL obj)
		{
			// Uses the same two-field chained read as the other ID/Desc types.
			bool ret = true;

			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, CELL obj)
		{
			// The order must match Read(CELL).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// CELL[]
		public static bool Read(NetBuffer msg, out CELL[] list)
		{
			bool ret = true;
			// This can throw to the caller; the read is not guarded.
			int count = msg.ReadInt16();
			list = new CELL[count];
			for (int i = 0; i < count; ++i)
			{
				// A fresh CELL goes into each slot, so the array has no null entries.
				list[i] = new CELL();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, CELL[] list)
		{
			// The layout is a 16-bit count followed by the element fields.
			msg.Write((short)list.Length);
			foreach (CELL temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<CELL> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (CELL temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// GROUP
		public static bool Read(NetBuffer msg, GROUP obj)
		{
			bool ret = true;

			// A failed ID read skips Desc and returns false.
			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, GROUP obj)
		{
			// The order must match Read(GROUP).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// GROUP[]
		public static bool Read(NetBuffer msg, out GROUP[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new GROUP[count];
			for (int i = 0; i < count; ++i)
			{
				// A fresh GROUP goes into each slot even after a failure.
				list[i] = new GROUP();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, GROUP[] list)
		{
			// The layout is a 16-bit count followed by ID and Desc for each element.
			msg.Write((short)list.Length);
			foreach (GROUP temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<GROUP> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (GROUP temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// TUTORIAL
		public static bool Read(NetBuffer msg, TUTORIAL obj)
		{
			bool ret = true;

			// A failed ID read skips Desc and returns false.
			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, TUTORIAL obj)
		{
			// The order must match Read(TUTORIAL).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// TUTORIAL[]
		public static bool Read(NetBuffer msg, out TUTORIAL[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new TUTORIAL[count];
			for (int i = 0; i < count; ++i)
			{
				// A fresh TUTORIAL goes into each slot even after a failure.
				list[i] = new TUTORIAL();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, TUTORIAL[] list)
		{
			// The layout is a 16-bit count followed by the element fields.
			msg.Write((short)list.Length);
			foreach (TUTORIAL temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<TUTORIAL> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (TUTORIAL temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// E_TUTORIAL
		public static bool Read(NetBuffer msg, ref E_TUTORIAL obj)
		{
			// Undefined values are kept as they are; on failure obj is left untouched and false is
			// returned.
			try { obj = (E_TUTORIAL)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_TUTORIAL obj)
		{
			msg.Write((int)obj);
		}

		// E_TUTORIAL[]
		public static bool Read(NetBuffer msg, out E_TUTORIAL[] obj)
		{
			try 
			{
				// The count read is inside the try, so all failures end as null and false.
				int count = msg.ReadInt16();
				obj = new E_TUTORIAL[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_TUTORIAL.
					obj[index] = (E_TUTORIAL)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_TUTORIAL[] list)
		{
			// The layout is a 16-bit count followed by ints.
			msg.Write((short)list.Length);
			foreach (E_TUTORIAL temp in list) { msg.Write((int)temp); }
		}

		// E_BOSS_SKILL
		public static bool Read(NetBuffer msg, ref E_BOSS_SKILL obj)
		{
			// If the read throws, obj keeps its previous value and false is returned.
			try { obj = (E_BOSS_SKILL)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_BOSS_SKILL obj)
		{
			msg.Write((int)obj);
		}

		// E_BOSS_SKILL[]
		public static bool Read(NetBuffer msg, out E_BOSS_SKILL[] obj)
		{
			try 
			{
				// A negative count makes the allocation throw, which the catch turns into null and
				// false.
				int count = msg.ReadInt16();
				obj = new E_BOSS_SKILL[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_BOSS_SKILL.
					obj[index] = (E_BOSS_SKILL)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_BOSS_SKILL[] list)
		{
			// The layout is a 16-bit count followed by ints.
			msg.Write((short)list.Length);
			foreach (E_BOSS_SKILL temp in list) { msg.Write((int)temp); }
		}

		// E_CELL
		public static bool Read(NetBuffer msg, ref E_CELL obj)
		{
			// Any int is accepted as an E_CELL; an exception gives false.
			try { obj = (E_CELL)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_CELL obj)
		{
			msg.Write((int)obj);
		}

		// E_CELL[]
		public static bool Read(NetBuffer msg, out E_CELL[] obj)
		{
			try 
			{
				// The count read is guarded; failures give null and false.
				int count = msg.ReadInt16();
				obj = new E_CELL[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_CELL.
					obj[index] = (E_CELL)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_CELL[] list)
		{
			// The layout is a 16-bit count followed by ints.
			msg.Write((short)list.Length);
			foreach (E_CELL temp in list) { msg.Write((int)temp); }
		}

		// E_GROUP
		public static bool Read(NetBuffer msg, ref E_GROUP obj)
		{
			// Any int is accepted as an E_GROUP; an exception gives false.
			try { obj = (E_GROUP)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_GROUP obj)
		{
			msg.Write((int)obj);
		}

		// E_GROUP[]
		public static bool Read(NetBuffer msg, out E_GROUP[] obj)
		{
			try 
			{
				// The count read is guarded; failures give null and false.
				int count = msg.ReadInt16();
				obj = new E_GROUP[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_GROUP.
					obj[index] = (E_GROUP)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_GROUP[] list)
		{
			// The layout is a 16-bit count followed by ints.
			msg.Write((short)list.Length);
			foreach (E_GROUP temp in list) { msg.Write((int)temp); }
		}

		// bool
		public static bool Read(NetBuffer msg, ref bool obj)
		{
			// Reads one byte and takes any nonzero value as true, so 0 gives false while 1 or 2
			// gives true. If the read throws, obj is left unchanged.
			try { obj = (msg.ReadByte() == 0) ? false : true; return true; }
			catch(Exception) { return false; }
		}

		// byte
		public static bool Read(NetBuffer msg, ref byte obj)
		{
			// This and the scalar readers below share one pattern: read one value, assign it only
			// on success, and turn any exception into false.
			try { obj = msg.ReadByte(); return true; }
			catch(Exception) { return false; }
		}

		// Int16
		public static bool Read(NetBuffer msg, ref Int16 obj)
		{
			// A 16-bit read; the array readers call this width for their counts.
			try { obj = msg.ReadInt16(); return true; }
			catch(Exception) { return false; }
		}

		// Int32
		public static bool Read(NetBuffer msg, ref Int32 obj)
		{
			// A 32-bit read; the enum and ID readers also use ReadInt32.
			try { obj = msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}

		// Int64
		public static bool Read(NetBuffer msg, ref Int64 obj)
		{
			// A 64-bit read that pairs with Write(long).
			try { obj = msg.ReadInt64(); return true; }
			catch(Exception) { return false; }
		}

		// AccountID
		public static bool Read(NetBuffer msg, ref AccountID obj)
		{
			// The int is cast to AccountID, the reverse of the cast in Write(AccountID).
			try { obj = (AccountID)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}

		// InstanceID
		public static bool Read(NetBuffer msg, ref InstanceID obj)
		{
			// The int is cast to InstanceID, the reverse of the cast in Write(InstanceID).
			try { obj = (InstanceID)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}

		// HostID
		public static bool Read(NetBuffer msg, ref HostID obj)
		{
			// HostID is read as a 16-bit value and then cast.
			try { obj = (HostID)msg.ReadInt16(); return true; }
			catch(Exception) { return false; }
		}

		// VERSION
		public static bool Read(NetBuffer msg, ref VERSION obj)
		{
			// The int is cast to VERSION, the reverse of Write(VERSION).
			try { obj = (VERSION)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}

		// Single
		public static bool Read(NetBuffer msg, ref Single obj)
		{
			// ReadFloat pairs with NetBuffer.Write(float).
			try { obj = msg.ReadFloat(); return true; }
			catch(Exception) { return false; }
		}

		// String
		public static bool Read(NetBuffer msg, ref String obj)
		{
			// ReadString decodes NetBuffer's own string format; if it throws, obj keeps its old
			// value.
			try { obj = msg.ReadString(); return true; }
			catch(Exception) { return false; }
		}

		// bool[]
		public static bool Read(NetBuffer msg, out bool[] obj)
		{
			try
			{
				// The size is read inside the try. A negative size, from a count above 32767 that
				// wrapped when written, makes the allocation throw, and the catch turns that into
				// null and false.
				int size = msg.ReadInt16();
				obj = new bool[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is one byte, and any nonzero byte counts as true.
					obj[i] = (msg.ReadByte() == 0) ? false : true;
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// byte[]
		public static bool Read(NetBuffer msg, out byte[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				// All size bytes are taken in one ReadBytes call, so the bytes written after the
				// count must be exactly size long.
				obj = msg.ReadBytes(size);
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// Int16[]
		public static bool Read(NetBuffer msg, out Int16[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new Int16[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is a 16-bit read, matching Write(short[]).
					obj[i] = msg.ReadInt16();
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// Int32[]
		public static bool Read(NetBuffer msg, out Int32[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new Int32[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is a 32-bit read.
					obj[i] = msg.ReadInt32();
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// Int64[]
		public static bool Read(NetBuffer msg, out Int64[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new Int64[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is a 64-bit read.
					obj[i] = msg.ReadInt64();
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// AccountID[]
		public static bool Read(NetBuffer msg, out AccountID[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new AccountID[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element goes through Read(ref AccountID). That call catches its own
					// exceptions, so a false from it is handled here by returning null. The outer
					// catch covers the size read and the allocation.
					if (!Read(msg, ref obj[i])) { obj = null; return false; }
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// InstanceID[]
		public static bool Read(NetBuffer msg, out InstanceID[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new InstanceID[size];
				for (int i = 0; i < size; ++i)
				{
					// A failed element read makes the whole result null, so no partly filled array
					// is returned.
					if (!Read(msg, ref obj[i])) { obj = null; return false; }
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// HostID[]
		public static bool Read(NetBuffer msg, out HostID[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new HostID[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is read as 16 bits through Read(ref HostID); if any element
					// fails, the result is null.
					if (!Read(msg, ref obj[i])) { obj = null; return false; }
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// VERSION[]
		public static bool Read(NetBuffer msg, out VERSION[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new VERSION[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is decoded as a VERSION; if any element fails, the whole array
					// is dropped.
					if (!Read(msg, ref obj[i])) { obj = null; return false; }
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// Single[]
		public static bool Read(NetBuffer msg, out Single[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new Single[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is read with ReadFloat; an exception drops the array.
					obj[i] = msg.ReadFloat();
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// String[]
		public static bool Read(NetBuffer msg, out String[] obj)
		{
			try
			{
				int size = msg.ReadInt16();
				obj = new String[size];
				for (int i = 0; i < size; ++i)
				{
					// Each element is read with ReadString; an exception part way through returns
					// null and discards the elements already read.
					obj[i] = msg.ReadString();
				}
				return true;
			}
			catch (Exception) { obj = null; return false; }
		}

		// DocMapInfo
		public static bool Read(NetBuffer msg, DocMapInfo obj)
		{
			// DocMapInfo has 14 fields, from install_version to server_msg, and every reader and
			// writer for it uses the same order.
			bool ret = true;

			// install_version is read first. If it fails, all 13 later fields keep their previous
			// values.
			ret = ret ? Read(msg, ref obj.install_version) : false;
			ret = ret ? Read(msg, ref obj.version_background) : false;
			ret = ret ? Read(msg, ref obj.version_tile) : false;
			ret = ret ? Read(msg, ref obj.version) : false;
			ret = ret ? Read(msg, ref obj.version_event) : false;
			ret = ret ? Read(msg, ref obj.max_background) : false;
			ret = ret ? Read(msg, ref obj.max_episode) : false;
			ret = ret ? Read(msg, ref obj.max_map_tile) : false;
			ret = ret ? Read(msg, ref obj.edge_left) : false;
			ret = ret ? Read(msg, ref obj.edge_right) : false;
			ret = ret ? Read(msg, ref obj.edge_top) : false;
			ret = ret ? Read(msg, ref obj.edge_bottom) : false;
			ret = ret ? Read(msg, ref obj.maintain) : false;
			// server_msg is the last field, so a true result means all 14 reads succeeded.
			ret = ret ? Read(msg, ref obj.server_msg) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocMapInfo obj)
		{
			// The write order is the reverse contract of Read(DocMapInfo); changing either one
			// alone breaks decoding.
			Write(msg, obj.install_version);
			Write(msg, obj.version_background);
			Write(msg, obj.version_tile);
			Write(msg, obj.version);
			Write(msg, obj.version_event);
			Write(msg, obj.max_background);
			Write(msg, obj.max_episode);
			Write(msg, obj.max_map_tile);
			Write(msg, obj.edge_left);
			Write(msg, obj.edge_right);
			Write(msg, obj.edge_top);
			Write(msg, obj.edge_bottom);
			Write(msg, obj.maintain);
			Write(msg, obj.server_msg);
		}

		// DocMapInfo[]
		public static bool Read(NetBuffer msg, out DocMapInfo[] list)
		{
			bool ret = true;
			// The count is not guarded, so an exception from this read reaches the caller.
			int count = msg.ReadInt16();
			list = new DocMapInfo[count];
			for (int i = 0; i < count; ++i)
			{
				// A new DocMapInfo goes into each slot; after a failure the later slots are not
				// filled.
				list[i] = new DocMapInfo();
				ret = ret ? Read(msg, ref list[i].install_version) : false;
				ret = ret ? Read(msg, ref list[i].version_background) : false;
				ret = ret ? Read(msg, ref list[i].version_tile) : false;
				ret = ret ? Read(msg, ref list[i].version) : false;
				ret = ret ? Read(msg, ref list[i].version_event) : false;
				ret = ret ? Read(msg, ref list[i].max_background) : false;
				ret = ret ? Read(msg, ref list[i].max_episode) : false;
				ret = ret ? Read(msg, ref list[i].max_map_tile) : false;
				ret = ret ? Read(msg, ref list[i].edge_left) : false;
				ret = ret ? Read(msg, ref list[i].edge_right) : false;
				ret = ret ? Read(msg, ref list[i].edge_top) : false;
				ret = ret ? Read(msg, ref list[i].edge_bottom) : false;
				ret = ret ? Read(msg, ref list[i].maintain) : false;
				ret = ret ? Read(msg, ref list[i].server_msg) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocMapInfo[] list)
		{
			// The layout is a 16-bit count followed by the 14 fields of each element.
			msg.Write((short)list.Length);
			foreach (DocMapInfo temp in list)
			{
				Write(msg, temp.install_version);
				Write(msg, temp.version_background);
				Write(msg, temp.version_tile);
				Write(msg, temp.version);
				Write(msg, temp.version_event);
				Write(msg, temp.max_background);
				Write(msg, temp.max_episode);
				Write(msg, temp.max_map_tile);
				Write(msg, temp.edge_left);
				Write(msg, temp.edge_right);
				Write(msg, temp.edge_top);
				Write(msg, temp.edge_bottom);
				Write(msg, temp.maintain);
				Write(msg, temp.server_msg);
			}
		}
		public static void Write(NetBuffer msg, List<DocMapInfo> list)
		{
			// The List form writes the same layout as the array form.
			msg.Write((short)list.Count);
			foreach (DocMapInfo temp in list)
			{
				Write(msg, temp.install_version);
				Write(msg, temp.version_background);
				Write(msg, temp.version_tile);
				Write(msg, temp.version);
				Write(msg, temp.version_event);
				Write(msg, temp.max_background);
				Write(msg, temp.max_episode);
				Write(msg, temp.max_map_tile);
				Write(msg, temp.edge_left);
				Write(msg, temp.edge_right);
				Write(msg, temp.edge_top);
				Write(msg, temp.edge_bottom);
				Write(msg, temp.maintain);
				Write(msg, temp.server_msg);
			}
		}

		// DocIslandInfo
		public static bool Read(NetBuffer msg, DocIslandInfo obj)
		{
			bool ret = true;

			// Three fields are read in order: episode, pos_x, pos_y.
			ret = ret ? Read(msg, ref obj.episode) : false;
			ret = ret ? Read(msg, ref obj.pos_x) : false;
			ret = ret ? Read(msg, ref obj.pos_y) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocIslandInfo obj)
		{
			// The order must match Read(DocIslandInfo).
			Write(msg, obj.episode);
			Write(msg, obj.pos_x);
			Write(msg, obj.pos_y);
		}

		// DocIslandInfo[]
		public static bool Read(NetBuffer msg, out DocIslandInfo[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new DocIslandInfo[count];
			for (int i = 0; i < count; ++i)
			{
				// Each slot gets a new instance whether or not its reads succeed.
				list[i] = new DocIslandInfo();
				ret = ret ? Read(msg, ref list[i].episode) : false;
				ret = ret ? Read(msg, ref list[i].pos_x) : false;
				ret = ret ? Read(msg, ref list[i].pos_y) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocIslandInfo[] list)
		{
			// The layout is a 16-bit count followed by three fields per element.
			msg.Write((short)list.Length);
			foreach (DocIslandInfo temp in list)
			{
				Write(msg, temp.episode);
				Write(msg, temp.pos_x);
				Write(msg, temp.pos_y);
			}
		}
		public static void Write(NetBuffer msg, List<DocIslandInfo> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (DocIslandInfo temp in list)
			{
				Write(msg, temp.episode);
				Write(msg, temp.pos_x);
				Write(msg, temp.pos_y);
			}
		}

		// SNS
		public static bool Read(NetBuffer msg, SNS obj)
		{
			bool ret = true;

			// Uses the same two-field chained read: ID by ref, then Desc into the existing object.
			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, SNS obj)
		{
			// The order must match Read(SNS).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// SNS[]
		public static bool Read(NetBuffer msg, out SNS[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new SNS[count];
			for (int i = 0; i < count; ++i)
			{
				// A fresh SNS goes into each slot even after a failure.
				list[i] = new SNS();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, SNS[] list)
		{
			// The layout is a 16-bit count followed by ID and Desc for each element.
			msg.Write((short)list.Length);
			foreach (SNS temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<SNS> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (SNS temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// DocAccountInfo
		public static bool Read(NetBuffer msg, DocAccountInfo obj)
		{
			bool ret = true;

			// Five fields are read in order, from sns_type to profile_image_url; after a failure
			// the rest are skipped.
			ret = ret ? Read(msg, ref obj.sns_type) : false;
			ret = ret ? Read(msg, ref obj.sns_id) : false;
			ret = ret ? Read(msg, ref obj.uidx) : false;
			ret = ret ? Read(msg, ref obj.rndkey) : false;
			ret = ret ? Read(msg, ref obj.profile_image_url) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocAccountInfo obj)
		{
			// The order must match Read(DocAccountInfo).
			Write(msg, obj.sns_type);
			Write(msg, obj.sns_id);
			Write(msg, obj.uidx);
			Write(msg, obj.rndkey);
			Write(msg, obj.profile_image_url);
		}

		// DocAccountInfo[]
		public static bool Read(NetBuffer msg, out DocAccountInfo[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new DocAccountInfo[count];
			for (int i = 0; i < count; ++i)
			{
				// Each slot gets a new instance, and its fields are read directly into the slot.
				list[i] = new DocAccountInfo();
				ret = ret ? Read(msg, ref list[i].sns_type) : false;
				ret = ret ? Read(msg, ref list[i].sns_id) : false;
				ret = ret ? Read(msg, ref list[i].uidx) : false;
				ret = ret ? Read(msg, ref list[i].rndkey) : false;
				ret = ret ? Read(msg, ref list[i].profile_image_url) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocAccountInfo[] list)
		{
			// The layout is a 16-bit count followed by five fields per element.
			msg.Write((short)list.Length);
			foreach (DocAccountInfo temp in list)
			{
				Write(msg, temp.sns_type);
				Write(msg, temp.sns_id);
				Write(msg, temp.uidx);
				Write(msg, temp.rndkey);
				Write(msg, temp.profile_image_url);
			}
		}
		public static void Write(NetBuffer msg, List<DocAccountInfo> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (DocAccountInfo temp in list)
			{
				Write(msg, temp.sns_type);
				Write(msg, temp.sns_id);
				Write(msg, temp.uidx);
				Write(msg, temp.rndkey);
				Write(msg, temp.profile_image_url);
			}
		}

		// DocSaveStageData
		public static bool Read(NetBuffer msg, DocSaveStageData obj)
		{
			bool ret = true;

			// Four fields are read in order: score, stars, rank_info, rank_update_time.
			ret = ret ? Read(msg, ref obj.score) : false;
			ret = ret ? Read(msg, ref obj.stars) : false;
			ret = ret ? Read(msg, ref obj.rank_info) : false;
			ret = ret ? Read(msg, ref obj.rank_update_time) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocSaveStageData obj)
		{
			// The order must match Read(DocSaveStageData).
			Write(msg, obj.score);
			Write(msg, obj.stars);
			Write(msg, obj.rank_info);
			Write(msg, obj.rank_update_time);
		}

		// DocSaveStageData[]
		public static bool Read(NetBuffer msg, out DocSaveStageData[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new DocSaveStageData[count];
			for (int i = 0; i < count; ++i)
			{
				// Each slot gets a new instance; after a failure the later slots keep their
				// defaults.
				list[i] = new DocSaveStageData();
				ret = ret ? Read(msg, ref list[i].score) : false;
				ret = ret ? Read(msg, ref list[i].stars) : false;
				ret = ret ? Read(msg, ref list[i].rank_info) : false;
				ret = ret ? Read(msg, ref list[i].rank_update_time) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocSaveStageData[] list)
		{
			// The layout is a 16-bit count followed by four fields per element.
			msg.Write((short)list.Length);
			foreach (DocSaveStageData temp in list)
			{
				Write(msg, temp.score);
				Write(msg, temp.stars);
				Write(msg, temp.rank_info);
				Write(msg, temp.rank_update_time);
			}
		}
		public static void Write(NetBuffer msg, List<DocSaveStageData> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (DocSaveStageData temp in list)
			{
				Write(msg, temp.score);
				Write(msg, temp.stars);
				Write(msg, temp.rank_info);
				Write(msg, temp.rank_update_time);
			}
		}

		// DocUserData
		public static bool Read(NetBuffer msg, DocUserData obj)
		{
			bool ret = true;

			// Ten fields are read in order, from sns_id to locale; a failure at any step leaves
			// the later fields unread.
			ret = ret ? Read(msg, ref obj.sns_id) : false;
			ret = ret ? Read(msg, ref obj.nickname) : false;
			ret = ret ? Read(msg, ref obj.current_episode) : false;
			ret = ret ? Read(msg, ref obj.current_stage) : false;
			ret = ret ? Read(msg, ref obj.icon_url) : false;
			ret = ret ? Read(msg, ref obj.blocked) : false;
			ret = ret ? Read(msg, ref obj.message_blocked) : false;
			ret = ret ? Read(msg, ref obj.supported_device) : false;
			ret = ret ? Read(msg, ref obj.installed) : false;
			ret = ret ? Read(msg, ref obj.locale) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocUserData obj)
		{
			// The order must match Read(DocUserData).
			Write(msg, obj.sns_id);
			Write(msg, obj.nickname);
			Write(msg, obj.current_episode);
			Write(msg, obj.current_stage);
			Write(msg, obj.icon_url);
			Write(msg, obj.blocked);
			Write(msg, obj.message_blocked);
			Write(msg, obj.supported_device);
			Write(msg, obj.installed);
			Write(msg, obj.locale);
		}

		// DocUserData[]
		public static bool Read(NetBuffer msg, out DocUserData[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new DocUserData[count];
			for (int i = 0; i < count; ++i)
			{
				// Each slot gets a new instance, even after a failure.
				list[i] = new DocUserData();
				ret = ret ? Read(msg, ref list[i].sns_id) : false;
				ret = ret ? Read(msg, ref list[i].nickname) : false;
				ret = ret ? Read(msg, ref list[i].current_episode) : false;
				ret = ret ? Read(msg, ref list[i].current_stage) : false;
				ret = ret ? Read(msg, ref list[i].icon_url) : false;
				ret = ret ? Read(msg, ref list[i].blocked) : false;
				ret = ret ? Read(msg, ref list[i].message_blocked) : false;
				ret = ret ? Read(msg, ref list[i].supported_device) : false;
				ret = ret ? Read(msg, ref list[i].installed) : false;
				ret = ret ? Read(msg, ref list[i].locale) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocUserData[] list)
		{
			// The layout is a 16-bit count followed by ten fields per element.
			msg.Write((short)list.Length);
			foreach (DocUserData temp in list)
			{
				Write(msg, temp.sns_id);
				Write(msg, temp.nickname);
				Write(msg, temp.current_episode);
				Write(msg, temp.current_stage);
				Write(msg, temp.icon_url);
				Write(msg, temp.blocked);
				Write(msg, temp.message_blocked);
				Write(msg, temp.supported_device);
				Write(msg, temp.installed);
				Write(msg, temp.locale);
			}
		}
		public static void Write(NetBuffer msg, List<DocUserData> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (DocUserData temp in list)
			{
				Write(msg, temp.sns_id);
				Write(msg, temp.nickname);
				Write(msg, temp.current_episode);
				Write(msg, temp.current_stage);
				Write(msg, temp.icon_url);
				Write(msg, temp.blocked);
				Write(msg, temp.message_blocked);
				Write(msg, temp.supported_device);
				Write(msg, temp.installed);
				Write(msg, temp.locale);
			}
		}

		// STORE
		public static bool Read(NetBuffer msg, STORE obj)
		{
			bool ret = true;

			// Uses the same two-field chained read as the other ID/Desc types.
			ret = ret ? Read(msg, ref obj.ID) : false;
			ret = ret ? Read(msg, obj.Desc) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, STORE obj)
		{
			// The order must match Read(STORE).
			Write(msg, obj.ID);
			Write(msg, obj.Desc);
		}

		// STORE[]
		public static bool Read(NetBuffer msg, out STORE[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new STORE[count];
			for (int i = 0; i < count; ++i)
			{
				// A fresh STORE goes into each slot even after a failure.
				list[i] = new STORE();
				ret = ret ? Read(msg, ref list[i].ID) : false;
				ret = ret ? Read(msg, list[i].Desc) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, STORE[] list)
		{
			// The layout is a 16-bit count followed by the element fields.
			msg.Write((short)list.Length);
			foreach (STORE temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}
		public static void Write(NetBuffer msg, List<STORE> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (STORE temp in list)
			{
				Write(msg, temp.ID);
				Write(msg, temp.Desc);
			}
		}

		// DocStoreData
		public static bool Read(NetBuffer msg, DocStoreData obj)
		{
			bool ret = true;

			// Five fields are read in order, from type_id to dispatched.
			ret = ret ? Read(msg, ref obj.type_id) : false;
			ret = ret ? Read(msg, ref obj.product_id) : false;
			ret = ret ? Read(msg, ref obj.coin) : false;
			ret = ret ? Read(msg, ref obj.currency_text) : false;
			ret = ret ? Read(msg, ref obj.dispatched) : false;

			return ret;
		}
		public static void Write(NetBuffer msg, DocStoreData obj)
		{
			// The order must match Read(DocStoreData).
			Write(msg, obj.type_id);
			Write(msg, obj.product_id);
			Write(msg, obj.coin);
			Write(msg, obj.currency_text);
			Write(msg, obj.dispatched);
		}

		// DocStoreData[]
		public static bool Read(NetBuffer msg, out DocStoreData[] list)
		{
			bool ret = true;
			// An exception from this read is not caught here.
			int count = msg.ReadInt16();
			list = new DocStoreData[count];
			for (int i = 0; i < count; ++i)
			{
				// Each slot gets a new instance; after a failure the later slots are not filled.
				list[i] = new DocStoreData();
				ret = ret ? Read(msg, ref list[i].type_id) : false;
				ret = ret ? Read(msg, ref list[i].product_id) : false;
				ret = ret ? Read(msg, ref list[i].coin) : false;
				ret = ret ? Read(msg, ref list[i].currency_text) : false;
				ret = ret ? Read(msg, ref list[i].dispatched) : false;
			}
			return ret;
		}
		public static void Write(NetBuffer msg, DocStoreData[] list)
		{
			// The layout is a 16-bit count followed by five fields per element.
			msg.Write((short)list.Length);
			foreach (DocStoreData temp in list)
			{
				Write(msg, temp.type_id);
				Write(msg, temp.product_id);
				Write(msg, temp.coin);
				Write(msg, temp.currency_text);
				Write(msg, temp.dispatched);
			}
		}
		public static void Write(NetBuffer msg, List<DocStoreData> list)
		{
			// This has the same layout as the array writer.
			msg.Write((short)list.Count);
			foreach (DocStoreData temp in list)
			{
				Write(msg, temp.type_id);
				Write(msg, temp.product_id);
				Write(msg, temp.coin);
				Write(msg, temp.currency_text);
				Write(msg, temp.dispatched);
			}
		}

		// E_SNS
		public static bool Read(NetBuffer msg, ref E_SNS obj)
		{
			// Any int is accepted as an E_SNS; an exception leaves obj unchanged and returns
			// false.
			try { obj = (E_SNS)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_SNS obj)
		{
			msg.Write((int)obj);
		}

		// E_SNS[]
		public static bool Read(NetBuffer msg, out E_SNS[] obj)
		{
			try 
			{
				// The count read is guarded, so failures give null and false.
				int count = msg.ReadInt16();
				obj = new E_SNS[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_SNS.
					obj[index] = (E_SNS)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_SNS[] list)
		{
			// The layout is a 16-bit count followed by ints.
			msg.Write((short)list.Length);
			foreach (E_SNS temp in list) { msg.Write((int)temp); }
		}

		// E_STORE
		public static bool Read(NetBuffer msg, ref E_STORE obj)
		{
			// Any int is accepted as an E_STORE; an exception gives false.
			try { obj = (E_STORE)msg.ReadInt32(); return true; }
			catch(Exception) { return false; }
		}
		public static void Write(NetBuffer msg, E_STORE obj)
		{
			msg.Write((int)obj);
		}

		// E_STORE[]
		public static bool Read(NetBuffer msg, out E_STORE[] obj)
		{
			try 
			{
				// The count read is guarded, so failures give null and false.
				int count = msg.ReadInt16();
				obj = new E_STORE[count];
				for (int index=0; index<count; ++index)
				{
					// Each element is a raw int cast to E_STORE.
					obj[index] = (E_STORE)msg.ReadInt32();
				}
				return true; 
			}
			catch(Exception) 
			{ 
				obj = null;
				return false; 
			}
		}
		public static void Write(NetBuffer msg, E_STORE[] list)
		{
			// The layout is a 16-bit count followed by ints.
			msg.Write((short)list.Length);
			foreach (E_STORE temp in list) { msg.Write((int)temp); }
		}





		// TString

		public static bool Read(NetBuffer msg, TString obj)
		{
			// Reads six fields in order, KOR, CHN, ENG, JPN, SP and PT, stopping at the first one
			// that fails.
			bool ret = true;

			ret = ret ? Read(msg, ref obj.KOR) : false;
			ret = ret ? Read(msg, ref obj.CHN) : false;
			ret = ret ? Read(msg, ref obj.ENG) : false;
			ret = ret ? Read(msg, ref obj.JPN) : false;
			ret = ret ? Read(msg, ref obj.SP) : false;
			ret = ret ? Read(msg, ref obj.PT) : false;

			return ret;
		}

		public static void Write(NetBuffer msg, TString obj)
		{
			// The write order must match Read(TString).
			Write(msg, obj.KOR);
			Write(msg, obj.CHN);
			Write(msg, obj.ENG);
			Write(msg, obj.JPN);
			Write(msg, obj.SP);
			Write(msg, obj.PT);
		}

		public static bool Read(NetBuffer msg, out TString[] list)
		{
			// Unlike the other array readers, the count here is read as an int. It pairs with
			// Write(TString[]), which writes Length without a short cast. A zero or negative count
			// never enters the loop, so the result is an empty array and true.
			int count = msg.ReadInt32();
			// Elements go into a List and are turned into an array at the end. Because nothing is
			// allocated from the raw count, the result holds only the elements actually attempted.
			List<TString> items = new List<TString>();
			bool ret = true;
			for (int i = 0; i < count; ++i)
			{
				TString temp = new TString();
				ret = ret ? Read(msg, ref temp.KOR) : false;
				ret = ret ? Read(msg, ref temp.CHN) : false;
				ret = ret ? Read(msg, ref temp.ENG) : false;
				ret = ret ? Read(msg, ref temp.JPN) : false;
				ret = ret ? Read(msg, ref temp.SP) : false;
				ret = ret ? Read(msg, ref temp.PT) : false;
				// An element is added before ret is checked, so the element whose read failed is
				// kept with its fields partly filled.
				items.Add(temp);
				// Stopping at the first failure leaves the rest of the buffer unread. For example,
				// with a count of 3 and a failure on the second element's CHN, the result has two
				// elements, the second with only KOR filled, and the method returns false.
				if (!ret) { break; }
			}
			list = items.ToArray();
			return ret;
		}

		public static bool Read(NetBuffer msg, out List<TString> list)
		{
			// The count is read as an int, like the array version, and is not guarded by a try.
			int count = msg.ReadInt32();
			list = new List<TString>();
			bool ret = true;
			for (int i = 0; i < count; ++i)
			{
				TString temp = new TString();
				ret = ret ? Read(msg, ref temp.KOR) : false;
				ret = ret ? Read(msg, ref temp.CHN) : false;
				ret = ret ? Read(msg, ref temp.ENG) : false;
				ret = ret ? Read(msg, ref temp.JPN) : false;
				ret = ret ? Read(msg, ref temp.SP) : false;
				ret = ret ? Read(msg, ref temp.PT) : false;
				// The element that failed is still added before the loop breaks.
				list.Add(temp);
				if (!ret) { break; }
			}
			return ret;
		}

		public static void Write(NetBuffer msg, TString[] list)
		{
			// Length is written as an int with no short cast, so counts above 32767 are kept;
			// Read(out TString[]) and Read(out List<TString>) both expect this int prefix.
			msg.Write(list.Length);
			foreach (TString temp in list)
			{
				Write(msg, temp.KOR);
				Write(msg, temp.CHN);
				Write(msg, temp.ENG);
				Write(msg, temp.JPN);
				Write(msg, temp.SP);
				Write(msg, temp.PT);
			}
		}

		public static void Write(NetBuffer msg, List<TString> list)
		{
			// Count is written as an int, the same layout as the array overload, so either TString
			// reader can decode it.
			msg.Write(list.Count);
			foreach (TString temp in list)
			{
				Write(msg, temp.KOR);
				Write(msg, temp.CHN);
				Write(msg, temp.ENG);
				Write(msg, temp.JPN);
				Write(msg, temp.SP);
				Write(msg, temp.PT);
			}
		}

	}

}
