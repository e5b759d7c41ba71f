/// <summary>
/// How carefully an actor checks an action before using it (CMonsterAI.SecondCheck); monsters take
/// theirs from BTL_MONSTER_PARAM.intelligence, the player AI checks as GOD.
/// </summary>
public enum INTELLIGENCE
{
	LOW		= 0,
	NORMAL	= 1,
	HIGH	= 2,
	GOD		= 3,
}
