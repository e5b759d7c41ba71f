using UnityEngine;

/// <summary>
/// The tactics equipment screen's list window (view Field/Strategy/EquipList): the member's
/// pieces per slot (the slot being changed coloured), the list of the member's pieces for that
/// slot (fldcmd_item's pick-up list, which the command side fills; a piece the member cannot wear
/// is dimmed and takes no touch), pages of six, the attack and defence now and with the piece
/// chosen, and the buttons that equip it or take off the slot's piece.
/// </summary>
public class StrategyEquipWindow : ListWindowBase
{
	/// <summary>Indexes of the view's tag lists (each list counts from 0).</summary>
	private enum ListIndex
	{
		MoveTween = 0,
		AttackLabel = 0,
		DefenceLabel = 1,
		PageLabel = 2,
		EquipNameChild = 0,
		AreaItemPanel = 0,
		Invoke_Equip = 0,
		Invoke_Remove = 1,
		Invoke_PageBack = 2,
		Invoke_PageNext = 3,
	}

	private int targetPlayerIndex;
	private EQUIP_ITEM equipItemType = EQUIP_ITEM.EQUIP_ITEM_WEAPON;
	private int currentPage;
	private CharacterEquipableItemNoTouchEmptyListPage listPage = new CharacterEquipableItemNoTouchEmptyListPage();

	public override void Init()
	{
		InitItemList(null, windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaItemPanel]);
		ChangeCurrentUIAreaItemPanel(windowPrefabTag.areaItemPanelList[(int)ListIndex.AreaItemPanel], UIAreaItemPanelRadioButtonBase.SELECT_INDEX_INVALID);
		areaItemPanel.tapDecideAction = AreaItemTAPACTIVE.ONCE;
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Equip], this, "PressEquip", 0f);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Remove], this, "PressRemove", 0f);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_PageBack], this, "PressPageBack", 0f);
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_PageNext], this, "PressPageNext", 0f);
		SetButtonSettingTargetList(new UILabel[0], new UIButtonInvoke[] { windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Equip] });
		// The piece chosen is remembered with its page, so it is chosen again when its page shows.
		InitCusrorRecord();
		SetCursorRecordData(new CursorRecordData());
		// Hidden (below the screen) until the flow shows it for a slot.
		MoveWindow(false);
	}

	/// <summary>The member's pieces, a slot a label.</summary>
	public void SetEquipmentItemList(int charIndex)
	{
		targetPlayerIndex = charIndex;
		CUserData user = dq_main.SaveData.UserData;
		int unit_id = GUIUtility3.GetUnitIDByOrder(charIndex);
		UILabel[] labels = windowPrefabTag.prefabChildList[(int)ListIndex.EquipNameChild].textList;
		for (int slot = 0; slot < labels.Length && slot < CPartyItemData.EQUIP_NUM; slot++) {
			int item_no = user.GetNowEquipNo(unit_id, slot);
			labels[slot].text = (item_no > 0) ? MsgUtility.GetNameStringForItem(item_no) : MsgUtility.MarkNone;
		}
		SetStatus(-1);
	}

	public void SetColorEquipmentItemName(Color color)
	{
		GUIUtility3.SetUIWidgetColor(windowPrefabTag.prefabChildList[(int)ListIndex.EquipNameChild].textList, color);
	}

	public void SetColorEquipmentItemName(int type, Color color)
	{
		UILabel[] labels = windowPrefabTag.prefabChildList[(int)ListIndex.EquipNameChild].textList;
		if (0 <= type && type < labels.Length) {
			labels[type].color = color;
		}
	}

	/// <summary>The slot whose pieces are listed.</summary>
	public void SetEquipItemType(EQUIP_ITEM type)
	{
		equipItemType = type;
	}

	public override void ChangeList(int charIndex)
	{
		currentPage = 0;
		GetLastCursorRecordData().Reset();
		SetItemList(charIndex);
	}

	/// <summary>The member's pieces for the slot (as the command side listed them), the page shown.</summary>
	public override void SetItemList(int charIndex)
	{
		targetPlayerIndex = charIndex;
		listPageData = utility.ApplyCharacterEquipableItemList(charIndex, (int)equipItemType);
		if (listPageData == null) {
			return;
		}
		if (currentPage >= listPageData.totalPageNum) {
			currentPage = System.Math.Max(0, listPageData.totalPageNum - 1);
		}
		listPage.SetEquipChara(charIndex);
		areaItemPanel.ResetNowTouchButtonFromOutside(true);
		listPage.SetUIAreaItemPanelFromListPageData(areaItemPanel, listPageData, currentPage);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.PageLabel], 0, currentPage + 1, false);
		SetTagValue(windowPrefabTag.textList[(int)ListIndex.PageLabel], 1, System.Math.Max(1, listPageData.totalPageNum));
		CursorRecordData record = GetLastCursorRecordData();
		if (record.IsSet() && record.GetPage() == currentPage) {
			RestoreCursor(record.GetCursor());
		}
		SetButtonStyle();
		SetStatus(itemListItem.IsValidSelect() ? areaItemPanel.listItemsOpt[itemListItem.index] : -1);
	}

	public override int GetCharIndex()
	{
		return targetPlayerIndex;
	}

	public int GetCurrentSelectIndex()
	{
		return areaItemPanel.selectBtnIndex;
	}

	public override int GetCurrentPageNo()
	{
		return currentPage;
	}

	/// <summary>The rows lose their chosen colour.</summary>
	public void SetFalseColor()
	{
		areaItemPanel.SetAllFalseColor();
	}

	/// <summary>A piece touched: the attack and defence it would give show.</summary>
	protected override void ActiveItemItem()
	{
		base.ActiveItemItem();
		int index = areaItemPanel.selectBtnIndex;
		SetStatus((index >= 0) ? areaItemPanel.listItemsOpt[index] : -1);
	}

	/// <summary>The attack and defence now, and with item_no worn in its place (none: -1).</summary>
	private void SetStatus(int item_no)
	{
		CUserData user = dq_main.SaveData.UserData;
		int unit_id = GUIUtility3.GetUnitIDByOrder(targetPlayerIndex);
		int ex = (item_no > 0) ? item_no : -1;
		SetStatusLabel(windowPrefabTag.textList[(int)ListIndex.AttackLabel], user.GetCharaParamOne(unit_id, CharaParamType.ATK, CharaParamType.ALL, -1), user.GetCharaParamOne(unit_id, CharaParamType.ATK, CharaParamType.ALL, ex));
		SetStatusLabel(windowPrefabTag.textList[(int)ListIndex.DefenceLabel], user.GetCharaParamOne(unit_id, CharaParamType.DEF, CharaParamType.ALL, -1), user.GetCharaParamOne(unit_id, CharaParamType.DEF, CharaParamType.ALL, ex));
	}

	private void SetStatusLabel(UILabel label, int now, int after)
	{
		SetTagValue(label, 0, now, false);
		SetTagValue(label, 1, after);
	}

	private void PressEquip()
	{
		StrategyEquip.Get().PressActionButton(FieldMenuCommand.Sub.Equip);
	}

	private void PressRemove()
	{
		StrategyEquip.Get().PressActionButton(FieldMenuCommand.Sub.Remove);
	}

	private void PressPageBack()
	{
		if (listPageData != null && currentPage > 0) {
			currentPage--;
			SetItemList(targetPlayerIndex);
		}
	}

	private void PressPageNext()
	{
		if (listPageData != null && currentPage < listPageData.totalPageNum - 1) {
			currentPage++;
			SetItemList(targetPlayerIndex);
		}
	}
}
