/// <summary>
/// Kind of battle: a normal one, or a battle-load event fight (monster teams on both sides).
/// </summary>
public enum DQ_BATTLE_MODE
{
	NORMAL,
	BATTLEROAD,
}
