using UnityEngine;

/// <summary>
/// The battle list of the tactics (ListUtility.ApplyBattleTacticsListForBattle: every tactic but
/// "follow orders"), opened on the tactic in force. Any tactic can be chosen.
/// </summary>
public class BattleStrategyList : BattleListBase
{
	/// <summary>The tactic in force when the list opened.</summary>
	BattleTactics nowTactics = BattleTactics.COMMAND;

	/// <summary>The tactics' list, with the row of the tactic in force chosen (none for "follow orders").</summary>
	public void InitListItemArea(BattleTactics tactics)
	{
		nowTactics = tactics;
		SetListItemArea();
		result.UseStrategyId = nowTactics;
		SelectRow((int)nowTactics - (int)BattleTactics.ATTACK);
	}

	protected override ListPageData MakeListPageData()
	{
		return utility.ApplyBattleTacticsListForBattle(NUM_PER_PAGE);
	}

	protected override AbstractGetSetListPage CreateListPage()
	{
		return new BattleTacticsListPage();
	}

	protected override void SetResult(ListDataOne row)
	{
		result.UseStrategyId = BattleUtility.ConvertTacticsType((PLAYER_AI_TYPE)row.item_no);
	}

	protected override bool IsUseable(ListDataOne row)
	{
		return row.item_no >= 0;
	}

	protected override string GetDescription(ListDataOne row)
	{
		return MsgUtility.GetBattleTacticsDescpriton((PLAYER_AI_TYPE)row.item_no);
	}

	protected override int TitleMsgNo
	{
		get { return MSG_TITLE_STRATEGY; }
	}

	protected override int UseButtonMsgNo
	{
		get { return MSG_BUTTON_CHOOSE; }
	}

	protected override int NoItemMsgNo
	{
		get { return MSG_TITLE_STRATEGY; }
	}
}
