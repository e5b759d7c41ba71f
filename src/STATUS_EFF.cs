/// <summary>The status effects drawn over a character (and the debug default of new monsters).</summary>
public enum STATUS_EFF
{
	NONE		= 0,
	SLEEP		= 1,
	POISON		= 2,
	PARALYZE	= 3,
	CONFUSE		= 4,
	UTTORI		= 5,
}
