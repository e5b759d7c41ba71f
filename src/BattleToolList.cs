using UnityEngine;

/// <summary>
/// The battle list of a member's items (its twelve places, ListUtility.ApplyItemList): an item can
/// be used when it has a battle action (the item table's battle action, found in the action table).
/// The result takes the item and its place in the member's items.
/// </summary>
public class BattleToolList : BattleListBase
{
	protected override ListPageData MakeListPageData()
	{
		return utility.ApplyItemList(order, NUM_PER_PAGE);
	}

	protected override AbstractGetSetListPage CreateListPage()
	{
		return new ToolItemNoTouchEmptyListPage();
	}

	protected override void SetResult(ListDataOne row)
	{
		result.UseItemId = (short)row.item_no;
		result.SetUseItemListIndex(order, row.optIndex);
	}

	protected override bool IsUseable(ListDataOne row)
	{
		if (row.item_no <= 0) {
			return false;
		}
		ACTION_LIST_E act_id = (ACTION_LIST_E)itemdata.GetActionBattleID(row.item_no);
		return act_id != ACTION_LIST_E.NULL && btl_act.bactGetActionData(act_id) != null;
	}

	protected override string GetDescription(ListDataOne row)
	{
		return MsgUtility.GetItemDescriptionLine((short)row.item_no);
	}

	protected override int TitleMsgNo
	{
		get { return MSG_TITLE_TOOLS; }
	}

	protected override int UseButtonMsgNo
	{
		get { return MSG_BUTTON_USE; }
	}

	protected override int NoItemMsgNo
	{
		get { return MSG_NO_TOOLS; }
	}
}
