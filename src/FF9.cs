// The namespace FF9, imported by btl_playseq.cs / btl_playseqfunc.cs; it holds nothing they use.
namespace FF9
{
}
