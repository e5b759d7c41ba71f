/// <summary>
/// The states of the list-command menu (BattleCommandMenuSkill). None (0) is the flows' "no
/// status"; Idling is closed.
/// </summary>
public enum BattleCommandMenuSkillStatus
{
	None,
	Idling,
	ListSelect,
	PartySelect,
	TeamSelect,
	Closing,
}
