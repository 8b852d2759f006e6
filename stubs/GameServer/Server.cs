// A plain stand-in for the game's server, on 127.0.0.1: protocol.php answers the game's requests
// (Protocol.cs) and the other paths serve the files the game downloads, made at start from the game's
// own data files (Game/data): ping.txt, map_info.pak, Database/stage_EEE_SS.pak,
// weekly_update/event_N.pak, and a blank PNG for every image.
// Usage: GameServer [port (11150)] [data folder (Game/data of the repo)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer {
	public partial class Server {
		static readonly byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
		static readonly JsonSerializerOptions json_options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly JsonDocumentOptions read_options = new JsonDocumentOptions { AllowTrailingCommas = true };
		readonly Raldevex.Encrypt.DES des = new Raldevex.Encrypt.DES();
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();	// "map_info.pak", "Database/stage_001_01.pak", "weekly_update/event.pak"
		readonly HttpListener listener = new HttpListener();
		public string url;

		public static void Main(string[] args) {
			var server = new Server(args.Length > 1 ? args[1] : FindData());
			server.Start(args.Length > 0 ? int.Parse(args[0]) : 11150);
			Console.WriteLine("game server stand-in on " + server.url);
			Thread.Sleep(Timeout.Infinite);
		}

		static string FindData() {
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (string dir = start; dir != null; dir = Path.GetDirectoryName(dir))
					if (Directory.Exists(Path.Combine(dir, "Game/data"))) return Path.Combine(dir, "Game/data");
			throw new DirectoryNotFoundException("Game/data");
		}

		/// <summary>
		/// The .pak files are the plain ones with each record DES-encrypted into a string, in UTF-16
		/// as the game reads them: map_info.txt's map_info and islands, each stage's bundle and cells.
		/// </summary>
		public Server(string data) {
			JsonNode map = Read(Path.Combine(data, "map_info.txt"));
			files["map_info.pak"] = Pak(new JsonObject { ["map_info"] = Enc(map["map_info"]), ["island_info"] = EncAll(map["island_info"]) });
			foreach (string file in Directory.GetFiles(Path.Combine(data, "Database"), "stage_*.txt").Concat(Directory.GetFiles(Path.Combine(data, "weekly_update"), "event_*.txt"))) {
				JsonNode stage = Read(file);
				string name = Path.GetFileName(Path.GetDirectoryName(file)) + "/" + Path.GetFileNameWithoutExtension(file) + ".pak";
				files[name.StartsWith("weekly_update") ? "weekly_update/event.pak" : name] = Pak(new JsonObject { ["bundle"] = Enc(stage["bundle"]), ["cell"] = EncAll(stage["cell"]) });
			}
			Seed();
		}

		static JsonNode Read(string file) {
			return JsonNode.Parse(File.ReadAllText(file), null, read_options);
		}

		string Enc(JsonNode plain) {
			return des.Encrypt(plain.ToJsonString(json_options));
		}

		JsonArray EncAll(JsonNode plain) {
			return new JsonArray(plain.AsArray().Select(n => (JsonNode)Enc(n)).ToArray());
		}

		static byte[] Pak(JsonObject pak) {
			return Encoding.Unicode.GetBytes(pak.ToJsonString(json_options));
		}

		public void Start(int port) {
			url = string.Format("http://127.0.0.1:{0}/", port);
			listener.Prefixes.Clear();
			listener.Prefixes.Add(url);
			listener.Start();
			new Thread(() => {
				while (listener.IsListening) {
					try { Serve(listener.GetContext()); }
					catch (HttpListenerException) { }
					catch (ObjectDisposedException) { }
				}
			}) { IsBackground = true }.Start();
		}

		// Down until Start again, the accounts kept.
		public void Stop() {
			listener.Stop();
		}

		void Serve(HttpListenerContext context) {
			string path = context.Request.Url.AbsolutePath;
			string[] parts = path.Split('/');
			string last2 = parts.Length > 1 ? parts[parts.Length - 2] + "/" + parts[parts.Length - 1] : path;
			byte[] body;
			if (path.EndsWith("/protocol.php")) {
				string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				lock (this) body = Encoding.UTF8.GetBytes(Answer(Field(form, "enc")));
			}
			else if (path.EndsWith("/ping.txt")) body = Encoding.UTF8.GetBytes("ok");
			else if (path.EndsWith("/map_info.pak")) body = files["map_info.pak"];
			else if (last2.StartsWith("weekly_update/event_")) body = files.GetValueOrDefault("weekly_update/event.pak");
			else if (path.EndsWith(".png") || path.EndsWith(".jpg")) body = png;
			else body = files.GetValueOrDefault(last2);
			Console.WriteLine("{0} {1}{2}", context.Request.HttpMethod, path, body == null ? " -> 404" : "");
			context.Response.StatusCode = body == null ? 404 : 200;
			if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		// A field of the urlencoded WWWForm.
		static string Field(string form, string name) {
			foreach (string pair in form.Split('&'))
				if (pair.StartsWith(name + "=")) return WebUtility.UrlDecode(pair.Substring(name.Length + 1));
			return "";
		}
	}
}
