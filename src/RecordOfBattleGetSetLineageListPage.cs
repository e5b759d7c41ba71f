/// <summary>
/// Fills the battle record's lineage list: a row per lineage (item_no 0 is lineage 1), with its
/// name (common message 61820 + lineage) and how many kinds of it were defeated; a lineage with
/// none can not be chosen. The source is the list given by SetItemData.
/// </summary>
public class RecordOfBattleGetSetLineageListPage : AbstractGetSetListPage
{
	public const int MSG_ID_LINEAGE_HEAD = 61820;

	protected enum LineageTagIndex
	{
		Text_Name = 0,
		Text_Num = 1,
	}

	private RecordOfBattleLineageListData[] lineageData;

	public void SetItemData(RecordOfBattleLineageListData[] data)
	{
		lineageData = data;
	}

	public object GetBagItemData(int index)
	{
		return lineageData[index];
	}

	/// <summary>The lineage of a row of the list.</summary>
	public static int GetLineage(int item_no)
	{
		return item_no + 1;
	}

	public override bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		RecordOfBattleLineageListData src = getDat(getDatIndex) as RecordOfBattleLineageListData;
		if (orginalDat == null || src == null) {
			return false;
		}
		orginalDat.item_no = src.item_no;
		orginalDat.optValue = mons_dic.SudueMonsterList.GetLineageList(GetLineage(src.item_no)).Count;
		orginalDat.optIndex = currentIndex;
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
		UILabel txtName = listItemTag.textList[(int)LineageTagIndex.Text_Name];
		UILabel txtNum = listItemTag.textList[(int)LineageTagIndex.Text_Num];
		ListDataOne one = (dat != null) ? dat.GetData(dataIndex) : null;
		if (one != null && one.optIndex >= 0) {
			setArea.listItemsOpt[dataIndex] = one.item_no;
			setArea.listItemsIndex[dataIndex] = one.optIndex;
			txtName.text = MessageManager.GetCommonMsgBody(MSG_ID_LINEAGE_HEAD + GetLineage(one.item_no), true);
			txtNum.text = one.optValue.ToString();
			setArea.ListItemEnable(dataIndex, one.optValue > 0);
		}
		else {
			setArea.listItemsOpt[dataIndex] = 0;
			setArea.listItemsIndex[dataIndex] = -1;
			txtName.text = string.Empty;
			txtNum.text = string.Empty;
			setArea.ListItemEnable(dataIndex, false);
		}
		return true;
	}
}
