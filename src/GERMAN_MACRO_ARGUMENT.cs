/// <summary>
/// A German inflection macro (&lt;#G#...&gt;) of a battle message being expanded: the text after
/// its opening, the inflected name made from it and the characters the macro takes after the
/// opening.
/// </summary>
public class GERMAN_MACRO_ARGUMENT
{
	public string	beginSrc;
	public string	dstName;
	public int		codeLength;
}
