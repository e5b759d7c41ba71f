/// <summary>States of the field menu's battle record flow (FieldRecordOfBattle): it has none of its own; None (0) is "no status".</summary>
public enum FieldRecordOfBattleStatus
{
	None = 0,
}
