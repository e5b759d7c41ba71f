/// <summary>Sub-states shown with a status effect (a charmed character's kind of charm).</summary>
public enum ACTION_SUBSTATUS_E
{
	NULL		= 0,
	UTTORI		= 1,
	UTTORI2		= 2,
	MITORERU	= 3,
}
