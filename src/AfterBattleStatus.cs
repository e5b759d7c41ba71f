/// <summary>
/// The phases of the after-battle flow (AfterBattle): the result messages, the level-ups, the end.
/// </summary>
public enum AfterBattleStatus
{
	None,
	Message,
	LevelUp,
	End,
}
