/// <summary>The list with the bag as the one place to hand an item to: one row, the bag (place 4).</summary>
public class ItemForPassToBagListPage : AbstractGetSetListPage
{
	public override bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		orginalDat.item_no = CPartyItemData.HUKURO_ID;
		orginalDat.optValue = CPartyItemData.HUKURO_ID;
		orginalDat.optIndex = currentIndex;
		return true;
	}

	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		orginalDat.Init();
		return true;
	}

	/// <summary>The bag's row keeps the view's caption; only a row with the bag takes a touch.</summary>
	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		ListDataOne one = (dat != null) ? dat.GetData(dataIndex) : null;
		bool isBag = one != null && one.item_no == CPartyItemData.HUKURO_ID;
		setArea.listItemsOpt[dataIndex] = isBag ? one.item_no : -1;
		setArea.listItemsIndex[dataIndex] = isBag ? one.optIndex : -1;
		setArea.ListItemEnable(dataIndex, isBag);
		return true;
	}
}
