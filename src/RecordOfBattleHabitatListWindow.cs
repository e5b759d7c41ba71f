/*
 * Shows the habitat list of the record-of-battle screen as pages of four entries, next to a map
 * whose area tweens follow the entries. SetHabitatList scans mons_dic.SudueMonsterList.mHomeList
 * and keeps the index of every used entry in habitatListData. It then builds the paged
 * ListPageData, restores the remembered cursor and restarts the circular page manager on the right
 * page. Page turns arrive through OnChangePage, which refills the visible panel, selects its first
 * button and calls SetActiveArea so the map highlight follows the selection. Button presses are
 * kept in PressBtn, whose setter also switches the window's colliders. Init must run before
 * SetHabitatList, and SetHabitatList before any index lookup such as GetAreaCode or SetActiveArea.
 */
using UnityEngine;

public class RecordOfBattleHabitatListWindow : RecordOfBattleListWindowBase
{
	/// <summary>
	/// Entries per page. The page arithmetic in SetHabitatList and GetSelectIndex uses the same
	/// value written as a literal 4.
	/// </summary>
	public const int ITEM_NUM_PER_PAGE = 4;

	private const string mapObjPath = "Clip/Map";

	private const string subTitlePath = "Clip/MiniTitle/Label_MiniTitle";

	/// <summary>
	/// Cursor record fetched from FieldMenuCursorRecordBuffer in Init and handed to
	/// SetCursorRecordData at the start of each SetHabitatList.
	/// </summary>
	private CursorRecordData recordLastCursor;

	/// <summary>
	/// Flat list index of the last entry activated through ActiveItemItem, read back through
	/// GatLastCursorIndex.
	/// </summary>
	private int lastCursorIndex;

	/// <summary>
	/// One element per used mHomeList entry, in ascending mHomeList order. Each item_no is the
	/// mHomeList index, not a position in this array.
	/// </summary>
	private RecordOfBattleHabitatListData[] habitatListData;

	private nsRecordOfBattle.MonsterListPressBtnc pressBtn;

	/// <summary>
	/// Count of used mHomeList entries from the last SetHabitatList, reset to 0 by Init. It is
	/// static, so GetDispNum can read it without an instance.
	/// </summary>
	private static int dispNum;

	private GameObject mapObj;

	private GameObject subTitle;

