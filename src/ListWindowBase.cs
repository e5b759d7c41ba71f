using UnityEngine;

/// <summary>
/// A window with a paged list: the list's pages (listPageData, made by utility), the radio-button
/// panels that show them (one a physical page of circularManager), the panel now shown
/// (itemListItem), the remembered cursor, and the buttons and description that follow the row
/// chosen. A touch on a row calls ActiveItemItem, a second touch TwiceTapItem.
/// </summary>
public class ListWindowBase : GUIDelayWindow
{
	/// <summary>Keeps the list's remembered cursor and how the window reads and sets its cursor.</summary>
	public class CursorRecordList
	{
		public delegate int BackupMethod();
		public delegate void RestoreMethod(int value);

		CursorRecordData record;
		BackupMethod backupCursor;
		RestoreMethod restorePage;
		RestoreMethod restoreCursor;

		/// <summary>backup reads the window's cursor; restorePage (may be null) and restoreCursor set them.</summary>
		public void InitCusrorRecord(BackupMethod backup, RestoreMethod restorePage, RestoreMethod restoreCursor)
		{
			backupCursor = backup;
			this.restorePage = restorePage;
			this.restoreCursor = restoreCursor;
		}

		public void SetCursorRecordData(CursorRecordData data)
		{
			record = data;
		}

		public CursorRecordData GetLastCursorRecordData()
		{
			return record;
		}

		/// <summary>Remembers the window's cursor on page.</summary>
		public void Backup(int page)
		{
			if (record != null && backupCursor != null) {
				record.Set(page, backupCursor());
			}
		}

		public void RestorePage(int page)
		{
			if (restorePage != null) {
				restorePage(page);
			}
		}

		public void RestoreCursor(int cursor)
		{
			if (restoreCursor != null) {
				restoreCursor(cursor);
			}
		}
	}

	protected ListUtility utility = new ListUtility();
	protected ListPageData listPageData;
	protected NGUICircularListManager circularManager;
	/// <summary>The panels of the list, one a physical page.</summary>
	protected UIAreaItemPanelRadioButton[] areaItemPanelList = new UIAreaItemPanelRadioButton[0];
	protected UIAreaItemPanelUtility itemListItem = new UIAreaItemPanelUtility();
	protected CursorRecordList cursorRecordList = new CursorRecordList();

	/// <summary>The buttons that act on the row chosen, and their labels.</summary>
	protected UILabel[] buttonTextList = new UILabel[0];
	protected UIButtonInvoke[] buttonInvokeList = new UIButtonInvoke[0];

	/// <summary>The panel now shown.</summary>
	protected UIAreaItemPanelRadioButton areaItemPanel
	{
		get { return itemListItem.areaItemPanel; }
	}

	//-------------------------------------------------------------- the list
	/// <summary>
	/// Takes the list's circular list (may be null) and panels: a touch on a row of a panel calls
	/// ActiveItemItem, a second touch TwiceTapItem.
	/// </summary>
	protected void InitItemList(NGUICircularListManager circular, params UIAreaItemPanelRadioButton[] panels)
	{
		circularManager = circular;
		areaItemPanelList = panels;
		foreach (UIAreaItemPanelRadioButton panel in panels) {
			if (panel == null) {
				continue;
			}
			panel.CreateListItemsOpt();
			panel.activeScriptWithMethodToInvoke = this;
			panel.activeMethodToInvoke = "ActiveItemItem";
			panel.twiceTapScriptWithMethodToInvoke = this;
			panel.twiceTapMethodToInvoke = "TwiceTapItem";
		}
		if (circularManager != null) {
			PageCounter counter = circularManager.GetComponentInChildren<PageCounter>();
			if (counter != null) {
				circularManager.SetUICommonSpecification09(counter);
			}
		}
	}

	/// <summary>Shows the list on panel (none for null) with button index selected.</summary>
	protected void ChangeCurrentUIAreaItemPanel(UIAreaItemPanelRadioButton panel, int index = 0)
	{
		itemListItem.SetUIAreaItemPanel(panel, index);
	}

	public virtual void ChangeList(int charIndex)
	{
	}

	public virtual void SetItemList(int charIndex)
	{
	}

