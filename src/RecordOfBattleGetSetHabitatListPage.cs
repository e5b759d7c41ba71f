/// <summary>
/// Fills the battle record's habitat list: a row per habitat area where defeated monsters live
/// (its name, common message 61770 + the area's map number), four a page. The source is the
/// list of RecordOfBattleHabitatListData given by SetItemData (item_no is the area).
/// </summary>
public class RecordOfBattleGetSetHabitatListPage : AbstractGetSetListPage
{
	public const int MSG_ID_HABITAT_HEAD = 61770;

	protected enum HabitatTagIndex
	{
		Text_Name = 0,
	}

	private RecordOfBattleHabitatListData[] habitatData;

	public void SetItemData(RecordOfBattleHabitatListData[] data)
	{
		habitatData = data;
	}

	public object GetBagItemData(int index)
	{
		return habitatData[index];
	}

	public override bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		RecordOfBattleHabitatListData src = getDat(getDatIndex) as RecordOfBattleHabitatListData;
		if (orginalDat == null || src == null) {
			return false;
		}
		orginalDat.item_no = src.item_no;
		orginalDat.optValue = src.item_no;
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
		UILabel txtName = listItemTag.textList[(int)HabitatTagIndex.Text_Name];
		ListDataOne one = (dat != null) ? dat.GetData(dataIndex) : null;
		if (one != null && one.optIndex >= 0) {
			setArea.listItemsOpt[dataIndex] = one.item_no;
			setArea.listItemsIndex[dataIndex] = one.optIndex;
			int habitatIndex = CtrlRecordOfBattleMonsterList.habitat_msg_ps2_to_touch_conv_tbl[one.item_no];
			txtName.text = MessageManager.GetCommonMsgBody(MSG_ID_HABITAT_HEAD + habitatIndex, true);
			setArea.ListItemEnable(dataIndex, true);
		}
		else {
			setArea.listItemsOpt[dataIndex] = 0;
			setArea.listItemsIndex[dataIndex] = -1;
			txtName.text = string.Empty;
			setArea.ListItemEnable(dataIndex, false);
		}
		return true;
	}
}
