/// <summary>
/// A name a German inflection macro can refer to: its keyword in the macro (ACTOR, TAR, ITEM) and
/// the name's information. sub_str is a second keyword kept with it (the macro matches str).
/// </summary>
public class GERMAN_REFER_NAME
{
	public string	str;
	public string	sub_str;
	public CBtlMessage.CBTLMES_NAMEINFO	replaceInfo;

	public GERMAN_REFER_NAME(string str, string sub_str, ref CBtlMessage.CBTLMES_NAMEINFO replaceInfo)
	{
		this.str = str;
		this.sub_str = sub_str;
		this.replaceInfo = replaceInfo;
	}
}
