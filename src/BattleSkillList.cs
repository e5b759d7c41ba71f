using UnityEngine;

/// <summary>
/// The battle list of a member's skills (those learnt that work in battle,
/// ListUtility.ApplySkillList): a skill can be used when the member has the MP for it. The second
/// description line shows the member's MP.
/// </summary>
public class BattleSkillList : BattleListBase
{
	protected override ListPageData MakeListPageData()
	{
		return utility.ApplySkillList(ListUtility.SkillListType.Battle, order, NUM_PER_PAGE);
	}

	protected override AbstractGetSetListPage CreateListPage()
	{
		AbilityListPage page = new AbilityListPage();
		page.SetPlayerAbilityList(order, null);
		return page;
	}

	protected override void SetResult(ListDataOne row)
	{
		result.UseSkillId = (ACTION_LIST_E)row.item_no;
	}

	protected override bool IsUseable(ListDataOne row)
	{
		ListAbilityOne one = row as ListAbilityOne;
		return one != null && one.item_no > 0 && one.useable;
	}

	protected override string GetDescription(ListDataOne row)
	{
		return MsgUtility.GetAbilityDescpritonString((ACTION_LIST_E)row.item_no);
	}

	protected override void SetDescription2(UILabel label)
	{
		SetMpText(label);
	}

	protected override int TitleMsgNo
	{
		get { return MSG_TITLE_ABILITY; }
	}

	protected override int UseButtonMsgNo
	{
		get { return MSG_BUTTON_USE; }
	}

	protected override int NoItemMsgNo
	{
		get { return MSG_NO_ABILITY; }
	}
}
