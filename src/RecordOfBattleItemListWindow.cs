/*
 * Shows the record-of-battle item collection as eight categories, each listed in pages of twelve,
 * with a description panel, a sort button and per-category count labels and completion stars.
 * SetItemCollectionDispNum fills item_collection.item_c_mode.p_collected_num for every category,
 * and the counts, the stars and SetItemCollecttionList all read that array. SetItemCollecttionList
 * then lists item_c_mode.list_type in item_c_mode.m_sort order, using the saved cursor record of
 * SelectedCategory. Each category keeps its own cursor record. After a sort, the cursor follows
 * the item that was under it, through lastSelectItem and the record's FollowLastSelectItem style.
 * Button presses are kept in PressBtn, whose setter switches the window's colliders.
 */
using UnityEngine;

public class RecordOfBattleItemListWindow : RecordOfBattleListWindowBase
{
	private const string CollectionNumAllLabelSetPath = "ItemList_Top/Label_Set";

	private const string SelectCategoryLabelSetPath = "ItemList_Top/Label_Set/label_item09";

	private const string SubTitlePath = "ItemList_Top/MiniTitle/Label_MiniTitle";

	private const string SortBtnPath = "Panel_CharaList_item/Bottom/btn_11b";

	private const string ItemDescriptionPath = "Panel_CharaList_item/Panel_Discription";

	private const string ItemDescriptionLabelPath = "Panel_CharaList_item/Panel_Discription/win_05/Label";

	private const int ITEM_LIST_MOVE = 0;

	private const int SELECTED_CATEGORY_SUBJECTION_LABEL = 1;

	private const int SELECTED_CATEGORY_NUM_LABEL = 0;

	/// <summary>
	/// Category i's completion star is tweenList[COMPLETE_STAR_TWEEN_HEAD + i] on the count label
	/// set.
	/// </summary>
	private const int COMPLETE_STAR_TWEEN_HEAD = 1;

	private const int SELECT_CATEGORY_COMPLETE_STAR_TWEEN = 8;

	private nsRecordOfBattle.ItemListPressBtnc pressBtn;

	private bool isNoItemCategory;

	private GameObject CollectionNumAllLabelSet;

	private GameObject SelectCategoryLabelSet;

	private GameObject SubTitle;

	private GameObject SortBtn;

	private GameObject ItemDescription;

	private GameObject ItemDescriptionLabel;

	/// <summary>
	/// Item numbers of the listed category, in sort order. Its length equals that category's
	/// collected count, so an empty category gives an empty array.
	/// </summary>
	private int[] ItemCollectionList;

	/// <summary>
	/// One saved cursor record per category, indexed by selectedCategory.
	/// </summary>
	private RecordOfBattleItemListCursorRecordData[] recordLastCursor;

	/// <summary>
	/// Starts at -1 after Init. It must be set to a category from 0 to 7 before
	/// SetItemCollecttionList, which uses it as an index into recordLastCursor.
	/// </summary>
	private int selectedCategory;

	/// <summary>
	/// Item number that was under the cursor when sort was pressed. It is searched for again after
	/// the list is rebuilt.
	/// </summary>
	private int lastSelectItem;

	private const int ITEM_NUM_PAR_PAGE = 12;

	private bool enableSortItemButton = true;

	public int SelectedCategory
	{
		get
		{
			return selectedCategory;
		}
		set
		{
			selectedCategory = value;
		}
	}

