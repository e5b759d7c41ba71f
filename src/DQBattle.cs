// The namespace DQBattle, imported by btl_playseq.cs / btl_playseqfunc.cs; it holds nothing they use.
namespace DQBattle
{
}
