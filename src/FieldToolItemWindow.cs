using UnityEngine;

/// <summary>
/// The field item screen's list window (FieldTool.commonItem, view Field/Tool/ToolList): the items
/// of a member or of the bag, twelve a page (four across, three down, so a row's index is the slot
/// the item command side reads: x + 4 * y), the description of the row chosen and the buttons of
/// the item's command row (use, give, equip or take off, throw away: the rows the command side
/// makes for the item, dq_menu_sub.check_equip_statusMesNo). Besides the list: the members an item
/// is used on (who), the holders it is handed to (to: the members and the bag), the places of the
/// holder it goes to (dest), and the bag's sorts. The flow (FieldTool) is told of each choice.
/// </summary>
public class FieldToolItemWindow : ListPartySelectWindowBase
{
	/// <summary>
	/// Several names share a value because each group indexes a different tag list (text, panel,
	/// other object, description button).
	/// </summary>
	private enum ListIndex
	{
		EmptyLabel = 0,
		PageLabel = 1,
		SortLabel0 = 2,
		AreaItems = 0,
		AreaTo = 2,
		AreaDest = 3,
		ObjWho = 0,
		ObjTo = 1,
		ObjDest = 2,
		ObjSort = 3,
		ObjPage = 4,
		ObjSortButton = 5,
		PrefabWho = 0,
		BtnUse = 0,
		BtnGive = 1,
		BtnEquip = 2,
		BtnRemove = 3,
		BtnThrow = 4,
	}

	/// <summary>The command of each description button (by the button's index).</summary>
	private static readonly dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND[] ButtonCommand = {
		dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_USE,
		dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_TRANSFER,
		dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_EQUIP,
		dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_REMOVE,
		dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_DISCARD,
	};

	/// <summary>The bag's sorts (message 149 of the command messages: a line a sort).</summary>
	private const int SORT_NUM = 3;
	private const int SORT_MES_NO = 149;

	private int targetPlayerIndex = -1;
	private int currentPage;
	private PARTYBAG_USER_ITEM_DATA[] bagItemBuf = new PARTYBAG_USER_ITEM_DATA[CPartyItemData.HUKURO_ITEM_MAX];
	/// <summary>The command row of the item chosen (the command side's rows, NOTHING past them).</summary>
	private dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND[] itemCommand = new dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND[16];
	/// <summary>The places of the holder an item is handed to (its own list, so the holder's stays as it is).</summary>
	private ListPageData destPageData;
	private PartyPlayerWithBagTargetSelector partyPlayerWithBagTargetSelector;