	public override void Init()
	{
		base.Init();
		InitGameObjectReference();
		InitItemList(base.windowPrefabTag.circularList[0], new UIAreaItemPanelRadioButton[3]
		{
			base.windowPrefabTag.areaItemPanelList[0],
			base.windowPrefabTag.areaItemPanelList[1],
			base.windowPrefabTag.areaItemPanelList[2]
		});
		ChangeCurrentUIAreaItemPanel(base.windowPrefabTag.areaItemPanelList[0]);
		InitCusrorRecord();
		FieldMenuCursorRecordBuffer fieldMenuCursorRecordBuffer = FieldMenuCursorRecordBuffer.Get();
		int id = 0;
		int num = 8;
		// Reads eight consecutive records from the buffer, ids 0 to 7, one per category. Each
		// record's id and type are zeroed, while its page and cursor are kept.
		recordLastCursor = new RecordOfBattleItemListCursorRecordData[num];
		for (int i = 0; i < recordLastCursor.Length; i++)
		{
			recordLastCursor[i] = fieldMenuCursorRecordBuffer.GetRecordOfBattleItemListCursorRecordData(id + i);
			recordLastCursor[i].id = 0;
			recordLastCursor[i].type = 0;
		}
		selectedCategory = -1;
		circularManager.SetDelegateWhenMoveBack(OnChangePage);
		circularManager.SetDelegateWhenMoveForward(OnChangePage);
		InitSortItemButton();
	}

	public void InitGameObjectReference()
	{
		Transform transform = base.windowPrefabTag.gameObject.transform;
		RecordOfBattleUI.FindObject(ref CollectionNumAllLabelSet, transform, "ItemList_Top/Label_Set");
		RecordOfBattleUI.FindObject(ref SelectCategoryLabelSet, transform, "ItemList_Top/Label_Set/label_item09");
		RecordOfBattleUI.FindObject(ref SortBtn, transform, "Panel_CharaList_item/Bottom/btn_11b");
		RecordOfBattleUI.FindObject(ref SubTitle, transform, "ItemList_Top/MiniTitle/Label_MiniTitle");
		RecordOfBattleUI.FindObject(ref ItemDescription, transform, "Panel_CharaList_item/Panel_Discription");
		RecordOfBattleUI.FindObject(ref ItemDescriptionLabel, transform, "Panel_CharaList_item/Panel_Discription/win_05/Label");
	}

	public void SetItemCollectionDispNum()
	{
		bool flag = IsUseTwoLabelForDispNum();
		int num = 0;
		int num2 = 8;
		for (int i = num; i < num2; i++)
		{
			// A null list is passed, so this call only uses the returned count and the total
			// written through ref. The same function with a real array fills ItemCollectionList
			// later.
			item_collection.item_c_mode.p_collected_num[i] = item_collection.get_collectred_list(i, null, ref item_collection.item_c_mode.p_collected_total[i], C_LISTMENU.MSORT.ID);
			if (flag)
			{
				SetItemCollectionDispNumToTwoLabel(i);
			}
			else
			{
				SetItemCollectionDispNumToOneLabel(i);
			}
		}
	}

	/// <summary>
	/// Only the USA and French language codes use the two-label layout. Every other language uses a
	/// single label with a tag value.
	/// </summary>
	private bool IsUseTwoLabelForDispNum()
	{
		bool result = false;
		switch (lang_func.GetLanguageCode())
		{
		case eDQ_LANG_CODE.LANG_USA:
		case eDQ_LANG_CODE.LANG_FRA:
			result = true;
			break;
		}
		return result;
	}

	private void SetItemCollectionDispNumToOneLabel(int i)
	{
		UILabel component = CollectionNumAllLabelSet.GetComponent<PrefabChildTag>().textList[i];
		// One of two message ids is picked from message.CheckSingVal of the count, and the count
		// is then written into tag 0 of that label.
		if (message.CheckSingVal(item_collection.item_c_mode.p_collected_num[i]))
		{
			component.messageId = 61857;
		}
		else
		{
			component.messageId = 61858;
		}
		SetTagValue(component, 0, item_collection.item_c_mode.p_collected_num[i]);
	}

	private void SetItemCollectionDispNumToTwoLabel(int i)
	{
		UILabel component = CollectionNumAllLabelSet.GetComponent<PrefabChildTag>().textList[i];
		// The combined label is blanked with a space, because this layout shows the word and the
		// number in separate labels.
		component.text = " ";
		int messageId = 0;
		if (message.CheckSingVal(item_collection.item_c_mode.p_collected_num[i]))
		{
			messageId = 61857;
		}
		else
		{
			messageId = 61858;
		}
		// The word label is at textList[18 + i] and the number label at textList[9 + i]. For
		// example, category 2 uses textList[20] and textList[11].
		UILabel component2 = CollectionNumAllLabelSet.GetComponent<PrefabChildTag>().textList[18 + i];
		SetLabelText(component2, messageId);
		UILabel component3 = CollectionNumAllLabelSet.GetComponent<PrefabChildTag>().textList[9 + i];
		component3.text = item_collection.item_c_mode.p_collected_num[i].ToString();
	}

