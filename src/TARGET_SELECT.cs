/// <summary>How the player picks the target of an action in the menus (ACTION_DATA.selectType).</summary>
public enum TARGET_SELECT
{
	NONE	= 0,
	ONE		= 1,
	GROUP	= 2,
	ALL		= 3,
}
