// The namespace of the minigame managers, which ScriptExtFunctionCode.cs imports; no type of it is
// used by this code.
namespace MinigameManage
{
}
