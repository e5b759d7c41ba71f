using UnityEngine;

/// <summary>
/// The list ListAndCharaSelectWindow falls back on when no list command is shown: it has no rows,
/// so it shows every row blank and untouchable and nothing can be chosen from it.
/// </summary>
public class BattleNullList : BattleListBase
{
	protected override ListPageData MakeListPageData()
	{
		return ListPageData.Create(0, NUM_PER_PAGE, ListDataOne.Create);
	}

	protected override AbstractGetSetListPage CreateListPage()
	{
		return new ToolItemNoTouchEmptyListPage();
	}

	/// <summary>The list has no row, so the result keeps what it holds.</summary>
	protected override void SetResult(ListDataOne row)
	{
	}

	protected override bool IsUseable(ListDataOne row)
	{
		return false;
	}

	protected override string GetDescription(ListDataOne row)
	{
		return string.Empty;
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
