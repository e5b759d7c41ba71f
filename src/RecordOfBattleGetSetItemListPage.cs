/// <summary>
/// Fills the battle record's item list: a row per item obtained (its name and icon), twelve a
/// page. The source is the list of RecordOfBattleItemListData given by SetItemData.
/// </summary>
public class RecordOfBattleGetSetItemListPage : AbstractGetSetListPage
{
	/// <summary>Text and sprite slots of a row's tag are counted separately.</summary>
	protected enum ItemTagIndex
	{
		Text_Name = 0,
		Sprite_Icon = 0,
	}

	private RecordOfBattleItemListData[] itemData;

	public void SetItemData(RecordOfBattleItemListData[] data)
	{
		itemData = data;
	}

	public object GetBagItemData(int index)
	{
		return itemData[index];
	}

	public override bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		RecordOfBattleItemListData dat = orginalDat as RecordOfBattleItemListData;
		RecordOfBattleItemListData src = getDat(getDatIndex) as RecordOfBattleItemListData;
		if (dat == null || src == null) {
			return false;
		}
		dat.item_no = src.item_no;
		dat.itemType = itemdata.GetItemType(src.item_no);
		dat.optValue = src.item_no;
		dat.optIndex = currentIndex;
		return true;
	}

	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		orginalDat.Init();
		return true;
	}

	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		if (listItemTag == null) {
			return false;
		}
		UILabel txtName = listItemTag.textList[(int)ItemTagIndex.Text_Name];
		UISprite spIcon = listItemTag.spriteList[(int)ItemTagIndex.Sprite_Icon];
		ListDataOne one = (dat != null) ? dat.GetData(dataIndex) : null;
		if (one != null && one.item_no != 0) {
			setArea.listItemsOpt[dataIndex] = one.item_no;
			setArea.listItemsIndex[dataIndex] = one.optIndex;
			txtName.text = MsgUtility.GetNameStringForItem(one.item_no);
			spIcon.spriteName = ItemUtility.GetIconNameByItemType((ITEMTYPE)one.itemType);
			spIcon.enabled = true;
			setArea.ListItemEnable(dataIndex, true);
		}
		else {
			setArea.listItemsOpt[dataIndex] = 0;
			setArea.listItemsIndex[dataIndex] = -1;
			txtName.text = string.Empty;
			spIcon.enabled = false;
			setArea.ListItemEnable(dataIndex, false);
		}
		return true;
	}

	/// <summary>The page and row of item itemID in the list; false (both -1) when it is not there.</summary>
	public bool SearchItemInList(ref int existpage, ref int existindex, ListPageData dat, int itemID)
	{
		existpage = -1;
		existindex = -1;
		for (int iPage = 0; iPage < dat.totalPageNum; iPage++) {
			ListPageOne page = dat.GetPage(iPage);
			for (int i = 0; i < page.totalDataNum; i++) {
				ListDataOne one = page.GetData(i);
				if (one != null && one.item_no != 0 && one.item_no == itemID) {
					existpage = iPage;
					existindex = i;
					return true;
				}
			}
		}
		return false;
	}
}
