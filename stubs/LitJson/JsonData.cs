// Replacement for LitJson's JsonData: a parsed JSON value (array, object or plain value) over System.Text.Json nodes.
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
	public class JsonData
	{
		readonly JsonNode node;

		internal JsonData (JsonNode node)
		{
			this.node = node;
		}

		// Number of elements of an array or members of an object.
		public int Count
		{
			get
			{
				if (node is JsonObject) return ((JsonObject)node).Count;
				return node.AsArray().Count;
			}
		}

		// An array's element, or an object's member in order.
		public JsonData this[int index]
		{
			get
			{
				if (node is JsonObject) return new JsonData(((JsonObject)node).ElementAt(index).Value);
				return new JsonData(node.AsArray()[index]);
			}
		}

		public JsonData this[string prop_name]
		{
			get { return new JsonData(node.AsObject()[prop_name]); }
		}

		// A string gives its text, a number or boolean its literal.
		public override string ToString ()
		{
			if (node == null) return string.Empty;
			if (node.GetValueKind() == JsonValueKind.String) return node.GetValue<string>();
			if (node is JsonArray) return "JsonData array";
			if (node is JsonObject) return "JsonData object";
			return node.ToJsonString();
		}
	}
}
