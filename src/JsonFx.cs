// Replacement for the JsonFx library: TextReplacer.cs and TextUtility.cs import its namespaces
// JsonFx.Json and JsonFx.Serialization.Resolvers but call none of its members, so the two
// namespaces are all this replacement has.
namespace JsonFx.Json
{
}

namespace JsonFx.Serialization.Resolvers
{
}
