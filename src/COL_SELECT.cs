/// <summary>Whose collision a hit check uses: a character's.</summary>
public enum COL_SELECT
{
	CHARA = 0,
}