	public override void Init()
	{
		InitItemList(null, windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaItems]);
		ChangeCurrentUIAreaItemPanel(windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaItems], 0);

		CreatePartyPlayerTargetSelector();
		partyPlayerTargetSelector.SetUseTargetButton(windowPrefabTag.prefabChildList[(int)ListIndex.PrefabWho], this, StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get(), "ToUseItemWithSide");
		partyPlayerWithBagTargetSelector = new PartyPlayerWithBagTargetSelector(windowPrefabTag);
		partyPlayerWithBagTargetSelector.InitPartySelectAreaItem(windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaTo], this, null, new DecideCharacterSelector(DecideTransferChara), null);

		UIAreaItemPanelRadioButton dest = windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaDest];
		dest.CreateListItemsOpt();
		dest.activeScriptWithMethodToInvoke = this;
		dest.activeMethodToInvoke = "ActiveDestItem";
		dest.twiceTapScriptWithMethodToInvoke = this;
		dest.twiceTapMethodToInvoke = "TwiceTapDestItem";

		UIButtonInvoke[] buttons = descTag.setInvokeList;
		UIButtonInvoke.SetInvokeParameter(buttons[(int)ListIndex.BtnUse], this, "PressUse", 0f);
		UIButtonInvoke.SetInvokeParameter(buttons[(int)ListIndex.BtnGive], this, "PressGive", 0f);
		UIButtonInvoke.SetInvokeParameter(buttons[(int)ListIndex.BtnEquip], this, "PressEquip", 0f);
		UIButtonInvoke.SetInvokeParameter(buttons[(int)ListIndex.BtnRemove], this, "PressRemove", 0f);
		UIButtonInvoke.SetInvokeParameter(buttons[(int)ListIndex.BtnThrow], this, "PressThrow", 0f);

		// The sorts' names are the command side's popup lines.
		string[] sortName = dq_menu.GetFieldCommandString(SORT_MES_NO).Split('\n');
		for (int i = 0; i < SORT_NUM; i++) {
			windowPrefabTag.textList[(int)ListIndex.SortLabel0 + i].text = (i < sortName.Length) ? sortName[i].Trim('\r') : string.Empty;
		}
	}

	/// <summary>The list shows alone: nothing chosen, no command, no other part.</summary>
	public override void SettingItemPanelDefault()
	{
		ShowWhoTarget(false);
		ShowTo(false);
		ShowDest(-1);
		ShowSort(false);
		ShowCommand(false);
	}

	//-------------------------------------------------------------- the holder's list
	/// <summary>Shows the list of a holder (party place 0 to 3, or the bag 4) from its first page.</summary>
	public override void ChangeList(int charIndex)
	{
		currentPage = 0;
		SetItemList(charIndex);
	}

	/// <summary>Makes the holder's list again (the page shown kept while it is in the list).</summary>
	public override void SetItemList(int charIndex)
	{
		targetPlayerIndex = charIndex;
		AbstractGetSetListPage page;
		if (charIndex == CPartyItemData.HUKURO_ID) {
			listPageData = utility.ApplyItemListForBag(bagItemBuf, ToolItemListPage.FieldNumPerPage, new ITEMTYPE[] { ITEMTYPE.NONE });
			page = new PartyBagListPage();
		}
		else {
			listPageData = utility.ApplyItemList(charIndex, ToolItemListPage.FieldNumPerPage);
			page = new ToolItemNoTouchEmptyListPage();
		}
		page.guiWindow = this;
		ClearCountLabel(areaItemPanel);
		if (currentPage >= listPageData.totalPageNum) {
			currentPage = (listPageData.totalPageNum > 0) ? listPageData.totalPageNum - 1 : 0;
		}
		areaItemPanel.ResetNowTouchButtonFromOutside(true);
		bool noItem = page.SetUIAreaItemPanelFromListPageData(areaItemPanel, listPageData, currentPage, null);
		windowPrefabTag.textList[(int)ListIndex.EmptyLabel].gameObject.SetActive(noItem);
		windowPrefabTag.otherGameObjectList[(int)ListIndex.ObjSortButton].SetActive(charIndex == CPartyItemData.HUKURO_ID);
		SetPageLabel();
		ShowCommand(false);
		SetDescriptionText();
	}

	/// <summary>The count labels are the bag's (a member's list leaves them empty).</summary>
	private static void ClearCountLabel(UIAreaItemPanelRadioButton panel)
	{
		foreach (UIRadioButton line in panel.listItems) {
			ListItemTag tag = line.GetComponent<ListItemTag>();
			if (tag.textList.Length > 1) {
				tag.textList[1].text = string.Empty;
			}
		}
	}

	public override int GetCharIndex()
	{
		return targetPlayerIndex;
	}

	public override int GetCurrentPageNo()
	{
		return currentPage;
	}

	private void SetPageLabel()
	{
		int pageNum = (listPageData != null) ? listPageData.totalPageNum : 0;
		windowPrefabTag.otherGameObjectList[(int)ListIndex.ObjPage].SetActive(pageNum > 1);
		windowPrefabTag.textList[(int)ListIndex.PageLabel].text = (currentPage + 1) + "/" + pageNum;
	}

	/// <summary>The page buttons: the list turns a page while nothing else is asked.</summary>
	private void PressPrevPage()
	{
		TurnPage(-1);
	}

	private void PressNextPage()
	{
		TurnPage(1);
	}

	private void TurnPage(int add)
	{
		int page = currentPage + add;
		if (!StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().IsWaitCommand() || page < 0 || listPageData.totalPageNum <= page) {
			return;
		}
		currentPage = page;
		SetItemList(targetPlayerIndex);
	}

	/// <summary>A row was touched: its description and its commands show, and the flow is told of the item.</summary>
	protected override void ActiveItemItem()
	{
		base.ActiveItemItem();
		if (itemListItem.IsValidSelect()) {
			StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ChooseItem(itemListItem.index);
		}
	}

	//-------------------------------------------------------------- the command row
	/// <summary>
	/// The command row of the item on the row chosen, as the command side makes it for the holder
	/// and the item's place (the bag's place of a bag row); the buttons of its commands show.
	/// </summary>
	protected override void SetButtonStyle()
	{
		for (int i = 0; i < itemCommand.Length; i++) {
			itemCommand[i] = dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_NOTHING;
		}
		if (itemListItem.IsValidSelect()) {
			ListDataOne one = GetListDataOne(currentPage, itemListItem.index);
			int pos = -1;
			if (one is ListPartyBagItemOne) {
				pos = ((ListPartyBagItemOne)one).hukuroIndex;
			}
			else if (one != null) {
				pos = one.optIndex;
			}
			if (pos >= 0) {
				dq_menu_sub.check_equip_statusMesNo(GetHolder(targetPlayerIndex), pos, 0, ref itemCommand);
			}
		}
		ShowCommand(true);
	}

	/// <summary>The holder of a party place (its member's unit id), or the bag.</summary>
	public static int GetHolder(int charIndex)
	{
		return (charIndex == CPartyItemData.HUKURO_ID) ? CPartyItemData.HUKURO_ID : dq_main.SaveData.UserData.GetPartyOrder(charIndex);
	}

	/// <summary>The command buttons (only those of the item's row while sw).</summary>
	public void ShowCommand(bool sw)
	{
		UIButtonInvoke[] buttons = descTag.setInvokeList;
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].gameObject.SetActive(sw && GetCommandRow(ButtonCommand[i]) >= 0);
		}
	}

	/// <summary>The row of a command in the item's command row (-1 when it has none).</summary>
	public int GetCommandRow(dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND command)
	{
		return System.Array.IndexOf(itemCommand, command);
	}

	private void PressUse()
	{
		PressCommand(dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_USE);
	}

	private void PressGive()
	{
		PressCommand(dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_TRANSFER);
	}

	private void PressEquip()
	{
		PressCommand(dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_EQUIP);
	}

	private void PressRemove()
	{
		PressCommand(dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_REMOVE);
	}

	private void PressThrow()
	{
		PressCommand(dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND.ITEMCMD_DISCARD);
	}

	private void PressCommand(dq_menu_sub.DQ_FLDCMD_ITEMCOMMAND command)
	{
		int row = GetCommandRow(command);
		if (row >= 0) {
			StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToItemCommand(row);
		}
	}

	//-------------------------------------------------------------- who the item is used on
	/// <summary>The members to use the item on (a touch picks, a second uses: FieldTool.ToUseItemWithSide).</summary>
	public void ShowWhoTarget(bool sw)
	{
		windowPrefabTag.otherGameObjectList[(int)ListIndex.ObjWho].SetActive(sw);
		ShowWho(sw);
	}

	private void ActivateTargetPlayerInvoke()
	{
		if (partyPlayerTargetSelector != null) {
			partyPlayerTargetSelector.ActivateTargetPlayerInvoke();
		}
	}

	private void TwiceTapTargetPlayerInvoke()
	{
		if (partyPlayerTargetSelector != null) {
			partyPlayerTargetSelector.TwiceTapTargetPlayerInvoke();
		}
	}

	//-------------------------------------------------------------- to whom it is handed
	/// <summary>The members (by place) and the bag the item can be handed to.</summary>
	public void ShowTo(bool sw)
	{
		GameObject obj = windowPrefabTag.otherGameObjectList[(int)ListIndex.ObjTo];
		obj.SetActive(sw);
		if (!sw) {
			return;
		}
		UIAreaItemPanelRadioButton to = windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaTo];
		partyPlayerWithBagTargetSelector.ResetPartySelectArea(true);
		for (int i = 0; i < to.listItems.Length; i++) {
			int place = to.listItems[i].Data;
			bool enable = place == CPartyItemData.HUKURO_ID || GUIUtility3.IsPlayerIndex(place);
			to.ListItemEnable(i, enable);
			UILabel label = to.listItems[i].GetComponent<ListItemTag>().textList[0];
			if (place == CPartyItemData.HUKURO_ID) {
				label.text = MessageManager.GetCommonMsgBody(CFIELD_CMN_TALKMES_INFO.BAG_NAME_MSG_NO, true);
			}
			else {
				label.text = enable ? GUIUtility3.GetNameByOrder(place) + " " + dq_main.SaveData.UserData.PartyItemData.CountNumChara(GUIUtility3.GetUnitIDByOrder(place)) + "/" + CPartyItemData.PERSON_ITEM_MAX : string.Empty;
			}
		}
	}

	private void ActiveItemChar()
	{
		partyPlayerWithBagTargetSelector.ActiveItemChar();
	}

	private void TwiceTapChar()
	{
		partyPlayerWithBagTargetSelector.TwiceTapChar();
	}

	private void DecideTransferChara(int index)
	{
		StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToTransferChara(index);
	}

	//-------------------------------------------------------------- where it goes
	/// <summary>
	/// The places of the member at party place charIndex (an empty place after its items too), in
	/// place of the holder's list; -1 hides them and the holder's list shows again.
	/// </summary>
	public void ShowDest(int charIndex)
	{
		bool sw = charIndex >= 0;
		windowPrefabTag.otherGameObjectList[(int)ListIndex.ObjDest].SetActive(sw);
		areaItemPanel.gameObject.SetActive(!sw);
		if (!sw) {
			return;
		}
		UIAreaItemPanelRadioButton dest = windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaDest];
		destPageData = utility.ApplyItemList(charIndex, ToolItemListPage.FieldNumPerPage);
		ToolItemListPage page = new ToolItemListPage();
		page.guiWindow = this;
		dest.ResetNowTouchButtonFromOutside(true);
		page.SetUIAreaItemPanelFromListPageData(dest, destPageData, 0, null);
		// A member without items has no page: its first place still takes the item.
		if (destPageData.totalPageNum == 0) {
			dest.ListItemEnable(0, true);
		}
	}

	private void ActiveDestItem()
	{
	}

	/// <summary>A place was touched twice: the item goes there.</summary>
	private void TwiceTapDestItem()
	{
		UIAreaItemPanelRadioButton dest = windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaDest];
		if (dest.selectBtnIndex >= 0) {
			StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToTransferSlot(dest.selectBtnIndex);
		}
	}

	//-------------------------------------------------------------- the bag's sorts
	/// <summary>The bag's sort button (the sorts' window opens: FieldTool.ToSortSelect).</summary>
	private void PressSort()
	{
		StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToSortSelect();
	}

	public void ShowSort(bool sw)
	{
		windowPrefabTag.otherGameObjectList[(int)ListIndex.ObjSort].SetActive(sw);
	}

	private void PressSortKind()
	{
		StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToSortBag(0);
	}

	private void PressSortNumber()
	{
		StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToSortBag(1);
	}

	private void PressSortName()
	{
		StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().ToSortBag(2);
	}
}
