/// <summary>
/// The namespace ListAndCharaSelectWindow names in its usings; nothing of it is used in this game's
/// code, so it holds no type.
/// </summary>
namespace Jewel2d
{
}
