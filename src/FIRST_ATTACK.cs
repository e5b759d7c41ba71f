/// <summary>
/// Who strikes first in a battle: not decided (NONE), nobody (NG), the party, or the monsters.
/// </summary>
public enum FIRST_ATTACK
{
	NONE = -1,
	NG = 0,
	PLAYER,
	MONSTER,
}
