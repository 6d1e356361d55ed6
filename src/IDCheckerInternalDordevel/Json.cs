/*
 * Turns JSON text into plain objects that TokenData casts field by field. Objects become
 * string-keyed dictionaries and arrays become lists, with ToObject recursing through every nested
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace IDCheckerInternalDordevel
{
	public static class Json
	{
		// Gives Dictionary<string, object>, List<object>, string, long or double, bool or null,
		// and null for text that is not JSON.
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse (json))
					return ToObject (document.RootElement);
			}
			catch (JsonException)
			{
				// Only malformed JSON is caught here; a null argument makes Parse throw
				// ArgumentNullException, which passes on to the caller.
				return null;
			}
		}

		static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				return element.EnumerateObject ().ToDictionary (property => property.Name, property => ToObject (property.Value));
			case JsonValueKind.Array:
				return element.EnumerateArray ().Select (ToObject).ToList ();
			case JsonValueKind.String:
				return element.GetString ();
			case JsonValueKind.Number:
				// A whole number that fits a long stays a long, so 5 gives 5L, while 5.5 or 1e30
				// fall through to double.
				return element.TryGetInt64 (out long number) ? number : element.GetDouble ();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return element.GetBoolean ();
			default:
				return null;
			}
		}
	}
}
