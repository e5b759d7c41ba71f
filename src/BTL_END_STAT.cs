/// <summary>How the actor's action ended.</summary>
public enum BTL_END_STAT
{
	NONE	= 0,
	OK		= 1,
	NG		= 2,
}
