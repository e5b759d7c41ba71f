/// <summary>A row of an item list: the item, and whether the member has it equipped.</summary>
public class ListItemOne : ListDataOne
{
	public bool equip;

	public override void Init()
	{
		base.Init();
		equip = false;
	}

	public override void DebugDump()
	{
		UIDebug.Log("ListItemOne:" + MsgUtility.GetNameStringForItem(item_no) + "(" + item_no + "):" + itemType + ":" + optValue + ":" + optIndex + ":" + equip);
	}

	public static new ListItemOne Create()
	{
		ListItemOne one = new ListItemOne();
		one.Init();
		return one;
	}
}
