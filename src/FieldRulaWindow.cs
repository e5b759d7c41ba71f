/// <summary>
/// The list of the places the teleport spell can take the party to (view Field/Magic/RulaList):
/// the destinations the save has been to (fldcmd_tactics.check_rula_ability lists them), six a
/// page; a destination touched twice (or the decide button) is chosen.
/// </summary>
public class FieldRulaWindow : ListWindowBase
{
	/// <summary>Indexes of the view's tag lists (each list counts from 0).</summary>
	private enum ListIndex
	{
		MoveTween = 0,
		PageLabel = 0,
		AreaItemPanel = 0,
		Invoke_Decide = 0,
		Invoke_PageBack = 1,
		Invoke_PageNext = 2,
	}

	private int currentPage;
	private RulaDestinationListPage listPage = new RulaDestinationListPage();

	public override void Init()
	{
		InitItemList(null, windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaItemPanel]);
		ChangeCurrentUIAreaItemPanel(windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaItemPanel], UIAreaItemPanelRadioButtonBase.SELECT_INDEX_INVALID);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Decide], this, "TwiceTapItem", 0f);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_PageBack], this, "PressPageBack", 0f);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_PageNext], this, "PressPageNext", 0f);
		SetButtonSettingTargetList(new UILabel[0], new UIButtonInvoke[] { windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Decide] });
		currentPage = 0;
		SetItemList(0);
	}

	/// <summary>The destinations, the page shown.</summary>
	public override void SetItemList(int charIndex)
	{
		listPageData = utility.ApplyRulaDestinationList(RulaDestinationListPage.NumPerPage);
		if (currentPage >= listPageData.totalPageNum) {
			currentPage = System.Math.Max(0, listPageData.totalPageNum - 1);
		}
		areaItemPanel.ResetNowTouchButtonFromOutside(true);
		listPage.SetUIAreaItemPanelFromListPageData(areaItemPanel, listPageData, currentPage);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.PageLabel], 0, currentPage + 1, false);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.PageLabel], 1, System.Math.Max(1, listPageData.totalPageNum));
		SetButtonStyle();
		for (int i = 0; i < listPageData.totalDataNum; i++) {
			UIDebug.Log("teleport destination " + i + ": " + MagicSpellUtility.GetRulaMapTitle(MagicSpellUtility.GetRulaDestination(i)));
		}
	}

	public override int GetCurrentPageNo()
	{
		return currentPage;
	}

	/// <summary>The destination chosen: its map number goes to the spell screen.</summary>
	protected override void TwiceTapItem()
	{
		if (!itemListItem.IsValidSelect()) {
			return;
		}
		int map_no = areaItemPanel.listItemsOpt[itemListItem.index];
		if (map_no > 0) {
			FieldMagic.Get().ToRulaJump(map_no);
		}
	}

	private void PressPageBack()
	{
		if (currentPage > 0) {
			currentPage--;
			SetItemList(0);
		}
	}

	private void PressPageNext()
	{
		if (listPageData != null && currentPage < listPageData.totalPageNum - 1) {
			currentPage++;
			SetItemList(0);
		}
	}
}
