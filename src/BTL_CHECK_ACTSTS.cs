/// <summary>Whether the actor could carry out its action.</summary>
public enum BTL_CHECK_ACTSTS
{
	OK		= 0,
	NG		= 1,
}
