// The namespace Assets.Scripts.Common, imported by btl_playseqfunc.cs; it holds nothing it uses.
namespace Assets.Scripts.Common
{
}
