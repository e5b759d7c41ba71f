/*
 * Drives the field magic list window: for the party member picked by index it builds a paged spell
 * list, restores or repairs that member's saved cursor, and enables the use button only for a
 * usable spell and a living caster. Init must run first, because it loads the per-member cursor
 * records and wires the list panels, the target selector and the use button. SetItemList then runs
 * for the selected tab, and again through ChangeList whenever the member changes. Double tap and
 * the use button share one path, which stores caster and spell in the FieldMagic state flow and
 * sends it ToUseMagic.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FieldMagicTopWindow : ListPartySelectWindowBase
{
	/// <summary>
	/// Stamped into the type field of each cursor record that Init loads.
	/// </summary>
	public const int TYPE_MAGIC_ONEPERSON = 1977;

	/// <summary>
	/// Names in different groups reuse the same values because each group indexes a different tag
	/// list.
	/// </summary>
	private enum ListIndex
	{
		EmptyLabel = 0,
		WHLabel = 1,
		Label2 = 2,
		Label3 = 3,
		MoveTween = 0,
		WhatMoveTween = 1,
		WhoMoveTween = 2,
		WhichMoveTween = 3,
		ListItemChild = 0,
		AreaPanel6x1Page1 = 0,
		AreaPanel6x1Page2 = 1,
		AreaItemPartyTarget = 2,
		ItemListCircular = 0
	}

	private enum DescIndex
	{
		DescLabel = 0,
		BtnLabel = 1,
		MoveTween = 0,
		MoveButtons = 1,
		DecideButtonInvoke = 0
	}

	/// <summary>
	/// Party order index of the member whose spells are shown, and -1 until SetItemList runs. It
	/// also indexes recordLastCursor, so it must stay within 0..3.
	/// </summary>
	private int targetPlayerIndex;

	/// <summary>
	/// Stays false until the list is first activated, so ChangeList does not reselect a row before
	/// any row has been chosen.
	/// </summary>
	private bool mIsListFirstActive;

	/// <summary>
	/// Holds one cursor record per party slot, indexed by party order. A slot stays null when the
	/// buffer has no record for it.
	/// </summary>
	private CursorRecordData[] recordLastCursor;

	public override void Init()
	{
		this.targetPlayerIndex = -1;
		this.mIsListFirstActive = false;
		base.InitCusrorRecord();
		this.recordLastCursor = new CursorRecordData[4];
		CursorRecordData cursorRecordData = null;
		// Party slots 0..3 read buffer entries 5..8. Each record found gets its slot as id and
		// TYPE_MAGIC_ONEPERSON as type.
		for (int i = 0; i < 4; i++)
		{
			cursorRecordData = FieldMenuCursorRecordBuffer.Get().GetCursorRecordData(i + 5);
			if (cursorRecordData != null)
			{
				this.recordLastCursor[i] = cursorRecordData;
				this.recordLastCursor[i].id = i;
				this.recordLastCursor[i].type = 1977;
			}
		}
		// The circular list pages over two radio-button panels, which matches
		// SetPhysicalPageNum(2) below. The logical page count comes from the spell list.
		base.InitItemList(this.windowPrefabTag.circularList[0], new UIAreaItemPanelRadioButton[]
		{
			this.windowPrefabTag.areaItemPanelList[0],
			this.windowPrefabTag.areaItemPanelList[1]
		});
		base.ChangeCurrentUIAreaItemPanel(this.windowPrefabTag.areaItemPanelList[0], 0);
		base.InitDisplayTagIndex();
		this.circularManager.SetPhysicalPageNum(2);
		// Builds the first list for the tab stored in the FieldMagic state flow, so the circular
		// manager must already be configured.
		this.SetItemList(StateFlowBaseTemplate<FieldMagic, FieldMagicStatus>.Get().selectedTab);
		base.CreatePartyPlayerTargetSelector();
		// Registers the state flow and the method name ToUseMagicWithSide with the use-target
		// button.
		this.partyPlayerTargetSelector.SetUseTargetButton(this.windowPrefabTag.prefabChildList[0], this, StateFlowBaseTemplate<FieldMagic, FieldMagicStatus>.Get(), "ToUseMagicWithSide");
		base.SetActionButtonText(this.descTag.textList[1], 60300);
		// The description's action button invokes PressUse, which takes the same path as a double
		// tap.
		UIButtonInvoke.SetInvokeParameter(this.descTag.setInvokeList[0], this, "PressUse", 0f);
	}

	protected override void BeforeSetLabelTextAuto()
	{
		base.BeforeSetLabelTextAuto();
		// Sets the no-spell caption to a single space before automatic label text is applied.
		// SetNoSpellPage later sets or clears it.
		base.SetTagString(this.windowPrefabTag.textList[0], 0, " ", false);
	}

	public override void ChangeList(int charIndex)
	{
		this.SetItemList(charIndex);
		// Before the first activation there is no selection to restore, so only the list is
		// rebuilt.
		if (this.mIsListFirstActive)
		{
			this.RestoreLastIndex(this.areaItemPanel.selectBtnIndex);
		}
	}

	public override void SetItemList(int charIndex)
	{
		this.targetPlayerIndex = charIndex;
		// Points the base cursor handling at this member's record. A charIndex outside 0..3 fails
		// here.
		base.SetCursorRecordData(this.recordLastCursor[this.targetPlayerIndex]);
		// Requests 12 entries per page, the same value as fieldMagicListNumPerPage.
		this.listPageData = this.utility.ApplyMagicSpellList(ListUtility.MagicListType.Field, this.targetPlayerIndex, 12);
		if (this.circularManager != null)
		{
			this.circularManager.SetLogicalPageNum(this.listPageData.totalPageNum);
			this.circularManager.ResetPageManager(true, true);
		}
		MagicSpellNoTouchEmptyListPage magicSpellNoTouchEmptyListPage = new MagicSpellNoTouchEmptyListPage();
		// Passes a null spell buffer, so this page object only supplies the unit id and the HP
		// color here.
		magicSpellNoTouchEmptyListPage.SetPlayerMagicList(charIndex, null);
		CursorRecordData lastCursorRecordData = base.GetLastCursorRecordData();
		// A record that was never set gets an initial position from the list. A set record is
		// checked against the new list; a non-zero result means it is corrected, or reset if
		// correction fails.
		if (!lastCursorRecordData.IsSet())
		{
			magicSpellNoTouchEmptyListPage.DecideInitialCursorPosition(this.listPageData, lastCursorRecordData);
			lastCursorRecordData.Dump();
		}
		else
		{
			int num = magicSpellNoTouchEmptyListPage.CheckCursorPosition(this.listPageData, lastCursorRecordData);
			if (num != 0)
			{
				UIDebug.Log("CusorData is invald.");
				lastCursorRecordData.Dump();
				if (!magicSpellNoTouchEmptyListPage.CorrectCursorPosition(num, this.listPageData, lastCursorRecordData))
				{
					lastCursorRecordData.Reset();
				}
				lastCursorRecordData.Dump();
			}
		}
		// Fills the panel for the record's page and passes SetNoSpellPage as the callback for
		// blank pages. The cursor is restored only after the page is filled.
		magicSpellNoTouchEmptyListPage.SetUIAreaItemPanelFromListPageData(this.itemListItem.areaItemPanel, this.listPageData, lastCursorRecordData.GetPage(), new AbstractGetSetListPage.SetBlankPage(this.SetNoSpellPage));
		base.RestoreCursor(lastCursorRecordData.GetCursor());
		if (this.circularManager != null)
		{
			this.circularManager.SetPageNum();
		}
		if (this.circularManager != null)
		{
			this.circularManager.RestartInitialPanel();
		}
	}

	private void SetNoSpellPage(bool sw, int pageNo)
	{
		// When sw is true, the caption shows the member's name in their HP color and the panel's
		// touch info is cleared. When false, the caption is blanked. pageNo is not read.
		if (sw)
		{
			base.SetTagString(this.windowPrefabTag.textList[0], 0, GUIUtility.GetNameByOrder(this.targetPlayerIndex), true);
			Color hPColor = GUIUtility.GetHPColor(GUIUtility.GetUnitIDByOrder(this.targetPlayerIndex));
			this.windowPrefabTag.textList[0].color = hPColor;
			this.itemListItem.areaItemPanel.ClearTouchInfo();
		}
		else
		{
			this.windowPrefabTag.textList[0].text = string.Empty;
		}
	}

	protected override void SetButtonStyle()
	{
		int currentPanelIndex = this.circularManager.currentPanelIndex;
		int selectBtnIndex = this.areaItemPanel.selectBtnIndex;
		ListMagicSpellOne listMagicSpellOne = this.GetListDataOne(currentPanelIndex, selectBtnIndex) as ListMagicSpellOne;
		// The button is enabled only when the spell is usable and the caster's current HP is above
		// 0. For example, a usable spell with HP 0 still disables it.
		bool flag = listMagicSpellOne.useable;
		if (dq_main.SaveData.UserData.GetHp(GUIUtility.GetUnitIDByOrder(this.targetPlayerIndex), GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0)
		{
			flag = false;
		}
		this.EnableButton(flag);
	}

	public void EnableButton()
	{
		this.SetButtonStyle();
	}

	public void EnableButton(bool enable)
	{
		GameObject gameObject = this.itemListItem.descTag.setInvokeList[0].gameObject;
		GUIUtility.EnableObject(gameObject, enable);
	}

	private bool IsButtonEnable()
	{
		// Reports whether the use button's collider is enabled, and TwiceTapItem requires it to
		// be.
		GameObject gameObject = this.itemListItem.descTag.setInvokeList[0].gameObject;
		return gameObject.collider.enabled;
	}

	protected override void ActiveItemItem()
	{
		UIDebug.Log("FieldMagic ActiveItemItem");
		base.ActiveItemItem();
		// Marks the list active so that later ChangeList calls reselect the previous row.
		this.mIsListFirstActive = true;
		StateFlowBaseTemplate<FieldMagic, FieldMagicStatus>.Get().SettingActiveListTouch();
		this.SetDescriptionMagic();
	}

	private void SetDescriptionMagic(UILabel label)
	{
		// The selected row's option value holds the ACTION_LIST_E spell id written by
		// MagicSpellListPage.
		ACTION_LIST_E aCTION_LIST_E = (ACTION_LIST_E)this.itemListItem.areaItemPanel.listItemsOpt[this.itemListItem.index];
		ACTION_DATA aCTION_DATA = btl_act.bactGetActionData(aCTION_LIST_E);
		CUserData userData = dq_main.SaveData.UserData;
		int unitIDByOrder = GUIUtility.GetUnitIDByOrder(this.targetPlayerIndex);
		int useMp = MagicSpellUtility.GetUseMp(unitIDByOrder, aCTION_DATA.usedMP);
		// Compares the adjusted MP cost with current MP. For example, a cost of 8 against 5 MP
		// selects the not-enough message.
		bool flag = useMp > userData.GetMp(unitIDByOrder, GETUSER_PARAM.GETUSER_PARAM_NOW);
		CMessage message = DescriptionMsg.AddLabel(label);
		if (flag)
		{
			DescriptionMsg.SpellMpNotEnough(message, aCTION_LIST_E, unitIDByOrder);
		}
		else
		{
			DescriptionMsg.Spell(message, aCTION_LIST_E, unitIDByOrder);
		}
	}

	protected override void TwiceTapItem()
	{
		// Needs a valid selection and an enabled use button. Caster and spell are stored in the
		// state flow before ToUseMagic is sent.
		if (this.itemListItem.IsValidSelect() && this.IsButtonEnable())
		{
			StateFlowBaseTemplate<FieldMagic, FieldMagicStatus>.Get().playerUsingMagic = this.targetPlayerIndex;
			StateFlowBaseTemplate<FieldMagic, FieldMagicStatus>.Get().useMagicId = (ACTION_LIST_E)this.itemListItem.areaItemPanel.listItemsOpt[this.itemListItem.index];
			StateFlowBaseTemplate<FieldMagic, FieldMagicStatus>.Get().SendMessage("ToUseMagic");
		}
	}

	protected override void InitDisplayTagIndex()
	{
		// Tween slots 1, 2 and 3 serve the what, who and which panels. Tween 1 of the description
		// tag drives the action button.
		this.whatTweenIndex = 1;
		this.whoTweenIndex = 2;
		this.whichTweenIndex = 3;
		this.descButtonTweener = this.descTag.tweenList[1];
	}

	public override void SettingItemPanelDefault()
	{
		// Default layout shows only the what panel.
		this.ShowWhat(true);
		this.ShowHow(false);
		this.ShowWho(false);
		this.ShowDescriptionWindow(false);
		this.ShowCharacterWindow(false);
		this.ShowButtonsWindow(false);
	}

	public void SetDescriptionMagic()
	{
		this.SetDescriptionMagic(this.descriptionText);
		// Also registers this method as the description callback of the FieldTool state flow's
		// party select, when one exists.
		if (StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().partySelect != null)
		{
			StateFlowBaseTemplate<FieldTool, FieldToolStatus>.Get().partySelect.DescriptionSetMethod = new PartySelect.DescriptionDelegate(this.SetDescriptionMagic);
		}
	}

	private void ActivateTargetPlayerInvoke()
	{
		if (this.partyPlayerTargetSelector != null)
		{
			this.partyPlayerTargetSelector.ActivateTargetPlayerInvoke();
		}
	}

	private void TwiceTapTargetPlayerInvoke()
	{
		if (this.partyPlayerTargetSelector != null)
		{
			this.partyPlayerTargetSelector.TwiceTapTargetPlayerInvoke();
		}
	}

	private void PressUse()
	{
		this.TwiceTapItem();
	}

	private void PressInvalidUse()
	{
		UIDebug.Log("PressInvalidUse");
	}

	public int GetLastIndex()
	{
		// Returns -1 when there is no panel, and RestoreLastIndex treats -1 as nothing to restore.
		int result = -1;
		if (this.itemListItem.areaItemPanel != null)
		{
			result = this.itemListItem.areaItemPanel.selectBtnIndex;
		}
		return result;
	}

	public void RestoreLastIndex(int lastIndex)
	{
		// Does nothing when lastIndex is -1 or the list has no pages. Otherwise it reselects the
		// row, reruns activation to refresh the description, and pushes the index into the panel's
		// radio and touch state.
		if (lastIndex != -1 && 0 < this.listPageData.totalPageNum)
		{
			this.itemListItem.areaItemPanel.selectBtnIndex = lastIndex;
			this.ActiveItemItem();
			this.itemListItem.areaItemPanel.SetFirstActiveRadioButton(this.itemListItem.areaItemPanel.selectBtnIndex);
			this.areaItemPanel.SetNowTouchButtonFromOutside(this.areaItemPanel.selectBtnIndex);
		}
	}

	public void SetEnable(bool enable, bool onlyCollider = false)
	{
		if (!onlyCollider)
		{
			GUIUtility.EnableObject(base.gameObject, enable);
		}
		else
		{
			GUIUtility.EnableObjectCollider(base.gameObject, enable);
		}
		// On enable, each row with a ListItemTag is disabled when page 0 is missing or its spell
		// id is NONE. Other rows keep their current state.
		if (enable)
		{
			ListPageOne listPageOne = this.GetListPageOne(0);
			UIRadioButton[] listItems = this.areaItemPanel.listItems;
			for (int i = 0; i < this.areaItemPanel.listItems.Length; i++)
			{
				ListItemTag component = listItems[i].gameObject.GetComponent<ListItemTag>();
				if (component != null)
				{
					if (listPageOne != null)
					{
						ListMagicSpellOne listMagicSpellOne = listPageOne.GetData(i) as ListMagicSpellOne;
						ACTION_LIST_E aCTION_LIST_E = (ACTION_LIST_E)listMagicSpellOne.item_no;
						if (aCTION_LIST_E == ACTION_LIST_E.NONE)
						{
							this.areaItemPanel.ListItemEnable(i, false);
						}
					}
					else
					{
						this.areaItemPanel.ListItemEnable(i, false);
					}
				}
			}
		}
	}
}