	public nsRecordOfBattle.MonsterListPressBtnc PressBtn
	{
		get
		{
			return pressBtn;
		}
		// Only None and Select clear FieldRecordOfBattle's pressed button and revert the
		// colliders. Any other value, such as Disp, passes false to EnableObjectCollider for this
		// window's object. Select appears here because ActiveItemItem sets it on every cursor
		// move.
		set
		{
			if (value == nsRecordOfBattle.MonsterListPressBtnc.None || value == nsRecordOfBattle.MonsterListPressBtnc.Select)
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

	public static int GetDispNum()
	{
		return dispNum;
	}

	public override void Init()
	{
		// The base must be set up first because the following calls use windowPrefabTag and
		// circularManager.
		base.Init();
		InitGameObjectReference();
		// Three physical panels are rotated by the circular list to show any number of logical
		// pages.
		InitItemList(base.windowPrefabTag.circularList[0], new UIAreaItemPanelRadioButton[3]
		{
			base.windowPrefabTag.areaItemPanelList[0],
			base.windowPrefabTag.areaItemPanelList[1],
			base.windowPrefabTag.areaItemPanelList[2]
		});
		ChangeCurrentUIAreaItemPanel(base.windowPrefabTag.areaItemPanelList[0]);
		// Both scroll directions use the same handler, because OnChangePage only needs the target
		// physical and logical page indexes.
		circularManager.SetDelegateWhenMoveBack(OnChangePage);
		circularManager.SetDelegateWhenMoveForward(OnChangePage);
		// The cursor delegates are registered before the saved cursor record is fetched.
		InitCusrorRecord();
		recordLastCursor = new CursorRecordData();
		FieldMenuCursorRecordBuffer fieldMenuCursorRecordBuffer = FieldMenuCursorRecordBuffer.Get();
		int recordId = 44;
		recordLastCursor = fieldMenuCursorRecordBuffer.GetCursorRecordData(recordId);
		// The fetched record's id and type are zeroed, while its page and cursor are kept for the
		// restore in SetHabitatList.
		recordLastCursor.id = 0;
		recordLastCursor.type = 0;
		dispNum = 0;
		lastCursorIndex = 0;
	}

	public void InitGameObjectReference()
	{
		Transform transform = base.windowPrefabTag.gameObject.transform;
		RecordOfBattleUI.FindObject(ref mapObj, transform, "Clip/Map");
		RecordOfBattleUI.FindObject(ref subTitle, transform, "Clip/MiniTitle/Label_MiniTitle");
	}

	public void OnChangePage(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex)
	{
		// Captured before the panel switch. A value of -1 means no button was selected, and the
		// new page then gets no selection.
		int selectBtnIndex = areaItemPanel.selectBtnIndex;
		ChangeCurrentUIAreaItemPanel(base.windowPrefabTag.areaItemPanelList[setPhysicalPageIndex], 0);
		itemListItem.SetUIAreaItemPanel(base.windowPrefabTag.areaItemPanelList[setPhysicalPageIndex], 0);
		RecordOfBattleGetSetHabitatListPage recordOfBattleGetSetHabitatListPage = new RecordOfBattleGetSetHabitatListPage();
		recordOfBattleGetSetHabitatListPage.SetUIAreaItemPanelFromListPageData(itemListItem.areaItemPanel, listPageData, currentLogicalPageIndex);
		if (selectBtnIndex != -1)
		{
			// After a page turn, the selection always lands on the first entry of the new page.
			areaItemPanel.selectBtnIndex = 0;
			areaItemPanel.SetFirstActiveRadioButton(areaItemPanel.selectBtnIndex);
			areaItemPanel.activeFirstButton = null;
			if (IsTouchListItem())
			{
				areaItemPanel.onEnableSetTouchButton = areaItemPanel.listItems[areaItemPanel.selectBtnIndex];
			}
			// Updates lastCursorIndex and PressBtn for the new selection before SetActiveArea
			// reads it.
			ActiveItemItem();
		}
		// Called on every page turn, even without a selection, so the map highlight matches the
		// current panel and button.
		SetActiveArea();
	}

	public void SetHabitatList()
	{
		// Binds this window's saved cursor record, so GetLastCursorRecordData below returns it.
		SetCursorRecordData(recordLastCursor);
		mons_dic.CSudueMonsterList sudueMonsterList = mons_dic.SudueMonsterList;
		dispNum = 0;
		// First pass only counts, so habitatListData can be allocated at its exact size.
		for (int i = 0; i < 43; i++)
		{
			if (sudueMonsterList.mHomeList[i].used)
			{
				dispNum++;
			}
		}
		habitatListData = new RecordOfBattleHabitatListData[dispNum];
		int num = 0;
		for (int j = 0; j < 43; j++)
		{
			if (sudueMonsterList.mHomeList[j].used)
			{
				habitatListData[num] = new RecordOfBattleHabitatListData();
				habitatListData[num].item_no = j;
				// Stops scanning once every allocated slot is filled. When dispNum is 0 nothing is
				// written and the loop simply runs to the end.
				if (++num == dispNum)
				{
					break;
				}
			}
		}
		int num2;
		// The page count rounds up. For example, 9 entries give 9 / 4 = 2 full pages plus 1
		// partial page, so 3 pages. 8 entries give exactly 2 pages, and 0 entries give 0 pages.
		if (dispNum % 4 != 0)
		{
			num2 = 1;
		}
		else
		{
			int num3 = 0;
			num2 = num3;
		}
		int dispNumber = num2;
		int num4 = dispNum / 4 + dispNumber;
		listPageData = ListPageData.Create(num4, 4, RecordOfBattleHabitatListData.Create);
		RecordOfBattleGetSetHabitatListPage recordOfBattleGetSetHabitatListPage = new RecordOfBattleGetSetHabitatListPage();
		recordOfBattleGetSetHabitatListPage.SetItemData(habitatListData);
		recordOfBattleGetSetHabitatListPage.SetListPageData(listPageData, recordOfBattleGetSetHabitatListPage.GetBagItemData, dispNum);
		circularManager.SetLogicalPageNum(listPageData.totalPageNum);
		circularManager.ResetPageManager();
		circularManager.InitPageNum();
		RecordOfBattleGetSetHabitatListPage recordOfBattleGetSetHabitatListPage2 = new RecordOfBattleGetSetHabitatListPage();
		CursorRecordData lastCursorRecordData = GetLastCursorRecordData();
		// A record that was never set gets a default position. A set record is checked against the
		// new page data, because the number of used entries may have changed since it was saved.
		if (!lastCursorRecordData.IsSet())
		{
			recordOfBattleGetSetHabitatListPage2.DecideInitialCursorPosition(listPageData, lastCursorRecordData);
			lastCursorRecordData.Dump();
		}
		else
		{
			// A nonzero result is the problem code that CorrectCursorPosition receives. If the
			// correction fails, the record is reset.
			int num5 = recordOfBattleGetSetHabitatListPage2.CheckCursorPosition(listPageData, lastCursorRecordData);
			if (num5 != 0)
			{
				UIDebug.Log("CusorData is invald.");
				lastCursorRecordData.Dump();
				if (!recordOfBattleGetSetHabitatListPage2.CorrectCursorPosition(num5, listPageData, lastCursorRecordData))
				{
					lastCursorRecordData.Reset();
				}
				lastCursorRecordData.Dump();
			}
		}
		// Fills the visible panel from the restored page. The panel, cursor and page manager are
		// then aligned to that same page in this order.
		recordOfBattleGetSetHabitatListPage2.SetUIAreaItemPanelFromListPageData(itemListItem.areaItemPanel, listPageData, lastCursorRecordData.GetPage(), OnNoHabitatDat);
		RestoreCursor(lastCursorRecordData.GetCursor());
		circularManager.SetPageNum();
		circularManager.RestartInitialPanel(circularManager.CurrentPanel, lastCursorRecordData.GetPage());
		// Clears the collider list info after the list is rebuilt.
		WindowUtility.ClearColliderListInfo();
	}

	/// <summary>
	/// Passed as the page-fill callback. When sw is true, the panel's touch info is cleared. pageNo
	/// is not read.
	/// </summary>
	private void OnNoHabitatDat(bool sw, int pageNo)
	{
		if (sw)
		{
			itemListItem.areaItemPanel.ClearTouchInfo();
		}
	}

	public void OpenHabitatList()
	{
		int num = 0;
		base.windowPrefabTag.tweenSpecialPlayList[num].PlayForward();
	}

	public void CloseHabitatList()
	{
		int num = 0;
		base.windowPrefabTag.tweenSpecialPlayList[num].PlayReverse();
	}

	public override bool Open()
	{
		// Resetting to None first reverts colliders that a previous press may have disabled,
		// before the open tween plays.
		PressBtn = nsRecordOfBattle.MonsterListPressBtnc.None;
		OpenHabitatList();
		return true;
	}

	public override bool Close()
	{
		PressBtn = nsRecordOfBattle.MonsterListPressBtnc.None;
		CloseHabitatList();
		return true;
	}

	/// <summary>
	/// Treats currentPanelIndex as the page number. For example, panel 2 with button 1 gives 2 * 4
	/// + 1 = 9. The only way to get -1 is panel 0 with no button selected, and that case is clamped
	/// to 0.
	/// </summary>
	public int GetSelectIndex()
	{
		int currentPanelIndex = circularManager.currentPanelIndex;
		int selectBtnIndex = areaItemPanel.selectBtnIndex;
		int num = currentPanelIndex * 4 + selectBtnIndex;
		if (num == -1)
		{
			num = 0;
		}
		return num;
	}

	public void PressDispBtn()
	{
		PressBtn = nsRecordOfBattle.MonsterListPressBtnc.Disp;
	}

	protected override void ActiveItemItem()
	{
		// Goes through the PressBtn setter, so the pressed button is cleared and colliders revert
		// on each activation.
		PressBtn = nsRecordOfBattle.MonsterListPressBtnc.Select;
		lastCursorIndex = GetSelectIndex();
		base.ActiveItemItem();
	}

	protected override void TwiceTapItem()
	{
		// A double tap acts like the display button, which disables this window's colliders
		// through PressBtn.
		PressDispBtn();
	}

	public int GatLastCursorIndex()
	{
		return lastCursorIndex;
	}

	public void SetHomeListIcon()
	{
		// Uses tweenList on the map's PrefabChildTag. Each of the first 36 mHomeList entries plays
		// its tween forward when used and back when unused, at the slot given by
		// habitat_msg_ps2_to_touch_conv_tbl.
		PrefabChildTag component = mapObj.GetComponent<PrefabChildTag>();
		mons_dic.CSudueMonsterList sudueMonsterList = mons_dic.SudueMonsterList;
		for (int i = 0; i < 36; i++)
		{
			int num = CtrlRecordOfBattleMonsterList.habitat_msg_ps2_to_touch_conv_tbl[i];
			component.tweenList[num].Play(sudueMonsterList.mHomeList[i].used);
		}
		bool flag = false;
		// The 7 entries from index 36 to 42 have no slot of their own and share tweenList[36].
		// That tween plays forward if any one of them is used.
		for (int j = 0; j < 7; j++)
		{
			if (sudueMonsterList.mHomeList[36 + j].used)
			{
				flag = true;
				break;
			}
		}
		component.tweenList[36].Play(flag);
	}

	/// <summary>
	/// Highlights the selected entry's area and stops every other area, so at most one map tween
	/// runs. For example, a selected item_no of 40 matches none of the first 36, so all of those
	/// are reset and shared slot 36 plays.
	/// </summary>
	public void SetActiveArea()
	{
		PrefabChildTag component = mapObj.GetComponent<PrefabChildTag>();
		int selectIndex = GetSelectIndex();
		for (int i = 0; i < 36; i++)
		{
			if (i == habitatListData[selectIndex].item_no)
			{
				int num = CtrlRecordOfBattleMonsterList.habitat_msg_ps2_to_touch_conv_tbl[i];
				component.tweenSpecialPlayList[num].PlayForward();
				continue;
			}
			int num2 = CtrlRecordOfBattleMonsterList.habitat_msg_ps2_to_touch_conv_tbl[i];
			TweenDelayPlay tweenDelayPlay = component.tweenSpecialPlayList[num2] as TweenDelayPlay;
			// Only TweenDelayPlay tweens can be reset. Any other component type is logged and left
			// as it is.
			if (tweenDelayPlay != null)
			{
				tweenDelayPlay.ResetAndStopAllTween();
			}
			else
			{
				UnityEngine.Debug.Log("Element is not \"TweenDelayPlay\"!");
			}
		}
		// Same value as ListIndex.OFF_MAP: every item_no from 36 up is shown by this single shared
		// slot.
		int num3 = 36;
		if (habitatListData[selectIndex].item_no >= num3)
		{
			component.tweenSpecialPlayList[num3].PlayForward();
			return;
		}
		TweenDelayPlay tweenDelayPlay2 = component.tweenSpecialPlayList[num3] as TweenDelayPlay;
		if (tweenDelayPlay2 != null)
		{
			tweenDelayPlay2.ResetAndStopAllTween();
		}
		else
		{
			UnityEngine.Debug.Log("Element is not \"TweenDelayPlay\"!");
		}
	}

	public override void InitCusrorRecord()
	{
		// Registers the backup and restore delegates. The middle delegate is null.
		cursorRecordList.InitCusrorRecord(BackupCursorOnList, null, RestoreCursorAndActiveFirstButtonOnList);
	}

	protected void RestoreCursorAndActiveFirstButtonOnList(int lastCursor)
	{
		// A negative lastCursor leaves the current selection untouched.
		if (lastCursor >= 0)
		{
			areaItemPanel.selectBtnIndex = lastCursor;
			areaItemPanel.SetFirstActiveRadioButton(areaItemPanel.selectBtnIndex);
			areaItemPanel.activeFirstButton = areaItemPanel.listItems[areaItemPanel.selectBtnIndex];
			if (IsTouchListItem())
			{
				// In touch mode, the touch highlight also has to be moved to the restored button.
				areaItemPanel.SetNowTouchButtonFromOutside(areaItemPanel.selectBtnIndex);
			}
		}
	}

	public void ResetListTouch()
	{
		ResetLastTouchListItem();
	}

	public void SetSubTitleLabel()
	{
		int num = 61738;
		// Stores both the fetched text and its message id on the label.
		string commonMsgBody = MessageManager.GetCommonMsgBody(num);
		UILabel component = subTitle.GetComponent<UILabel>();
		component.text = commonMsgBody;
		component.messageId = num;
	}

	public int GetAreaId(int selected)
	{
		// Goes from list position to mHomeList index through GetAreaCode, then through
		// habitat_msg_ps2_to_touch_conv_tbl to a map slot.
		int areaCode = GetAreaCode(selected);
		return CtrlRecordOfBattleMonsterList.habitat_msg_ps2_to_touch_conv_tbl[areaCode];
	}

	/// <summary>
	/// selected is a position in habitatListData, so SetHabitatList must have run and selected must
	/// be below dispNum.
	/// </summary>
	public int GetAreaCode(int selected)
	{
		return habitatListData[selected].item_no;
	}

	public override void Dispose()
	{
		// References are cleared and base.Dispose is called only when UIDebug.IsMeasuresMemoryLeak
		// is set. Otherwise this does nothing.
		if (UIDebug.IsMeasuresMemoryLeak)
		{
			subTitle = null;
			mapObj = null;
			habitatListData = null;
			recordLastCursor = null;
			base.Dispose();
		}
	}

	private enum ListIndex
	{
		/// <summary>
		/// Index of the shared map slot used by mHomeList entries 36 and above.
		/// </summary>
		OFF_MAP = 36
	}

	private enum SpecialTweenIndex
	{
		HABITAT_LIST_MOVE = 0
	}
}
