/// <summary>Where an action can be used, and where using it consumes its item (bit flags).</summary>
[System.Flags]
public enum ACTION_RADIUS
{
	BATTLE				= 1,
	FIELD				= 2,
	ALL					= BATTLE | FIELD,
	CONSUME_ON_BATTLE	= 4,
	CONSUME_ON_FIELD	= 8,
}
