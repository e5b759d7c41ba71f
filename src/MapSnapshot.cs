// The namespace of the map snapshot tools, which ScriptExtFunctionCode.cs imports; no type of it is
// used by this code.
namespace MapSnapshot
{
}
