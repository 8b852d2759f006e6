// Stands in for the game's Android activity, the phone's side: Kakao sign-in, friends and messages,
// in-app billing, web views and alarms. The engine stand-in calls its public methods by name with the
// game's one string; it answers as the native side does, by a callback method on the "MobileManager"
// GameObject with one string, in the next frame. Kakao's user and friends come from kakao.json next
// to this assembly ({server} in it is the game server setting, GAME_SERVER, as the game's Config reads
// it). Billing answers unpaid unless a test sets billing_pays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Android {
	public class UnityPlayerActivity {
		public static bool billing_pays = false;

		static readonly JsonSerializerOptions json_options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		bool kakao_session;
		readonly HashSet<string> owned = new HashSet<string>();	// bought, not yet consumed
		readonly RSA billing_key = RSA.Create();
		int orders;

		static void Send(string method, string arg) {
			Engine.Post(() => GameObject.Find("MobileManager").SendMessage(method, arg));
		}

		static JsonNode Kakao() {
			string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:11150/";
			return JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(UnityPlayerActivity).Assembly.Location), "kakao.json")).Replace("{server}", server));
		}

		static JsonNode Friend(string user_id) {
			JsonNode kakao = Kakao();
			foreach (string list in new[] { "app_friends", "friends_without_app" })
				foreach (JsonNode friend in kakao[list].AsArray())
					if ((string)friend["user_id"] == user_id)
						return friend;
			return null;
		}

		#region App
		public void app_quit(string message) {
			Console.WriteLine("[phone] quit: " + message);
			Application.Quit();
		}

		public bool app_is_online(string _) {
			return NetworkInterface.GetIsNetworkAvailable();
		}

		// The machine's language; one with none set (the invariant culture) is an English phone.
		public string get_locale(string _) {
			return CultureInfo.CurrentCulture.Name == "" ? "en_US" : CultureInfo.CurrentCulture.Name.Replace('-', '_');
		}

		public void app_alarm_enable(string _) {
			Console.WriteLine("[phone] alarms on");
		}

		// "message|seconds"
		public void app_alarm_update(string message_seconds) {
			int bar = message_seconds.LastIndexOf('|');
			Console.WriteLine("[phone] alarm in {0} s: {1}", message_seconds.Substring(bar + 1), message_seconds.Substring(0, bar));
		}

		public void app_alarm_disable(string _) {
			Console.WriteLine("[phone] alarms off");
		}

		public void webview_show(string url) {
			Console.WriteLine("[phone] web view: " + url);
		}

		public void webview_show_2(string url) {
			Console.WriteLine("[phone] web view 2: " + url);
		}
		#endregion

		#region Kakao
		public bool kakao_enable(string _) {
			return kakao_session;
		}

		public void kakao_login(string _) {
			kakao_session = true;
			Send("kakao_login_success", string.Empty);
		}

		public void kakao_logout(string _) {
			kakao_session = false;
			Send("kakao_logout_success", string.Empty);
		}

		public void kakao_unregister(string _) {
			kakao_session = false;
			Send("kakao_unregister_success", string.Empty);
		}

		public void kakao_user_info(string _) {
			if (!kakao_session) Send("kakao_user_info_fail", string.Empty);
			else Send("kakao_user_info_success", Kakao()["user"].ToJsonString(json_options));
		}

		// Friends who play come as data_in, the others as data_out, between begin and end.
		public void kakao_friend_info(string _) {
			if (!kakao_session) {
				Send("kakao_friend_info_fail", string.Empty);
				return;
			}
			JsonNode kakao = Kakao();
			Send("kakao_friend_info_begin", string.Empty);
			foreach (JsonNode friend in kakao["app_friends"].AsArray())
				Send("kakao_friend_info_data_in", friend.ToJsonString(json_options));
			foreach (JsonNode friend in kakao["friends_without_app"].AsArray())
				Send("kakao_friend_info_data_out", friend.ToJsonString(json_options));
			Send("kakao_friend_info_end", string.Empty);
		}

		// { "receiver_user_id":"...", "sender_name":"..." }
		public void kakao_send_banana(string json) {
			JsonNode message = JsonNode.Parse(json);
			string receiver = (string)message["receiver_user_id"];
			JsonNode friend = Friend(receiver);
			if (friend == null || (bool)friend["message_blocked"]) {
				Send("kakao_send_banana_fail", "{\"status\":-17}");
				return;
			}
			Console.WriteLine("[phone] kakao banana from {0} to {1}", (string)message["sender_name"], (string)friend["nickname"]);
			Send("kakao_send_banana_success", receiver);
		}

		public void kakao_send_invite(string user_id) {
			JsonNode friend = Friend(user_id);
			if (friend == null || (bool)friend["message_blocked"]) {
				Send("kakao_send_invite_fail", friend == null ? "{\"status\":-1}" : "{\"status\":-17}");
				return;
			}
			Console.WriteLine("[phone] kakao invite to " + (string)friend["nickname"]);
			Send("kakao_send_invite_success", user_id);
		}
		#endregion

		#region Billing
		public void purchase_init(string _) {
			Console.WriteLine("[phone] billing ready");
		}

		// Paid: "purchaseJson|signature" to purchase_notify_to_server_first; else purchase_cancel.
		public void purchase(string product_id) {
			if (!billing_pays || owned.Contains(product_id)) {
				Console.WriteLine("[phone] purchase of {0} not paid", product_id);
				Send("purchase_cancel", billing_pays ? "item already owned" : "user canceled");
				return;
			}
			owned.Add(product_id);
			string data = new JsonObject {
				["orderId"] = "TEST." + ++orders, ["productId"] = product_id, ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				["purchaseState"] = 0, ["purchaseToken"] = Guid.NewGuid().ToString("N")
			}.ToJsonString();
			string signature = Convert.ToBase64String(billing_key.SignData(Encoding.UTF8.GetBytes(data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
			Send("purchase_notify_to_server_first", data + "|" + signature);
		}

		public void purchase_consume(string purchase_data) {
			string product_id = (string)JsonNode.Parse(purchase_data)["productId"];
			owned.Remove(product_id);
			Console.WriteLine("[phone] consumed " + product_id);
		}
		#endregion
	}
}
