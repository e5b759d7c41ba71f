/// <summary>
/// States of the battle record's screen (RecordOfBattleUI). None (0) is the flow's "no status";
/// the monster list's controller returns None while it stays, or the state to go to.
/// </summary>
public enum eRecordOfBattleUIStatus
{
	None = 0,
	Init,
	Load,
	Create,
	Setup,
	InitTop,
	UpdateTop,
	InitItemList,
	UpdateItemList,
	InitMonsterList,
	UpdateMonsterList,
	InitRecipeNote,
	UpdateRecipeNote,
	Close,
	Term,
}
