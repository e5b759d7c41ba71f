/// <summary>
/// The battle commands of a member that open a list (ListAndCharaSelectWindow): its items, its
/// spells, its skills and the tactics. None is no list command (the window then shows no list).
/// </summary>
public enum BattleCommand
{
	None,
	Tools,
	Spell,
	Ability,
	Strategy,
}
