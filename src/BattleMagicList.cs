using UnityEngine;

/// <summary>
/// The battle list of a member's spells (those learnt that work in battle,
/// ListUtility.ApplyMagicSpellList): a spell can be cast when the member has the MP for it. The
/// second description line shows the member's MP.
/// </summary>
public class BattleMagicList : BattleListBase
{
	protected override ListPageData MakeListPageData()
	{
		return utility.ApplyMagicSpellList(ListUtility.MagicListType.Battle, order, NUM_PER_PAGE);
	}

	protected override AbstractGetSetListPage CreateListPage()
	{
		MagicSpellNoTouchEmptyListPage page = new MagicSpellNoTouchEmptyListPage();
		page.SetPlayerMagicList(order, null);
		return page;
	}

	protected override void SetResult(ListDataOne row)
	{
		result.UseMagicId = (ACTION_LIST_E)row.item_no;
	}

	protected override bool IsUseable(ListDataOne row)
	{
		ListMagicSpellOne one = row as ListMagicSpellOne;
		return one != null && one.item_no > 0 && one.useable;
	}

	protected override string GetDescription(ListDataOne row)
	{
		return MsgUtility.GetSpellDescpriton((ACTION_LIST_E)row.item_no);
	}

	protected override void SetDescription2(UILabel label)
	{
		SetMpText(label);
	}

	protected override int TitleMsgNo
	{
		get { return MSG_TITLE_SPELL; }
	}

	protected override int UseButtonMsgNo
	{
		get { return MSG_BUTTON_CAST; }
	}

	protected override int NoItemMsgNo
	{
		get { return MSG_NO_SPELL; }
	}
}
