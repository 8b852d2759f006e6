// The stand-in's protocol.php: each request is DES-encrypted JSON {cmd, uidx, rndkey, info[...]}, cmd an
// E_REQUEST number; the answer is DES-encrypted JSON with errno and the fields the game's WebManager
// reads for that cmd, computed from a plain in-memory state of accounts.
// errno: 0 done, 1 unreadable request, 6 unknown or deleted account, 115 already done (review,
// attendance today, episode reward), 201 invited in the last 31 days, 206 banana sent but the friend
// blocks messages, 207 banana already sent to that friend today, 300 too few coins, 301 no banana,
// 302 no such mail, item, friend, coupon or product, 303 bananas are full.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer {
	public partial class Server {
		class Account {
			public int uidx, rndkey, cash = 1000, banana = 7, block_msg, review, pay_cnt, invite_cnt, agree = 1, attend_days;
			public string sns, nick, photo = "";
			public bool deleted;
			public DateTime banana_time = DateTime.Now, attended;
			public Dictionary<int, int> items = new Dictionary<int, int>();			// ci_no -> count
			public SortedDictionary<int, int[]> records = new SortedDictionary<int, int[]>();	// ep*10+st -> score, stars
			public List<JsonObject> mail = new List<JsonObject>();
			public HashSet<string> friends = new HashSet<string>(), coupons = new HashSet<string>();
			public HashSet<int> episodes = new HashSet<int>();
			public Dictionary<string, DateTime> sent = new Dictionary<string, DateTime>(), invited = new Dictionary<string, DateTime>();
		}

		// ci_no, ci_id, price, count, bonus count; the game tells the item by its ci_id.
		static readonly object[][] prices = {
			new object[] { 1, "item_banana", 900, 7, 0 }, new object[] { 2, "item_bomb", 300, 3, 1 },
			new object[] { 3, "item_shield", 300, 3, 1 }, new object[] { 4, "item_guide_line", 200, 3, 1 },
			new object[] { 5, "item_rainbow", 300, 3, 1 }, new object[] { 6, "item_telescope", 200, 3, 1 },
		};
		const int banana_no = 1, turn_price = 500;
		static readonly Dictionary<string, int> store = new Dictionary<string, int> { { "cash_1000", 1000 }, { "cash_5000", 5500 }, { "cash_10000", 12000 }, { "cash_20000", 26000 }, { "cash_50000", 75000 } };
		static readonly Dictionary<string, string> coupon_events = new Dictionary<string, string> { { "FREECOIN", "coupon_hungry" } };	// code -> event
		static readonly string[] events = { "coupon_hungry", "episode", "invite", "one_plus_one", "first_purchase", "review" };
		static readonly int[][] attendance = { new[] { 0, 0, 300 }, new[] { 2, 1, 0 }, new[] { banana_no, 1, 0 }, new[] { 5, 1, 0 }, new[] { 0, 0, 1000 } };	// day's ci_no, count, coins

		readonly List<Account> accounts = new List<Account>();
		readonly HashSet<string> tokens = new HashSet<string>();
		readonly Random random = new Random();
		int mail_no;

		/// <summary>
		/// Other players: the phone stand-in's two Kakao friends who play (1003 blocks messages) and
		/// two more in the weekly rankings of this week and the last.
		/// </summary>
		void Seed() {
			int week = Week(DateTime.Today) * 10, last = Week(DateTime.Today.AddDays(-7)) * 10;
			Account mina = Join("1002", "Mina", null), joon = Join("1003", "Joon", null), ari = Join("2101", "Ari", null), bo = Join("2102", "Bo", null);
			mina.records[11] = new[] { 520, 3 }; mina.records[12] = new[] { 300, 2 }; mina.records[13] = new[] { 150, 1 }; mina.records[week] = new[] { 800, 2 };
			joon.records[11] = new[] { 200, 1 }; joon.records[week] = new[] { 300, 1 }; joon.block_msg = 1;
			ari.records[week] = new[] { 1200, 3 }; ari.records[last] = new[] { 900, 3 }; bo.records[week] = new[] { 500, 1 }; bo.records[last] = new[] { 700, 2 };
		}

		JsonObject Mail(int type, string from, string ele, int cash, int ci_no, int cnt) {
			return new JsonObject { ["fr_no"] = ++mail_no, ["fr_type_msg_type"] = type, ["fr_u_code"] = from, ["fr_ele_name"] = ele, ["fr_cash"] = cash,
				["fr_ci_no"] = ci_no, ["fr_cnt"] = cnt, ["fr_rdate"] = Date(DateTime.Now) };
		}

		/// <summary>
		/// A new account (or a deleted one joining again, in its place) starts with 1000 coins, 7
		/// bananas and welcome mail: coins, a banana, bombs.
		/// </summary>
		Account Join(string sns, string nick, Account old) {
			var a = new Account { uidx = old != null ? old.uidx : accounts.Count + 1, sns = sns, nick = nick };
			if (old != null) accounts[accounts.IndexOf(old)] = a;
			else accounts.Add(a);
			a.mail.Add(Mail(2, "", "welcome", 500, 0, 0));
			a.mail.Add(Mail(0, "", "", 0, 0, 1));
			a.mail.Add(Mail(2, "", "welcome", 0, 2, 2));
			return a;
		}

		static string Date(DateTime t) {
			return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		// The week number the game makes of a rank_date (Util.GetWeekNumber of the day after).
		static int Week(DateTime _day) {
			DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
			return info.Calendar.GetYear(_day) * 100 + info.Calendar.GetWeekOfYear(_day, info.CalendarWeekRule, info.FirstDayOfWeek);
		}

		// One banana back every 15 minutes up to 7; at 7 the clock waits.
		static void Regen(Account a) {
			int back = (int)((DateTime.Now - a.banana_time).TotalSeconds / 900);
			if (a.banana + back >= 7) { a.banana = Math.Max(a.banana, 7); a.banana_time = DateTime.Now; }
			else { a.banana += back; a.banana_time = a.banana_time.AddSeconds(900 * back); }
		}

		static int SecTime(Account a) {
			return a.banana >= 7 ? 0 : 900 - (int)(DateTime.Now - a.banana_time).TotalSeconds;
		}

		Account Live(string sns) {
			return accounts.FirstOrDefault(x => x.sns == sns && !x.deleted);
		}

		/// <summary>
		/// An account's coins and its count of one item (ci_no), as the tests check them.
		/// </summary>
		public int[] Holding(string sns, int ci_no) {
			Account a = Live(sns);
			return new[] { a.cash, a.items.GetValueOrDefault(ci_no) };
		}

		static int Int(JsonNode n) {
			int v;
			int.TryParse(n == null ? "" : n.ToString(), out v);
			return v;
		}

		// My record of a stage and my friends', best score first, as RECORDS_STAGE and GAMERESULT give it.
		JsonArray Ranks(Account a, int cs) {
			return new JsonArray(accounts.Where(x => !x.deleted && (x == a || a.friends.Contains(x.sns)) && x.records.ContainsKey(cs))
				.OrderByDescending(x => x.records[cs][0])
				.Select(x => (JsonNode)new JsonObject { ["us_u_code"] = x.sns, ["us_cs_no"] = cs, ["us_point"] = x.records[cs][0], ["us_take_star"] = x.records[cs][1] }).ToArray());
		}

		string Answer(string enc) {
			var R = new JsonObject { ["errno"] = 0 };
			JsonNode q = null;
			try { q = JsonNode.Parse(des.Decrypt(enc)); } catch (System.Text.Json.JsonException) { }
			R["errno"] = q == null ? 1 : Handle((E_REQUEST)Int(q["cmd"]), q["info"] as JsonArray ?? new JsonArray(), q, R);
			Console.WriteLine("  {0} -> {1}", q == null ? "?" : ((E_REQUEST)Int(q["cmd"])).ToString(), (int)R["errno"]);
			return des.Encrypt(R.ToJsonString(json_options));
		}

		int Handle(E_REQUEST cmd, JsonArray info, JsonNode q, JsonObject R) {
			Func<int, string> S = i => i < info.Count && info[i] != null ? info[i].ToString() : "";
			Func<int, int> I = i => i < info.Count ? Int(info[i]) : 0;
			Account a = accounts.FirstOrDefault(x => x.sns == S(0));
			switch (cmd) {
			case E_REQUEST.REGISTER:
				if (a == null) Join(S(0), S(2), null);
				return a != null && a.deleted ? 6 : 0;
			case E_REQUEST.REJOIN:
				if (a == null) return 6;
				Join(a.sns, a.nick, a);
				return 0;
			case E_REQUEST.LOGIN:
				if (a == null || a.deleted) return 6;
				a.rndkey = random.Next(1, int.MaxValue);
				Regen(a);
				R["uidx"] = a.uidx;
				R["rndkey"] = a.rndkey;
				R["info"] = new JsonArray(new JsonObject { ["ud_cash"] = a.cash, ["ud_block_msg"] = a.block_msg, ["ud_review"] = a.review, ["ud_pay_cnt"] = a.pay_cnt, ["ud_invite_cnt"] = a.invite_cnt });
				R["bananaInfo"] = new JsonObject { ["ud_banana"] = a.banana, ["secTime"] = SecTime(a) };
				return 0;
			}

			a = accounts.FirstOrDefault(x => x.uidx == Int(q["uidx"]));
			if (a == null || a.deleted || a.rndkey != Int(q["rndkey"])) return 6;
			Account f = Live(S(0));
			object[] item = prices.FirstOrDefault(p => (int)p[0] == I(0));
			JsonObject m;
			switch (cmd) {
			case E_REQUEST.UNREGISTER:
				a.deleted = true;
				return 0;
			case E_REQUEST.ITEM_PRICE:
				R["info"] = new JsonArray(prices.Select(p => (JsonNode)new JsonObject { ["ci_no"] = (int)p[0], ["ci_id"] = (string)p[1], ["ci_price"] = (int)p[2], ["ci_cnt"] = (int)p[3], ["ci_bonus"] = (int)p[4] }).ToArray());
				return 0;
			case E_REQUEST.RECORDS_ITEM:
				R["info"] = new JsonArray(a.items.Select(p => (JsonNode)new JsonObject { ["ri_ci_no"] = p.Key, ["ri_cnt"] = p.Value }).ToArray());
				return 0;
			case E_REQUEST.RECORDS_ITEM_USE:
				if (a.items.GetValueOrDefault(I(0)) <= 0) return 302;
				a.items[I(0)]--;
				return 0;
			case E_REQUEST.RECORDS_MINE:
				R["info"] = new JsonArray(a.records.Select(p => (JsonNode)new JsonObject { ["us_cs_no"] = p.Key, ["us_point"] = p.Value[0], ["us_take_star"] = p.Value[1] }).ToArray());
				return 0;
			case E_REQUEST.RECORDS_STAGE:
				R["info"] = Ranks(a, I(0));
				return 0;
			case E_REQUEST.REGISTER_FRIEND:
				a.friends.UnionWith(info.Select(n => n.ToString()));
				return 0;
			case E_REQUEST.RECORDS_FRIENDS:	// each friend's furthest stage (weekly records are episode > 1000)
				R["info"] = new JsonArray(accounts.Where(x => !x.deleted && a.friends.Contains(x.sns))
					.Select(x => (JsonNode)new JsonObject { ["u_code"] = x.sns, ["ud_cs_no"] = x.records.Keys.Where(k => k / 10 <= 1000).DefaultIfEmpty(0).Max() }).ToArray());
				return 0;
			case E_REQUEST.REGISTER_PROFILEIMAGEPATH:
				a.photo = S(0);
				a.agree = I(1);
				return 0;
			case E_REQUEST.MSGBLOCK:
				a.block_msg = I(0);
				return 0;
			case E_REQUEST.MAIL_LIST_RECEIVE:
				R["info"] = new JsonArray(a.mail.Select(x => x.DeepClone()).ToArray());
				return 0;
			case E_REQUEST.MAIL_LIST_SEND:
				R["info"] = new JsonArray(a.sent.Where(p => p.Value > DateTime.Now.AddDays(-1)).Select(p => (JsonNode)new JsonObject { ["fr_target_u_code"] = p.Key, ["fr_rdate"] = Date(p.Value) }).ToArray());
				return 0;
			case E_REQUEST.PRIZE_RECEIVE:	// one mail by its number, or all of it
				Regen(a);
				m = a.mail.FirstOrDefault(x => Int(x["fr_no"]) == I(0));
				if (info.Count > 0 && m == null) return 302;
				if (info.Count > 0 && a.banana >= 7 && (Int(m["fr_ci_no"]) == banana_no || Int(m["fr_ci_no"]) == 0 && Int(m["fr_cash"]) == 0 && Int(m["fr_cnt"]) > 0)) return 303;
				foreach (JsonObject x in info.Count > 0 ? new List<JsonObject> { m } : a.mail) {
					if (Int(x["fr_type_msg_type"]) == 7) continue;
					if (Int(x["fr_ci_no"]) == banana_no || Int(x["fr_ci_no"]) == 0 && Int(x["fr_cash"]) == 0 && Int(x["fr_cnt"]) > 0) a.banana = Math.Min(7, a.banana + 1);
					else if (Int(x["fr_ci_no"]) == 0) a.cash += Int(x["fr_cash"]);
					else a.items[Int(x["fr_ci_no"])] = a.items.GetValueOrDefault(Int(x["fr_ci_no"])) + Int(x["fr_cnt"]);
				}
				if (info.Count > 0) a.mail.Remove(m);
				else a.mail.Clear();
				return 0;
			case E_REQUEST.PRIZE_SEND_1:	// whether the friend blocks messages; 207 (and no Kakao message) if a banana went today
				if (f == null) return 302;
				if (a.sent.ContainsKey(f.sns) && a.sent[f.sns] > DateTime.Now.AddDays(-1)) return 207;
				R["info"] = new JsonArray(new JsonObject { ["ud_block_msg"] = f.block_msg });
				return 0;
			case E_REQUEST.PRIZE_SEND_2:	// a banana into the friend's mail, one a day
				if (f == null) return 302;
				if (a.sent.ContainsKey(f.sns) && a.sent[f.sns] > DateTime.Now.AddDays(-1)) return 207;
				a.sent[f.sns] = DateTime.Now;
				f.mail.Add(Mail(0, a.sns, "", 0, 0, 1));
				return f.block_msg != 0 ? 206 : 0;
			case E_REQUEST.INVITE_LIST:
				R["info"] = new JsonArray(a.invited.Select(p => (JsonNode)new JsonObject { ["code"] = p.Key, ["rdt"] = Date(p.Value) }).ToArray());
				return 0;
			case E_REQUEST.INVITE_SEND:	// a banana for each invite, once in 31 days a friend
				if (a.invited.ContainsKey(S(0)) && a.invited[S(0)] > DateTime.Now.AddDays(-31)) return 201;
				a.invited[S(0)] = DateTime.Now;
				a.invite_cnt++;
				a.mail.Add(m = Mail(1, "", "invite", 0, 0, 1));
				R["info"] = new JsonArray(m.DeepClone());
				return 0;
			case E_REQUEST.EVENT_LIST:
				R["info"] = new JsonArray(events.Select(e => (JsonNode)new JsonObject { ["ele_name"] = e }).ToArray());
				return 0;
			case E_REQUEST.EVENT_COUPON:	// a known code, once an account: 1000 coins by mail
				if (!coupon_events.ContainsKey(S(0)) || !a.coupons.Add(S(0))) return 302;
				a.mail.Add(Mail(2, "", coupon_events[S(0)], 1000, 0, 0));
				return 0;
			case E_REQUEST.EVENT_REVIEW:
				if (a.review != 0) return 115;
				a.review = 1;
				a.mail.Add(Mail(4, "", "review", 500, 0, 0));
				return 0;
			case E_REQUEST.EVENT_EPISODE:
				if (!a.episodes.Add(I(0))) return 115;
				a.mail.Add(Mail(5, "", "episode", 1000, 0, 0));
				return 0;
			case E_REQUEST.EVENT_LOGIN:	// attendance: the day's reward by mail, once a day
				if (a.attended == DateTime.Today) return 115;
				a.attended = DateTime.Today;
				int[] day = attendance[a.attend_days++ % attendance.Length];
				a.mail.Add(Mail(3, "", "login", day[2], day[0], day[1]));
				R["info"] = new JsonArray(day[0], day[1], day[2]);
				return 0;
			case E_REQUEST.PLAY:
				Regen(a);
				if (a.banana <= 0) return 301;
				a.banana--;
				R["info"] = new JsonArray(a.banana, SecTime(a), random.Next(1, int.MaxValue));
				return 0;
			case E_REQUEST.GAMERESULT:	// info: game key, ep*10+st, score, stars, {ci_no: items used offline}, coins, 3 stars on a new best
				int cs = I(1);
				int[] best = a.records.GetValueOrDefault(cs, new[] { 0, 0 });
				a.records[cs] = new[] { Math.Max(best[0], I(2)), Math.Max(best[1], I(3)) };
				foreach (var used in (info.Count > 4 ? info[4] as JsonObject : null) ?? new JsonObject())
					a.items[int.Parse(used.Key)] = Math.Max(0, a.items.GetValueOrDefault(int.Parse(used.Key)) - Int(used.Value));
				a.cash += I(5);
				Regen(a);
				if (I(6) == 1) a.banana = Math.Min(7, a.banana + 1);
				R["info"] = new JsonArray(a.cash, a.banana, SecTime(a), Ranks(a, cs));
				return 0;
			case E_REQUEST.PURCHASE_ITEM:	// info: ci_no, 0 with the bonus count; bananas fill up to 7
				if (item == null) return 302;
				if (a.cash < (int)item[2]) return 300;
				a.cash -= (int)item[2];
				if ((int)item[0] == banana_no) { Regen(a); a.banana = 7; }
				else a.items[(int)item[0]] = a.items.GetValueOrDefault((int)item[0]) + (int)item[3] + (I(1) == 0 ? (int)item[4] : 0);
				return 0;
			case E_REQUEST.PURCHASE_TURN:
				if (a.cash < turn_price) return 300;
				a.cash -= turn_price;
				return 0;
			case E_REQUEST.PURCHASE_STORE:	// info: the store's purchase JSON, its signature; each purchase token counts once
				JsonObject receipt = info.Count > 0 ? info[0] as JsonObject : null;
				string product = receipt == null ? "" : receipt["productId"]?.ToString() ?? "";
				if (!store.ContainsKey(product) || !tokens.Add(receipt["purchaseToken"]?.ToString() ?? "")) return 302;
				a.cash += store[product];
				if (a.pay_cnt++ == 0) a.mail.Add(Mail(6, "", "first_purchase", 1000, 0, 0));
				return 0;
			case E_REQUEST.BANANA_INFO:
				Regen(a);
				R["info"] = new JsonArray(a.banana, SecTime(a));
				return 0;
			case E_REQUEST.RANK_WEEKLY:	// info: first rank, count, 1 for last week; scores of the weekly stage (episode = week)
				DateTime date = DateTime.Today.AddDays(I(2) == 1 ? -7 : 0);
				int key = Week(date) * 10;
				List<Account> ranked = accounts.Where(x => !x.deleted && x.records.ContainsKey(key)).OrderByDescending(x => x.records[key][0]).ToList();
				List<Account> page = ranked.Skip(Math.Max(0, I(0) - 1)).Take(I(1)).ToList();
				R["rank_date"] = date.ToString("yyyyMMdd");
				R["cnt"] = ranked.Count;
				R["info"] = new JsonArray(page.Select(x => (JsonNode)new JsonObject { ["code"] = x.sns, ["nick"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(x.nick)), ["photo"] = x.photo, ["agree"] = x.agree }).ToArray());
				R["score"] = new JsonArray(page.SelectMany(x => new JsonNode[] { x.sns, x.records[key][0] }).ToArray());
				if (ranked.Contains(a)) R["myinfo"] = new JsonArray(ranked.IndexOf(a) + 1, a.records[key][0]);
				return 0;
			case E_REQUEST.WEEKLY_PRIZE_LIST:
				return 0;
			}
			return 1;
		}
	}
}