	public void EnableDispCompletionStar()
	{
		int num = 0;
		int num2 = 8;
		for (int i = num; i < num2; i++)
		{
			// Category i uses star tween 1 + i, so categories 0 to 7 map to tweens 1 to 8.
			EnableDispCompletionStar(i, 1 + i);
		}
	}

	public void EnableDispCompletionStarSelect(int category_select)
	{
		EnableDispCompletionStar(category_select, 9);
	}

	public void EnableDispCompletionStar(int category_select, int tween_id)
	{
		int num = item_collection.item_c_mode.p_collected_num[category_select];
		int num2 = item_collection.item_c_mode.p_collected_total[category_select];
		// Completion is recomputed here and written back to p_colleted_complete. For example, 5 of
		// 5 is complete and 4 of 5 is not. A category whose total is 0 also counts as complete,
		// because 0 == 0.
		item_collection.item_c_mode.p_colleted_complete[category_select] = num == num2;
		bool flag = item_collection.item_c_mode.p_colleted_complete[category_select];
		UITweener uITweener = CollectionNumAllLabelSet.GetComponent<PrefabChildTag>().tweenList[tween_id];
		uITweener.Play(flag);
	}

	public void SetSelectCategory(string category_subjection_select, int msg_id, int category_num_select)
	{
		// textList[1] takes the given text and message id. textList[0] takes the count of
		// category_num_select and then message msg_id + 1.
		UILabel component = SelectCategoryLabelSet.GetComponent<PrefabChildTag>().textList[1];
		component.messageId = msg_id;
		component.text = category_subjection_select;
		component = SelectCategoryLabelSet.GetComponent<PrefabChildTag>().textList[0];
		SetTagValue(component, category_num_select, item_collection.item_c_mode.p_collected_num[category_num_select]);
		SetLabelText(component, msg_id + 1);
	}

	public void SetListType(int type)
	{
		item_collection.item_c_mode.list_type = type;
	}

	public void SetSortMode(C_LISTMENU.MSORT sort)
	{
		item_collection.item_c_mode.m_sort = sort;
	}

