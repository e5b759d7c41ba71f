/// <summary>Conversions between the battle's values and the menus'.</summary>
public static class BattleUtility
{
	/// <summary>The menus' tactic of an AI type: the same order, numbered from 1.</summary>
	public static BattleTactics ConvertTacticsType(PLAYER_AI_TYPE aiType)
	{
		return (BattleTactics)((int)aiType + 1);
	}
}