	/// <summary>The party place whose list is shown (-1 for none).</summary>
	public virtual int GetCharIndex()
	{
		return -1;
	}

	/// <summary>The page shown.</summary>
	public virtual int GetCurrentPageNo()
	{
		return (circularManager != null) ? circularManager.currentPanelIndex : 0;
	}

	/// <summary>The list's pages as shown now.</summary>
	public ListPageData GetCurrentListPageData()
	{
		return listPageData;
	}

	public ListPageOne GetListPageOne(int page)
	{
		return (listPageData != null) ? listPageData.GetPage(page) : null;
	}

	public ListDataOne GetListDataOne(int page, int index)
	{
		ListPageOne one = GetListPageOne(page);
		return (one != null) ? one.GetData(index) : null;
	}

	/// <summary>Which of the tags' tweens show the parts of the window (the window sets them).</summary>
	protected virtual void InitDisplayTagIndex()
	{
	}

	/// <summary>The window as it is when the list opens.</summary>
	public virtual void SettingItemPanelDefault()
	{
	}

	//-------------------------------------------------------------- rows chosen
	/// <summary>A row was touched: its place is remembered, the buttons and the description follow it.</summary>
	protected virtual void ActiveItemItem()
	{
		cursorRecordList.Backup(GetCurrentPageNo());
		SetButtonStyle();
		SetDescriptionText();
	}

	/// <summary>A row was touched again (the window acts on it).</summary>
	protected virtual void TwiceTapItem()
	{
	}

	/// <summary>The buttons that act on the row chosen (labels and buttons, by the same index).</summary>
	protected void SetButtonSettingTargetList(UILabel[] textList, UIButtonInvoke[] invokeList)
	{
		buttonTextList = textList;
		buttonInvokeList = invokeList;
	}

	/// <summary>Which of btnNum buttons acts on the row chosen.</summary>
	protected virtual int GetActiveButtonIndex(int btnNum)
	{
		return 0;
	}

	/// <summary>The acting button takes a press while a row is chosen; the others take none.</summary>
	protected virtual void SetButtonStyle()
	{
		int active = GetActiveButtonIndex(buttonInvokeList.Length);
		for (int i = 0; i < buttonInvokeList.Length; i++) {
			if (buttonInvokeList[i] != null) {
				GUIUtility3.EnableObject(buttonInvokeList[i].gameObject, i == active && itemListItem.IsValidSelect());
			}
		}
	}

	/// <summary>The description shows the item of the row chosen (empty for none).</summary>
	protected virtual void SetDescriptionText()
	{
		DescriptionTag desc = itemListItem.descTag;
		if (desc == null || desc.textList.Length == 0) {
			return;
		}
		string text = string.Empty;
		if (itemListItem.IsValidSelect()) {
			int item_no = areaItemPanel.listItemsOpt[itemListItem.index];
			if (item_no > 0) {
				text = MsgUtility.GetItemDescriptionLine((short)item_no);
			}
		}
		desc.textList[0].text = text;
	}

	//-------------------------------------------------------------- remembered cursor
	/// <summary>How the window reads and sets its cursor (the row chosen on the panel shown).</summary>
	public virtual void InitCusrorRecord()
	{
		cursorRecordList.InitCusrorRecord(BackupCursorOnList, null, RestoreCursorOnList);
	}

	protected void SetCursorRecordData(CursorRecordData data)
	{
		cursorRecordList.SetCursorRecordData(data);
	}

	protected CursorRecordData GetLastCursorRecordData()
	{
		return cursorRecordList.GetLastCursorRecordData();
	}

	/// <summary>Puts the cursor back on a row (negative: none).</summary>
	protected void RestoreCursor(int cursor)
	{
		cursorRecordList.RestoreCursor(cursor);
	}

	protected int BackupCursorOnList()
	{
		return (areaItemPanel != null) ? areaItemPanel.selectBtnIndex : UIAreaItemPanelRadioButtonBase.SELECT_INDEX_INVALID;
	}

	protected void RestoreCursorOnList(int lastCursor)
	{
		if (lastCursor >= 0 && areaItemPanel != null && lastCursor < areaItemPanel.listItems.Length) {
			areaItemPanel.SetNowTouchButtonFromOutside(lastCursor);
		}
	}
}
