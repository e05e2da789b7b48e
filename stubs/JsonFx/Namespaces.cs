// Empty namespaces for the JsonFx usings (the library is not part of this project): nothing in
// the game calls a member of them.
namespace JsonFx.Json { internal static class Unused { } }
namespace JsonFx.Json.Resolvers { internal static class Unused { } }
namespace JsonFx.Json.Serialization { internal static class Unused { } }
namespace JsonFx.Json.Serialization.Resolvers { internal static class Unused { } }
