// Replacement for SimpleJSON: a tree of JSON nodes, parsed from and written to text by System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } }

		public virtual JSONNode this[string aKey] { get { return null; } set { } }

		public virtual string Value { get { return ""; } }

		public virtual int Count { get { return 0; } }

		public virtual void Add (JSONNode aItem)
		{
		}

		public virtual JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		// The node as System.Text.Json's node, for writing.
		internal virtual System.Text.Json.Nodes.JsonNode ToJsonNode ()
		{
			return null;
		}

		public override string ToString ()
		{
			System.Text.Json.Nodes.JsonNode n = ToJsonNode();
			return (n == null) ? "null" : n.ToJsonString();
		}

		public static implicit operator JSONNode (string s)
		{
			return new JSONData(s);
		}

		public static implicit operator string (JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		public static JSONNode Parse (string aJSON)
		{
			return FromJsonNode(System.Text.Json.Nodes.JsonNode.Parse(aJSON));
		}

		static JSONNode FromJsonNode (System.Text.Json.Nodes.JsonNode n)
		{
			if (n == null) return null;

			if (n is JsonArray)
			{
				JSONArray array = new JSONArray();
				foreach (System.Text.Json.Nodes.JsonNode item in (JsonArray)n) array.Add(FromJsonNode(item));
				return array;
			}

			if (n is JsonObject)
			{
				JSONClass obj = new JSONClass();
				foreach (KeyValuePair<string, System.Text.Json.Nodes.JsonNode> item in (JsonObject)n) obj[item.Key] = FromJsonNode(item.Value);
				return obj;
			}

			// Plain values are kept as their text: a string's contents, a number's or boolean's literal.
			if (n.GetValueKind() == JsonValueKind.String) return new JSONData(n.GetValue<string>());
			return new JSONData(n.ToJsonString());
		}
	}

	public class JSONArray : JSONNode
	{
		List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			// An index out of range gives null here, where SimpleJSON gives a placeholder node
			// that compares equal to null, so reading Value from it throws here instead of giving
			// empty text.
			get { return (aIndex < 0 || aIndex >= m_List.Count) ? null : m_List[aIndex]; }
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		public override void Add (JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		internal override System.Text.Json.Nodes.JsonNode ToJsonNode ()
		{
			JsonArray array = new JsonArray();
			foreach (JSONNode item in m_List) array.Add(item == null ? null : item.ToJsonNode());
			return array;
		}
	}

	public class JSONClass : JSONNode
	{
		Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			// A missing key gives null here, where SimpleJSON gives a placeholder node whose Value
			// is empty text and which compares equal to null.
			get { JSONNode node; return m_Dict.TryGetValue(aKey, out node) ? node : null; }
			set { m_Dict[aKey] = value; }
		}

		public override int Count
		{
			get { return m_Dict.Count; }
		}

		internal override System.Text.Json.Nodes.JsonNode ToJsonNode ()
		{
			JsonObject obj = new JsonObject();
			foreach (KeyValuePair<string, JSONNode> item in m_Dict) obj[item.Key] = item.Value == null ? null : item.Value.ToJsonNode();
			return obj;
		}
	}

	public class JSONData : JSONNode
	{
		string m_Data;

		public JSONData (string aData)
		{
			m_Data = aData;
		}

		public override string Value
		{
			get { return m_Data; }
		}

		internal override System.Text.Json.Nodes.JsonNode ToJsonNode ()
		{
			return JsonValue.Create(m_Data);
		}
	}

	public static class JSON
	{
		public static JSONNode Parse (string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