	public void SetItemCollecttionList()
	{
		// The cursor record comes from selectedCategory, while the item count and contents come
		// from list_type, so both must name the same category.
		SetCursorRecordData(recordLastCursor[selectedCategory]);
		int num = item_collection.item_c_mode.p_collected_num[item_collection.item_c_mode.list_type];
		// Also drives the empty-category tween below and stops SetItemDescriptionLabel from
		// reading an empty list.
		isNoItemCategory = (num == 0);
		ItemCollectionList = new int[num];
		item_collection.get_collectred_list(item_collection.item_c_mode.list_type, ItemCollectionList, ref item_collection.item_c_mode.p_collected_total[item_collection.item_c_mode.list_type], item_collection.item_c_mode.m_sort);
		SettingItemPanelDefault();
		RecordOfBattleItemListData[] array = new RecordOfBattleItemListData[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = new RecordOfBattleItemListData();
			array[i].item_no = ItemCollectionList[i];
		}
		UITweener uITweener = base.windowPrefabTag.prefabChildList[1].tweenList[3];
		uITweener.Play(isNoItemCategory);
		int num2;
		// The page count rounds up in twelves. For example, 25 items give 25 / 12 = 2 full pages
		// plus 1 partial page, so 3 pages. 24 items give exactly 2 pages.
		if (num % 12 != 0)
		{
			num2 = 1;
		}
		else
		{
			int num3 = 0;
			num2 = num3;
		}
		int dispNumber = num2;
		int num4 = num / 12 + dispNumber;
		listPageData = ListPageData.Create(num4, 12, RecordOfBattleItemListData.Create);
		RecordOfBattleGetSetItemListPage recordOfBattleGetSetItemListPage = new RecordOfBattleGetSetItemListPage();
		recordOfBattleGetSetItemListPage.SetItemData(array);
		recordOfBattleGetSetItemListPage.SetListPageData(listPageData, recordOfBattleGetSetItemListPage.GetBagItemData, num);
		circularManager.SetLogicalPageNum(listPageData.totalPageNum);
		circularManager.ResetPageManager();
		// SetDispSortItemButton is passed as the callback that shows or hides the sort button.
		circularManager.InitPageNum(SetDispSortItemButton);
		RecordOfBattleGetSetItemListPage recordOfBattleGetSetItemListPage2 = new RecordOfBattleGetSetItemListPage();
		RecordOfBattleItemListCursorRecordData recordOfBattleItemListCursorRecordData = GetLastCursorRecordData() as RecordOfBattleItemListCursorRecordData;
		if (!recordOfBattleItemListCursorRecordData.IsSet())
		{
			recordOfBattleGetSetItemListPage2.DecideInitialCursorPosition(listPageData, recordOfBattleItemListCursorRecordData);
			recordOfBattleItemListCursorRecordData.Dump();
		}
		else
		{
			// After a sort, the cursor is moved to wherever lastSelectItem now sits. If it is not
			// found, the cursor falls back to page 0, cursor 0.
			if (recordOfBattleItemListCursorRecordData.Style == CursorSortRecordData.SetStyle.FollowLastSelectItem)
			{
				int page = 0;
				int cursor = 0;
				if (!recordOfBattleGetSetItemListPage2.SearchItemInList(ref page, ref cursor, listPageData, lastSelectItem))
				{
					UIDebug.Log("SearchItemInList:not found.");
					page = 0;
					cursor = 0;
				}
				recordOfBattleItemListCursorRecordData.Set(page, cursor);
				UIDebug.Log("->Page" + page + ":" + cursor);
			}
			else
			{
				int num5 = recordOfBattleGetSetItemListPage2.CheckCursorPosition(listPageData, recordOfBattleItemListCursorRecordData);
				if (num5 != 0)
				{
					UIDebug.Log("CusorData is invald.");
					recordOfBattleItemListCursorRecordData.Dump();
					if (!recordOfBattleGetSetItemListPage2.CorrectCursorPosition(num5, listPageData, recordOfBattleItemListCursorRecordData))
					{
						recordOfBattleItemListCursorRecordData.Reset();
					}
					recordOfBattleItemListCursorRecordData.Dump();
				}
			}
			// Reset so the follow-the-item behaviour applies only to the first rebuild after
			// SortedItem.
			recordOfBattleItemListCursorRecordData.Style = CursorSortRecordData.SetStyle.None;
		}
		// Fills the visible panel from the restored page. The cursor and page manager are then
		// aligned to that same page.
		recordOfBattleGetSetItemListPage2.SetUIAreaItemPanelFromListPageData(itemListItem.areaItemPanel, listPageData, recordOfBattleItemListCursorRecordData.GetPage(), SetNoItemPageForBag);
		RestoreCursor(recordOfBattleItemListCursorRecordData.GetCursor());
		circularManager.SetPageNum();
		circularManager.RestartInitialPanel(circularManager.CurrentPanel, recordOfBattleItemListCursorRecordData.GetPage());
	}

	private void SetNoItemPageForBag(bool sw, int pageNo)
	{
		if (sw)
		{
			itemListItem.areaItemPanel.ClearTouchInfo();
		}
	}

	public void SetSubTitleWindow(string sub_title, int msg_id)
	{
		UILabel component = SubTitle.GetComponent<UILabel>();
		component.messageId = msg_id;
		component.text = sub_title;
	}

	public void SetItemDescriptionLabel()
	{
		// Skipped for an empty category, where ItemCollectionList has no entry for GetItemCursorOn
		// to read.
		if (!isNoItemCategory)
		{
			CMessage cMessage = DescriptionMsg.AddLabel(ItemDescriptionLabel.GetComponent<UILabel>());
			short itemCursorOn = GetItemCursorOn();
			// When IsEnableEquipItem returns 0, the precious-item description is used. Any other
			// result uses the normal collected-item description.
			if (itemdata.IsEnableEquipItem(itemCursorOn) == 0)
			{
				DescriptionMsg.CollectItemListPrecious(cMessage, itemCursorOn);
			}
			else
			{
				DescriptionMsg.CollectItemList(cMessage, itemCursorOn);
			}
		}
	}

