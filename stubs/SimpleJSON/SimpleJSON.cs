// Stands in for SimpleJSON, the small JSON node library the game and Raldevex were written
// against (JSONNode, JSONArray, JSON.Parse). Only the members they call; the parsing is
// System.Text.Json's, and for a text it refuses, SimpleJSON's own lenient reading (Lenient).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	/// <summary>
	/// A JSON value. A key or index that isn't there (or a JSON null) gives a node that equals null
	/// yet reads as "" / 0 / false / an empty array, as SimpleJSON's does.
	/// </summary>
	public class JSONNode : IEnumerable<JSONNode>
	{
		// Trailing commas: InstGame.Save writes them.
		static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		internal readonly JsonElement? element;

		internal JSONNode(JsonElement? element)
		{
			this.element = (element.HasValue && element.Value.ValueKind == JsonValueKind.Null) ? null : element;
		}

		static JSONNode Wrap(JsonElement? element)
		{
			return (element.HasValue && element.Value.ValueKind == JsonValueKind.Array) ? new JSONArray(element) : new JSONNode(element);
		}

		/// <summary>
		/// Null when the text is null, empty or holds no object or array.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(aJSON, options))
					return Wrap(doc.RootElement.Clone());
			}
			catch (JsonException)
			{
				JsonNode root = Lenient(aJSON);
				return root == null ? null : Parse(root.ToJsonString());
			}
		}

		/// <summary>
		/// SimpleJSON's reading: a quote only switches quoting on and off, so that the brackets, colons
		/// and commas between quotes are text; every value is a string. A JSON text saved unescaped
		/// inside another (DocSaveStageData's rank_info) so comes back whole, without its quotes.
		/// </summary>
		static JsonNode Lenient(string text)
		{
			var stack = new Stack<JsonNode>();
			JsonNode ctx = null;
			var token = new StringBuilder();
			string name = "";
			bool quoted = false;
			for (int i = 0; i < text.Length; ++i)
			{
				char c = text[i];
				if (quoted && c != '"' && c != '\\') { token.Append(c); continue; }
				switch (c)
				{
					case '{': case '[':
						JsonNode node = c == '{' ? new JsonObject() : (JsonNode)new JsonArray();
						Add(ctx, name, node);
						stack.Push(ctx = node);
						name = ""; token.Clear();
						break;
					case '}': case ']':
						if (stack.Count == 0) return null;
						stack.Pop();
						if (token.Length > 0) Add(ctx, name, token.ToString());
						name = ""; token.Clear();
						if (stack.Count > 0) ctx = stack.Peek();
						break;
					case ':': name = token.ToString(); token.Clear(); break;
					case ',':
						if (token.Length > 0) Add(ctx, name, token.ToString());
						name = ""; token.Clear();
						break;
					case '"': quoted = !quoted; break;
					case '\\':
						c = ++i < text.Length ? text[i] : ' ';
						if (!quoted) break;
						if (c == 'u' && i + 4 < text.Length) { token.Append((char)int.Parse(text.Substring(i + 1, 4), NumberStyles.HexNumber)); i += 4; }
						else token.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'b' ? '\b' : c == 'f' ? '\f' : c);
						break;
					case ' ': case '\t': case '\r': case '\n': break;
					default: token.Append(c); break;
				}
			}
			return ctx;
		}

		static void Add(JsonNode ctx, string name, JsonNode value)
		{
			if (ctx is JsonArray) ((JsonArray)ctx).Add(value);
			else if (ctx != null && name.Trim() != "") ctx[name.Trim()] = value;
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement value;
				if (element.HasValue && element.Value.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(aKey, out value))
					return Wrap(value);
				return new JSONNode(null);
			}
		}

		public JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex >= 0 && aIndex < Count && element.Value.ValueKind == JsonValueKind.Array)
					return Wrap(element.Value[aIndex]);
				return new JSONNode(null);
			}
		}

		public int Count
		{
			get
			{
				if (!element.HasValue) return 0;
				if (element.Value.ValueKind == JsonValueKind.Array) return element.Value.GetArrayLength();
				if (element.Value.ValueKind == JsonValueKind.Object) { int n = 0; foreach (var p in element.Value.EnumerateObject()) ++n; return n; }
				return 0;
			}
		}

		/// <summary>
		/// The text of a string, number or true/false; "" for anything else.
		/// </summary>
		public string Value
		{
			get
			{
				if (!element.HasValue) return "";
				switch (element.Value.ValueKind)
				{
					case JsonValueKind.String: return element.Value.GetString();
					case JsonValueKind.Number: return element.Value.GetRawText();
					case JsonValueKind.True: return "true";
					case JsonValueKind.False: return "false";
					default: return "";
				}
			}
		}

		public int AsInt
		{
			get
			{
				double num;
				double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out num);
				return (int)num;
			}
		}

		public bool AsBool
		{
			get
			{
				bool flag;
				return bool.TryParse(Value, out flag) ? flag : AsInt != 0;
			}
		}

		/// <summary>
		/// The array, or an empty one when this is no array.
		/// </summary>
		public JSONArray AsArray
		{
			get { return (this as JSONArray) ?? new JSONArray(null); }
		}

		/// <summary>
		/// The elements of an array, or the values of an object.
		/// </summary>
		public IEnumerator<JSONNode> GetEnumerator()
		{
			if (!element.HasValue) yield break;
			if (element.Value.ValueKind == JsonValueKind.Array)
				foreach (JsonElement e in element.Value.EnumerateArray()) yield return Wrap(e);
			else if (element.Value.ValueKind == JsonValueKind.Object)
				foreach (JsonProperty p in element.Value.EnumerateObject()) yield return Wrap(p.Value);
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		/// <summary>
		/// Its JSON text: a string quoted, as SimpleJSON's; Value gives a string's text.
		/// </summary>
		public override string ToString()
		{
			if (!element.HasValue) return "";
			return element.Value.GetRawText();
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null) return ReferenceEquals(a, null) || !a.element.HasValue;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JsonElement? element) : base(element) { }
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
