/// <summary>What kind of help an action is (ACTION_DATA.magicType), as the spell lists sort them.</summary>
public enum MAGIC_TYPE
{
	NONE	= 0,
	ATTACK	= 1,
	HEAL	= 2,
	ASSIST	= 3,
}
