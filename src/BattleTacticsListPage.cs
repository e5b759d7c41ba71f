/// <summary>The list of the tactics (PLAYER_AI_TYPE, in the enum's order): a row a tactic, with its name.</summary>
public class BattleTacticsListPage : AbstractGetSetListPage
{
	/// <summary>
	/// The AI types ordered by their numeric value; GetAITypeListData hands out the value at index,
	/// and an index past the end throws.
	/// </summary>
	static readonly System.Array aiTypes = System.Enum.GetValues(typeof(PLAYER_AI_TYPE));

	public object GetAITypeListData(int index)
	{
		return aiTypes.GetValue(index);
	}

	public override bool SetListDataOne(ListDataOne orginalDat, GetSourceData getDat, int getDatIndex, int currentIndex)
	{
		PLAYER_AI_TYPE aiType = (PLAYER_AI_TYPE)getDat(getDatIndex);
		// item_no and optValue both carry the tactic's number, and optIndex the row's place in the
		// list.
		orginalDat.item_no = (int)aiType;
		orginalDat.itemType = 0;
		orginalDat.optValue = (int)aiType;
		orginalDat.optIndex = currentIndex;
		return true;
	}

	public override bool SetListDataNone(ListDataOne orginalDat)
	{
		orginalDat.Init();
		// An item_no of -1 marks an empty row; the button setup below and
		// BattleStrategyList.IsUseable both treat a negative item_no as no tactic.
		orginalDat.item_no = -1;
		return true;
	}

	public override bool SetUIRadioButtonFromListDataOne(UIAreaItemPanelRadioButton setArea, ListItemTag listItemTag, ListPageOne dat, int dataIndex)
	{
		if (listItemTag == null) {
			return false;
		}
		UILabel label = listItemTag.textList[0];
		ListDataOne one = (dat != null) ? dat.GetData(dataIndex) : null;
		// A row with a tactic is named and touchable, and the area keeps its number; a missing or
		// empty row is blank and takes no touch.
		if (one != null && one.item_no >= 0) {
			setArea.listItemsOpt[dataIndex] = one.item_no;
			setArea.listItemsIndex[dataIndex] = one.optIndex;
			label.text = MsgUtility.GetBattleTacticsString((PLAYER_AI_TYPE)one.item_no);
			setArea.ListItemEnable(dataIndex, true);
		}
		else {
			label.text = string.Empty;
			setArea.ListItemEnable(dataIndex, false);
		}
		return true;
	}
}