	public void CloseItemDesctiption()
	{
		ItemDescription.GetComponent<TweenPosition>().Play(false);
	}

	public short GetItemCursorOn()
	{
		int currentPanelIndex = circularManager.currentPanelIndex;
		int selectBtnIndex = areaItemPanel.selectBtnIndex;
		// Treats currentPanelIndex as the page number. For example, panel 1 with button 3 gives 1
		// * 12 + 3 = 15. The only -1 case, panel 0 with no selection, is clamped to 0.
		int num = currentPanelIndex * 12 + selectBtnIndex;
		if (num == -1)
		{
			num = 0;
		}
		return (short)ItemCollectionList[num];
	}

	public void OpenItemList()
	{
		base.windowPrefabTag.tweenSpecialPlayList[0].PlayForward();
	}

	public void CloseItemList()
	{
		base.windowPrefabTag.tweenSpecialPlayList[0].PlayReverse();
	}

	public void OnChangePage(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex)
	{
		int selectBtnIndex = areaItemPanel.selectBtnIndex;
		// Resets the item panel before it is refilled for the new page.
		SettingItemPanelDefault();
		ChangeCurrentUIAreaItemPanel(base.windowPrefabTag.areaItemPanelList[setPhysicalPageIndex], 0);
		itemListItem.SetUIAreaItemPanel(base.windowPrefabTag.areaItemPanelList[setPhysicalPageIndex], 0);
		RecordOfBattleGetSetItemListPage recordOfBattleGetSetItemListPage = new RecordOfBattleGetSetItemListPage();
		recordOfBattleGetSetItemListPage.SetUIAreaItemPanelFromListPageData(itemListItem.areaItemPanel, listPageData, currentLogicalPageIndex);
		// Unlike the habitat list, the page turn only moves the selection to button 0. It does not
		// activate the item or touch PressBtn.
		if (selectBtnIndex != -1)
		{
			areaItemPanel.selectBtnIndex = 0;
			areaItemPanel.SetFirstActiveRadioButton(areaItemPanel.selectBtnIndex);
			areaItemPanel.activeFirstButton = areaItemPanel.listItems[areaItemPanel.selectBtnIndex];
		}
	}

	public void LightCursor(bool enb, int set_cursor = -1)
	{
		// true restores the saved cursor of the current category. false keeps selectBtnIndex at 0
		// or higher and clears the touch highlight.
		if (enb)
		{
			RecordOfBattleItemListCursorRecordData recordOfBattleItemListCursorRecordData = GetLastCursorRecordData() as RecordOfBattleItemListCursorRecordData;
			RestoreCursor(recordOfBattleItemListCursorRecordData.GetCursor());
		}
		else
		{
			if (areaItemPanel.selectBtnIndex < 0)
			{
				areaItemPanel.selectBtnIndex = 0;
			}
			itemListItem.areaItemPanel.ClearTouchInfo();
		}
	}

	public void ChangeLabelColorBlack()
	{
		ColorChanger colorChanger = new ColorChanger();
		GameObject gameObject = base.windowPrefabTag.prefabChildList[0].gameObject;
		UIWidget[] componentsInChildren = gameObject.GetComponentsInChildren<UIWidget>();
		// Applies ChangeBrightness with 0f to every UIWidget under the first child prefab.
		colorChanger.ChangeBrightness(componentsInChildren, 0f, false);
	}

