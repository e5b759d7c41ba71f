/// <summary>
/// List entry for one Rula destination, whose item_no holds the value that RulaDestinationListPage
/// writes. Create returns an initialized entry, and DebugDump logs its title, or Unknown, with its
/// fields.
/// </summary>
public class ListRulaDestinationOne : ListDataOne
{
	public ListRulaDestinationOne()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void DebugDump()
	{
		string text = MagicSpellUtility.GetRulaMapTitle(this.item_no);
		if (text == null)
		{
			text = "Unknown";
		}
		UIDebug.Log(string.Concat(new object[]
		{
			"ListRulaDestinationOne:",
			text,
			"(",
			this.item_no,
			"):",
			this.itemType,
			":",
			this.optValue,
			":",
			this.optIndex
		}));
	}

	public static ListRulaDestinationOne Create()
	{
		ListRulaDestinationOne listRulaDestinationOne = new ListRulaDestinationOne();
		listRulaDestinationOne.Init();
		return listRulaDestinationOne;
	}
}
