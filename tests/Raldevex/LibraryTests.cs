/*
 * Tests for the Raldevex library's static tables, record serialization, Marshaler buffers, binary
 * table files, stage bundle loading, the DES helper and enum parsing. Most tests build known
 * values and push them through a write/read or save/load pair. They then compare newline-joined
 * ToString dumps taken before and after. The message and client-object tables are static and
 * shared, so the tests that use them unload at the start and at the end. Temp paths are fresh, so
 * a path that was never written is used as the missing-file case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Raldevex;
using SimpleJSON;
using Xunit;

namespace Tests.Raldevex
{
	// The tables are static: these tests run one after another (one class).
	public class LibraryTests
	{
		/// <summary>
		/// Each call makes a new GUID-named path in the temp folder, so calling it again without
		/// writing gives a file that does not exist. Files written here are left in place.
		/// </summary>
		static string Temp() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tmp"); }
		/// <summary>
		/// Joins each element's ToString with newlines. Round-trip checks compare these strings, so
		/// they only cover what ToString prints.
		/// </summary>
		static string Dump<T>(T[] list) { return string.Join("\n", list.Select(o => o.ToString())); }

		/// <summary>
		/// Returns whatever the action writes to Console.Error.
		/// </summary>
		static string LogOf(Action action)
		{
			var old = Console.Error; var sw = new StringWriter();
			Console.SetError(sw);
			// The finally restores the old writer even when an Assert inside the action throws, so
			// later output is not swallowed.
			try { action(); } finally { Console.SetError(old); }
			return sw.ToString();
		}

		static DocBundleInfo Info()
		{
			// Built fresh on every call so a read-back copy can be compared against
			// Info().ToString(). It mixes enum, bool and int fields.
			return new DocBundleInfo { bundle_name = "s1", row_count = 2, bundle_group = E_GROUP.SCORE, tutorial = E_TUTORIAL.BOSS,
				bullet_begin_1 = E_CELL.RED_ANIMAL, item_2 = E_ITEM.BOMB, boss_enable = true, boss_hp = 9, boss_skill_type_1 = E_BOSS_SKILL.FOG, score_3 = 300 };
		}
		static List<DocBundleData> Cells()
		{
			// Two rows: row 0 sets two colors and row 1 sets one.
			return new List<DocBundleData> { new DocBundleData { row_number = 0, color00 = E_CELL.BLUE_BEE, color09 = E_CELL.STONE }, new DocBundleData { row_number = 1, color05 = E_CELL.INK_PINK } };
		}

		[Fact]
		public void MessageTables_SaveLoadUnloadPrint()
		{
			// Unloading first keeps entries left by any other test out of the reference dump.
			TableData.UnLoad_Message();
			using (var m = T_MESSAGE.LIST.Alloc(E_MESSAGE.ERR_CONNECTION)) m.Desc.ENG = "No connection";
			// Text with <, & and > must come back unchanged after the XML save and load, because
			// the dumps at 51 are compared exactly.
			using (var e = T_EVENT.LIST.Alloc(E_EVENT.LOGIN)) e.Desc.KOR = "출석 <&>";
			using (var i = T_ITEM.LIST.Alloc(E_ITEM.BOMB)) i.Desc.PT = "Bomba";
			// The three tables' dumps are concatenated in a fixed order; this string is the
			// reference the reload must reproduce.
			string before = Dump(T_MESSAGE.LIST.ToArray()) + Dump(T_EVENT.LIST.ToArray()) + Dump(T_ITEM.LIST.ToArray());
			string path = Temp();
			TableData.Save_Message_XML(path);
			TableData.UnLoad_Message();
			Assert.Equal(0, T_MESSAGE.LIST.Count + T_EVENT.LIST.Count + T_ITEM.LIST.Count);

			Assert.True(TableData.Load_Message_XML(path));
			Assert.Equal(before, Dump(T_MESSAGE.LIST.ToArray()) + Dump(T_EVENT.LIST.ToArray()) + Dump(T_ITEM.LIST.ToArray()));
			Assert.Equal("Bomba", T_ITEM.LIST.GetAt1(E_ITEM.BOMB).Desc.PT);
			// GetAt1 gives null for a key that was never allocated.
			Assert.Null(T_ITEM.LIST.GetAt1(E_ITEM.COIN));
			// Print_Message writes to Console.Error, which LogOf captures.
			string log = LogOf(TableData.Print_Message);
			Assert.Contains("No connection", log);
			Assert.Contains("Bomba", log);
			TableData.UnLoad_Message();
			Assert.Equal(0, T_MESSAGE.LIST.Count + T_EVENT.LIST.Count + T_ITEM.LIST.Count);
			// Loading a path that was never written returns false.
			Assert.False(TableData.Load_Message_XML(Temp()));
		}

		[Fact]
		public void ClientObjectTables_LoadSaveLoadUnload()
		{
			TableData.UnLoad_ClientObject();
			// This load takes no path; the test only requires all four tables to be non-empty
			// afterwards.
			TableData.Load_ClientObject();
			Assert.True(T_BOSS_SKILL.LIST.Count > 0 && T_CELL.LIST.Count > 0 && T_GROUP.LIST.Count > 0 && T_TUTORIAL.LIST.Count > 0);
			// Kept as a lambda so the same dump can be taken again after the reload.
			Func<string> dump = () => Dump(T_BOSS_SKILL.LIST.ToArray()) + Dump(T_CELL.LIST.ToArray()) + Dump(T_GROUP.LIST.ToArray()) + Dump(T_TUTORIAL.LIST.ToArray());
			string before = dump(), path = Temp();
			TableData.Save_ClientObject_XML(path);
			TableData.UnLoad_ClientObject();
			Assert.Equal(0, T_BOSS_SKILL.LIST.Count + T_CELL.LIST.Count + T_GROUP.LIST.Count + T_TUTORIAL.LIST.Count);
			Assert.True(TableData.Load_ClientObject_XML(path));
			Assert.Equal(before, dump());
			TableData.UnLoad_ClientObject();
		}

		static void RoundTrip<T>(T a) where T : IBaseObejct, new()
		{
			// Calls go through dynamic, so the Initialize overload is chosen at run time from the
			// argument. The first argument is a JSONNode parsed from a.ToString(), and the second
			// is whatever ToTable returns.
			dynamic j = new T();
			j.Initialize(JSONNode.Parse(a.ToString()));
			Assert.Equal(a.ToString(), j.ToString());
			dynamic t = new T();
			t.Initialize(((dynamic)a).ToTable());
			Assert.Equal(a.ToString(), t.ToString());
		}

		[Fact]
		public void Records_JsonAndPropTable()
		{
			RoundTrip(new DocAccountInfo { sns_type = E_SNS.GUEST, sns_id = "g1", uidx = 7, rndkey = -3, profile_image_url = "http://x/y.png" });
			RoundTrip(new DocUserData { sns_id = "k9", nickname = "Kim", current_episode = 2, current_stage = 5, message_blocked = true, installed = true, locale = "ko" });
			RoundTrip(new DocSaveStageData { score = 1200, stars = 3, rank_info = "r", rank_update_time = "2014" });
			// -1.5 and 2.25 are exact in binary floating point, so their text form compares equal
			// after the round trip.
			RoundTrip(new DocMapInfo { version = 4, max_episode = 3, edge_left = -1.5f, edge_top = 2.25f, maintain = true, server_msg = "hi" });
			RoundTrip(Info());
			RoundTrip(Cells()[0]);
		}

		[Fact]
		public void Marshaler_NetBufferRoundTrip()
		{
			var msg = new NetBuffer();
			var users = new List<DocUserData> { new DocUserData { sns_id = "a", current_stage = 4 }, new DocUserData { nickname = "b", blocked = true } };
			// All values go into one buffer in order. The reads below must take the same types in
			// the same order.
			Marshaler.Write(msg, Info());
			Marshaler.Write(msg, Cells().ToArray());
			Marshaler.Write(msg, users);
			Marshaler.Write(msg, new[] { 1, -2, 3 });
			Marshaler.Write(msg, new[] { "x", "", "한" });
			Marshaler.Write(msg, new[] { 1.5f });
			Marshaler.Write(msg, new[] { true, false });
			// HostID values include a negative one, cast from -1.
			Marshaler.Write(msg, new[] { (HostID)7, (HostID)(-1) });
			Marshaler.Write(msg, 123456789012L);

			var info = new DocBundleInfo();
			// Reading into an existing instance fills its fields and returns true.
			Assert.True(Marshaler.Read(msg, info));
			Assert.Equal(Info().ToString(), info.ToString());
			DocBundleData[] cells; DocUserData[] read_users; int[] ints; string[] strs; float[] flts; bool[] flags; HostID[] hosts; long l = 0;
			Assert.True(Marshaler.Read(msg, out cells));
			Assert.Equal(Dump(Cells().ToArray()), Dump(cells));
			Assert.True(Marshaler.Read(msg, out read_users));
			Assert.Equal(Dump(users.ToArray()), Dump(read_users));
			Assert.True(Marshaler.Read(msg, out ints));
			Assert.True(Marshaler.Read(msg, out strs));
			Assert.True(Marshaler.Read(msg, out flts));
			Assert.True(Marshaler.Read(msg, out flags));
			Assert.True(Marshaler.Read(msg, out hosts));
			Assert.True(Marshaler.Read(msg, ref l));
			Assert.Equal(new[] { 1, -2, 3 }, ints);
			Assert.Equal(new[] { "x", "", "한" }, strs);
			Assert.Equal(new[] { 1.5f }, flts);
			Assert.Equal(new[] { true, false }, flags);
			Assert.Equal(new[] { (HostID)7, (HostID)(-1) }, hosts);
			Assert.Equal(123456789012L, l);
			// Every value has been consumed, so a further read returns false.
			Assert.False(Marshaler.Read(msg, ref l)); // nothing left

			// Each record array's count is written in the width its reader takes.
			var more = new NetBuffer();
			Marshaler.Write(more, new[] { new MESSAGE { ID = E_MESSAGE.ERR_CONNECTION } });
			Marshaler.Write(more, new[] { Info() });
			Marshaler.Write(more, new[] { new DocMapInfo { version = 4, server_msg = "m" } });
			Marshaler.Write(more, new[] { new DocSaveStageData { score = 5 } });
			Marshaler.Write(more, new[] { new DocStoreData { product_id = "p", coin = 9 } });
			Marshaler.Write(more, users.ToArray());
			Marshaler.Write(more, new List<MESSAGE> { new MESSAGE { ID = E_MESSAGE.ERR_PROTOCOL } });
			MESSAGE[] m; DocBundleInfo[] bi; DocMapInfo[] mi; DocSaveStageData[] sd; DocStoreData[] st;
			// The single & makes every Read run in order even if an earlier one fails; all five
			// must return true.
			Assert.True(Marshaler.Read(more, out m) & Marshaler.Read(more, out bi) & Marshaler.Read(more, out mi) & Marshaler.Read(more, out sd) & Marshaler.Read(more, out st));
			Assert.True(Marshaler.Read(more, out read_users));
			Assert.Equal(Dump(users.ToArray()), Dump(read_users));
			Assert.Equal(new[] { "ERR_CONNECTION", Info().ToString(), "4 m", "5", "p 9" }, new[] { m[0].ID.ToString(), bi[0].ToString(), mi[0].version + " " + mi[0].server_msg, sd[0].score.ToString(), st[0].product_id + " " + st[0].coin });
			// A List<MESSAGE> written here reads back as a MESSAGE array of length 1.
			Assert.True(Marshaler.Read(more, out m) && m[0].ID == E_MESSAGE.ERR_PROTOCOL && m.Length == 1);
		}

		[Fact]
		public void BinaryTable_WriteThenRead()
		{
			var s = new TString { KOR = "가나", CHN = "c", ENG = "e", JPN = "j", SP = "s", PT = "p" };
			var back = new TString();
			string path = Temp();
			using (var w = new BinWriter())
			{
				// WriteFile calls this callback with a type and a table. TString writes its six
				// strings into the table and returns true.
				w.SetCallback((type, tb) => { s.WriteTo(tb); return true; });
				Assert.True(w.WriteFile(path));
			}
			using (var r = new BinReader())
			{
				r.SetCallback((type, tb) => { back.Initialize(tb); return true; });
				Assert.True(r.ReadFile(path));
				// A path that was never written makes ReadFile return false.
				Assert.False(r.ReadFile(Temp()));
			}
			Assert.Equal(s.ToString(), back.ToString());
		}

		[Fact]
		public void StageBundles_LoadAttachSave()
		{
			var des = new global::Raldevex.Encrypt.DES();
			var cells = Cells();
			// plain embeds each record's JSON text directly. In enc, each record is DES-encrypted
			// and stored as a quoted string. The loader takes enc with true and plain with false.
			string plain = "{\"bundle\":" + Info() + ",\"cell\":[" + string.Join(",", cells) + "]}";
			string enc = "{\"bundle\":\"" + des.Encrypt(Info().ToString()) + "\",\"cell\":[" + string.Join(",", cells.Select(c => "\"" + des.Encrypt(c.ToString()) + "\"")) + "]}";
			DocBundleInfo doc;
			Assert.True(InstGame.LoadStageInfo_json(enc, true, out doc));
			Assert.Equal(Info().ToString(), doc.ToString());
			string path = Temp();
			// The file is written with UnicodeEncoding, which is UTF-16 little-endian with a byte
			// order mark by default.
			File.WriteAllText(path, plain, new UnicodeEncoding());
			Assert.True(InstGame.LoadStageInfo_file(path, false, out doc));
			Assert.Equal(Info().ToString(), doc.ToString());
			Assert.False(InstGame.LoadStageInfo_file(Temp(), false, out doc));

			var game = new InstGame();
			var got = new List<string>();
			game.SetCallbackInfo(i => got.Add(i.ToString()));
			game.SetCallbackData(c => got.Add(c.ToString()));
			game.SetCallbackLoaded(() => got.Add("loaded"));
			// Expected callback order: the info callback once, then the data callback once per
			// cell in list order, then the loaded callback.
			var expect = new List<string> { Info().ToString() }.Concat(cells.Select(c => c.ToString())).Concat(new[] { "loaded" }).ToList();
			Assert.True(game.Load2(enc, true));
			Assert.Equal(expect, got);

			string saved = Temp();
			game.Save(saved, Info(), cells);
			got.Clear();
			// Save's output is read back with false, and it must raise the same callbacks as the
			// encrypted string did.
			Assert.True(game.Load(saved, false));
			Assert.Equal(expect, got);
			got.Clear();
			Assert.True(game.Attach(saved));
			// Attach raises only the data callback, once per cell.
			Assert.Equal(cells.Select(c => c.ToString()), got);
		}

		[Fact]
		public void Des_RoundTripAndRefusal()
		{
			var des = new global::Raldevex.Encrypt.DES();
			string text = "{\"cmd\":1,\"nickname\":\"김\"}";
			string enc = des.Encrypt(text);
			// The ciphertext must not contain the key name from the plain text.
			Assert.DoesNotContain("cmd", enc);
			Assert.Equal(text, des.Decrypt(enc));
			Assert.Equal("", des.Decrypt("not base64!"));
			// 5 bytes is not a whole 8-byte DES block. Like text that is not base64 and like null,
			// it makes Decrypt return "" instead of throwing.
			Assert.Equal("", des.Decrypt(Convert.ToBase64String(new byte[5])));
			Assert.Equal("", des.Decrypt(null));
		}

		[Fact]
		public void UnknownEnumName_GivesDefault()
		{
			var tb = new PropTable("ITEM");
			// Attach is given the enum type name and a value text that is not an E_ITEM name.
			// ToInt32 then logs that text and returns 0, which ITEM reads as E_ITEM.NONE.
			tb.Attach("ID", "E_ITEM", false, true, "NO_SUCH");
			Assert.Contains("NO_SUCH", LogOf(() => Assert.Equal(0, tb.ToInt32("ID"))));
			Assert.Equal(E_ITEM.NONE, new ITEM(tb).ID);
			// CELL.Parse falls back to DELETED for an unknown name, not to zero's name.
			Assert.Equal(E_CELL.DELETED, CELL.Parse("NO_SUCH"));
			tb = new PropTable("ITEM");
			tb.Attach("ID", "E_ITEM", false, true, "BOMB");
			Assert.Equal((int)E_ITEM.BOMB, tb.ToInt32("ID"));
		}

		[Fact]
		public void InitializeFromWrongType_KeepsFieldsAndLogs()
		{
			var user = new DocUserData { nickname = "Kim" };
			// Initializing from a different record type logs the target type's name and leaves the
			// existing fields unchanged.
			Assert.Contains("DocUserData", LogOf(() => user.Initialize(new DocSaveStageData())));
			Assert.Equal("Kim", user.nickname);
			var item = new ITEM { ID = E_ITEM.COIN };
			Assert.Contains("ITEM", LogOf(() => item.Initialize(new EVENT())));
			Assert.Equal(E_ITEM.COIN, item.ID);
		}
	}
}