	public override bool Open()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.None;
		return base.Open();
	}

	public override bool Close()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.None;
		return base.Close();
	}

	public nsRecordOfBattle.ItemListPressBtnc PressBtn
	{
		get
		{
			return pressBtn;
		}
		set
		{
			// Only None clears FieldRecordOfBattle's pressed button and reverts colliders. Every
			// category button and Sort pass false to EnableObjectCollider for this window's
			// object.
			if (value == nsRecordOfBattle.ItemListPressBtnc.None)
			{
				FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
				WindowUtility.RevertObjectCollider();
			}
			else
			{
				WindowUtility.EnableObjectCollider(this.gameObject, false);
			}
			pressBtn = value;
		}
	}

	public void PressAllBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.All;
	}

	public void PressWeaponBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Weapon;
	}

	public void PressArmorBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Armor;
	}

	public void PressShieldBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Shield;
	}

	public void PressHelmBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Helm;
	}

	public void PressAccessoryBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Accessory;
	}

	public void PressItemBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Item;
	}

	public void PressImportantBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Important;
	}

	public void PressSortBtn()
	{
		PressBtn = nsRecordOfBattle.ItemListPressBtnc.Sort;
	}

	private void InitSortItemButton()
	{
		UIButtonInvoke component = SortBtn.GetComponent<UIButtonInvoke>();
		// Binds the sort button to PressSortItem by name through UIButtonInvoke.
		UIButtonInvoke.SetInvokeParameter(component, this, "PressSortItem", 0f);
		// The field already starts as true, so this assignment does not reach
		// SetActiveRecursively.
		EnableSortItemButton = true;
		lastSelectItem = 0;
	}

	/// <summary>
	/// Marks the current category's cursor record so the next SetItemCollecttionList places the
	/// cursor on lastSelectItem.
	/// </summary>
	public void SortedItem()
	{
		RecordOfBattleItemListCursorRecordData recordOfBattleItemListCursorRecordData = GetLastCursorRecordData() as RecordOfBattleItemListCursorRecordData;
		if (recordOfBattleItemListCursorRecordData != null)
		{
			recordOfBattleItemListCursorRecordData.Style = CursorSortRecordData.SetStyle.FollowLastSelectItem;
		}
	}

	private void PressSortItem()
	{
		UIDebug.Log("PressSortItem");
		// The item number is saved before PressBtn changes, so it can be found again after the
		// list is re-sorted.
		lastSelectItem = GetItemCursorOn();
		PressSortBtn();
	}

	public bool EnableSortItemButton
	{
		get
		{
			return enableSortItemButton;
		}
		set
		{
			// Acts only when the value changes, and activates or deactivates the button's whole
			// hierarchy when SortBtn exists.
			if (enableSortItemButton != value)
			{
				enableSortItemButton = value;
				if (SortBtn != null)
				{
					GUIUtility.SetActiveRecursively(SortBtn, enableSortItemButton);
				}
			}
		}
	}

	/// <summary>
	/// Page-manager callback. Only sw is read, and it shows or hides the sort button directly.
	/// </summary>
	private void SetDispSortItemButton(bool sw, int totalIndex, int currentIndex)
	{
		if (sw)
		{
			SortBtn.SetActive(true);
		}
		else
		{
			SortBtn.SetActive(false);
		}
	}

	public override void InitCusrorRecord()
	{
		cursorRecordList.InitCusrorRecord(BackupCursorOnList, null, RestoreCursorAndActiveFirstButtonOnList);
	}

	protected void RestoreCursorAndActiveFirstButtonOnList(int lastCursor)
	{
		// Same as the habitat version, except there is no touch-button update. A negative
		// lastCursor leaves the selection unchanged.
		if (lastCursor >= 0)
		{
			areaItemPanel.selectBtnIndex = lastCursor;
			areaItemPanel.SetFirstActiveRadioButton(areaItemPanel.selectBtnIndex);
			areaItemPanel.activeFirstButton = areaItemPanel.listItems[areaItemPanel.selectBtnIndex];
		}
	}

	public override void Dispose()
	{
		// References are cleared and base.Dispose is called only when UIDebug.IsMeasuresMemoryLeak
		// is set. Otherwise this does nothing.
		if (UIDebug.IsMeasuresMemoryLeak)
		{
			recordLastCursor = null;
			ItemCollectionList = null;
			ItemDescriptionLabel = null;
			ItemDescription = null;
			SortBtn = null;
			SubTitle = null;
			SelectCategoryLabelSet = null;
			CollectionNumAllLabelSet = null;
			base.Dispose();
		}
	}
}
