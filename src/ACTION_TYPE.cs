/// <summary>
/// The kind of an action (ACTION_DATA.actionType): a plain command, a spell, a skill, an item, or a
/// monster team's joint action (TAME).
/// </summary>
public enum ACTION_TYPE
{
	NORMAL	= 0,
	MAGIC	= 1,
	SKILL	= 2,
	ITEM	= 3,
	TAME	= 4,
}
