// Replacement for LitJson's JsonMapper: turns objects into JSON text and back, handing the work on to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
	public class JsonMapper
	{
		// LitJson maps public fields as well as properties.
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj)
		{
			return JsonSerializer.Serialize(obj, options);
		}

		public static JsonData ToObject (string json)
		{
			return new JsonData(JsonNode.Parse(json));
		}

		public static T ToObject<T> (string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
