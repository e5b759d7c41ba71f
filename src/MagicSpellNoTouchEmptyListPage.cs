/// <summary>
/// Spell list page that makes NONE rows untouchable by clearing canTouchEmptyToolItem before the
/// base page draws each row.
/// </summary>
public class MagicSpellNoTouchEmptyListPage : MagicSpellListPage
{
	public MagicSpellNoTouchEmptyListPage()
	{
	}

	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		this.canTouchEmptyToolItem = false;
		return base.SetUIRadioButtonFromListDataOne(setArea, listItemTag, dat, dataIndex);
	}
}
