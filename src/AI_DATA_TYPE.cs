/// <summary>The kind of a token of a player-AI formula (VARIANT_DATA.TYPE has the same numbers).</summary>
public enum AI_DATA_TYPE
{
	INT			= 0,
	FLOAT		= 1,
	OPERATOR	= 2,
	FUNCTION	= 3,
	SENTENCE	= 4,
}
