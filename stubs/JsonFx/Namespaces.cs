// Stand-in for JsonFx (the library is not part of this project): JsonReader.Deserialize reads JSON
// text into an object of the type asked for, its public fields by name; the other namespaces of the
// usings are empty (nothing calls a member of them).
namespace JsonFx.Json
{
	public static class JsonReader
	{
		static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

		public static T Deserialize<T>(string value) { return System.Text.Json.JsonSerializer.Deserialize<T>(value, options); }
	}
}
namespace JsonFx.Json.Resolvers { internal static class Unused { } }
namespace JsonFx.Json.Serialization { internal static class Unused { } }
namespace JsonFx.Json.Serialization.Resolvers { internal static class Unused { } }
