// Stands in for the SimpleJSON library, parsing with System.Text.Json and answering as SimpleJSON
// does: text that is not a JSON object or array parses to null, every value reads as a string
// (numbers and true/false as written), and a missing key or index gives a node that equals null,
// converts to a null string and prints as "".
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	public class JSONNode
	{
		private readonly JsonElement _element;
		private readonly bool _missing;

		private JSONNode()
		{
			_missing = true;
		}

		private JSONNode(JsonElement element)
		{
			_element = element;
		}

		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON))
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(aJSON))
				{
					JsonValueKind kind = document.RootElement.ValueKind;
					if (kind != JsonValueKind.Object && kind != JsonValueKind.Array)
					{
						return null;
					}
					return new JSONNode(document.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// This indexer is read-only here, whereas SimpleJSON's string indexer also has a setter
		/// that adds or replaces a key.
		/// </summary>
		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement value;
				if (!_missing && _element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(aKey, out value))
				{
					return new JSONNode(value);
				}
				return new JSONNode();
			}
		}

		/// <summary>
		/// This indexer is read-only here too, unlike SimpleJSON, whose int indexer can also be
		/// assigned.
		/// </summary>
		public JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex >= 0 && aIndex < Count)
				{
					if (_element.ValueKind == JsonValueKind.Array)
					{
						return new JSONNode(_element[aIndex]);
					}
					int i = 0;
					foreach (JsonProperty property in _element.EnumerateObject())
					{
						if (i++ == aIndex)
						{
							return new JSONNode(property.Value);
						}
					}
				}
				return new JSONNode();
			}
		}

		public int Count
		{
			get
			{
				if (_missing)
				{
					return 0;
				}
				if (_element.ValueKind == JsonValueKind.Array)
				{
					return _element.GetArrayLength();
				}
				int count = 0;
				if (_element.ValueKind == JsonValueKind.Object)
				{
					foreach (JsonProperty property in _element.EnumerateObject())
					{
						count++;
					}
				}
				return count;
			}
		}

		public string Value
		{
			get
			{
				if (_missing)
				{
					return string.Empty;
				}
				switch (_element.ValueKind)
				{
					case JsonValueKind.String: return _element.GetString();
					case JsonValueKind.Object:
					case JsonValueKind.Array: return string.Empty;
					default: return _element.GetRawText();
				}
			}
		}

		/// <summary>
		/// A value prints quoted and escaped, an object as {"key":value, ...}, an array as [ a, b ].
		/// </summary>
		public override string ToString()
		{
			if (_missing)
			{
				return string.Empty;
			}
			StringBuilder text = new StringBuilder();
			if (_element.ValueKind == JsonValueKind.Object)
			{
				text.Append('{');
				foreach (JsonProperty property in _element.EnumerateObject())
				{
					if (text.Length > 1)
					{
						text.Append(", ");
					}
					text.Append('"').Append(Escape(property.Name)).Append("\":").Append(new JSONNode(property.Value).ToString());
				}
				return text.Append('}').ToString();
			}
			if (_element.ValueKind == JsonValueKind.Array)
			{
				text.Append("[ ");
				foreach (JsonElement item in _element.EnumerateArray())
				{
					if (text.Length > 2)
					{
						text.Append(", ");
					}
					text.Append(new JSONNode(item).ToString());
				}
				return text.Append(" ]").ToString();
			}
			return "\"" + Escape(Value) + "\"";
		}

		private static string Escape(string text)
		{
			StringBuilder escaped = new StringBuilder();
			foreach (char c in text)
			{
				switch (c)
				{
					case '\\': escaped.Append("\\\\"); break;
					case '"': escaped.Append("\\\""); break;
					case '\n': escaped.Append("\\n"); break;
					case '\r': escaped.Append("\\r"); break;
					case '\t': escaped.Append("\\t"); break;
					case '\b': escaped.Append("\\b"); break;
					case '\f': escaped.Append("\\f"); break;
					default: escaped.Append(c); break;
				}
			}
			return escaped.ToString();
		}

		public static implicit operator string(JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && !ReferenceEquals(a, null) && a._missing)
			{
				return true;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
