using UnityEngine;

/// <summary>
/// One list of ListAndCharaSelectWindow (a member's items, spells or skills, or the tactics), each
/// on its own object beside the window. It makes the list's pages (ListUtility), shows them six
/// rows a page on the two physical pages of the window's circular list (the arrows turn the page,
/// the page counter follows) and follows the row touched: the result (BattleListResult) takes it,
/// the description shows it, and the use button takes a press when it can be used. A second touch
/// on the row, or the use button, decides it, and the battle's command menu
/// (BattleCommandMenuSkill) is told. While a decision stands the list takes no touch.
/// </summary>
public abstract class BattleListBase : MonoBehaviour
{
	/// <summary>Rows a page of a battle list.</summary>
	public const int NUM_PER_PAGE = MagicSpellListPage.battleMagicListNumPerPage;

	// Common messages of the lists: titles, use-button captions, "nothing in the list" (<string0>
	// the member) and the MP line (<value0> now, <value1> at most).
	protected const int MSG_TITLE_TOOLS		= 62100;
	protected const int MSG_TITLE_SPELL		= 62101;
	protected const int MSG_TITLE_ABILITY	= 62102;
	protected const int MSG_TITLE_STRATEGY	= 62103;
	protected const int MSG_BUTTON_USE		= 62104;
	protected const int MSG_BUTTON_CAST		= 62105;
	protected const int MSG_BUTTON_CHOOSE	= 62106;
	protected const int MSG_NO_TOOLS		= 62107;
	protected const int MSG_NO_SPELL		= 62108;
	protected const int MSG_NO_ABILITY		= 62109;
	protected const int MSG_MP				= 62114;

	ListAndCharaSelectWindow labelWindow;
	protected int order = -1;
	protected PrefabChildTag windowTag;
	protected PrefabChildTag[] childTags = new PrefabChildTag[0];
	protected BattleListResult result = new BattleListResult();
	protected BattleListButtons buttons;
	protected ListUtility utility = new ListUtility();
	protected ListPageData listPageData;
	protected AbstractGetSetListPage listPage;

	NGUICircularListManager circular;
	UIAreaItemPanelRadioButton[] panels = new UIAreaItemPanelRadioButton[0];
	/// <summary>The page of the list each physical page shows (-1: none).</summary>
	int[] panelPage = new int[0];
	/// <summary>The row chosen (its row on the page shown), -1 for none.</summary>
	int selectRow = -1;

	/// <summary>The window whose text helpers the list uses.</summary>
	public ListAndCharaSelectWindow LabelWindow
	{
		get { return labelWindow; }
		set { labelWindow = value; }
	}

	/// <summary>How many rows of the list hold something.</summary>
	public int ValidAreaItemNum
	{
		get { return (listPageData != null) ? listPageData.totalDataNum : 0; }
	}

	//-------------------------------------------------------------- what each list says
	/// <summary>The list's pages, NUM_PER_PAGE rows each.</summary>
	protected abstract ListPageData MakeListPageData();

	/// <summary>How the list's rows are shown on the radio buttons.</summary>
	protected abstract AbstractGetSetListPage CreateListPage();

	/// <summary>The result takes the row chosen.</summary>
	protected abstract void SetResult(ListDataOne row);

	/// <summary>True when the row chosen can be used now.</summary>
	protected abstract bool IsUseable(ListDataOne row);

	/// <summary>The description of the row chosen.</summary>
	protected abstract string GetDescription(ListDataOne row);

	/// <summary>The messages of the list's title, of its use button and of "nothing in the list".</summary>
	protected abstract int TitleMsgNo { get; }
	protected abstract int UseButtonMsgNo { get; }
	protected abstract int NoItemMsgNo { get; }

	/// <summary>The second description line (empty by default).</summary>
	protected virtual void SetDescription2(UILabel label)
	{
		label.text = string.Empty;
	}

	//-------------------------------------------------------------- set-up (the window calls these)
	/// <summary>
	/// Takes the member's party place and the window's parts; the list's pages, arrows and counter
	/// now send to this list.
	/// </summary>
	public void Init(int order, PrefabChildTag windowPrefabTag, PrefabChildTag[] childTags, BattleListResult result, PageCountManager pageCountMngr)
	{
		this.order = order;
		this.windowTag = windowPrefabTag;
		this.childTags = childTags;
		this.result = result;
		selectRow = -1;

		circular = windowPrefabTag.circularList[(int)ListAndCharaSelectWindow.ListIndex.ItemCircularList];
		panels = new UIAreaItemPanelRadioButton[] {
			windowPrefabTag.areaItemPanelList[(int)ListAndCharaSelectWindow.ListIndex.AreaItem02ItemListP0],
			windowPrefabTag.areaItemPanelList[(int)ListAndCharaSelectWindow.ListIndex.AreaItem02ItemListP1],
		};
		panelPage = new int[panels.Length];
		foreach (UIAreaItemPanelRadioButton panel in panels) {
			panel.CreateListItemsOpt();
			panel.activeScriptWithMethodToInvoke = this;
			panel.activeMethodToInvoke = "ActiveItemItem";
			panel.twiceTapScriptWithMethodToInvoke = this;
			panel.twiceTapMethodToInvoke = "TwiceTapItem";
		}
		circular.SetDelegateWhenMoveForward(OnChangePage);
		circular.SetDelegateWhenMoveBack(OnChangePage);
		circular.SetUICommonSpecification09(pageCountMngr);

		// The arrows keep their method and now send it to this list.
		PrefabChildTag listTag = GetChild(ListAndCharaSelectWindow.ListIndex.Child02ItemList);
		GameObject arrows = listTag.otherGameObjectList[(int)ListAndCharaSelectWindow.Child02ItemListIndex.NextBackObj];
		foreach (UIButtonInvoke invoke in arrows.GetComponentsInChildren<UIButtonInvoke>(true)) {
			UIButtonInvoke.SetInvokeParameter(invoke, this, invoke.methodToInvoke);
		}
	}

	/// <summary>
	/// The member's list (items, spells, skills). The party select (party) is not the list's to
	/// drive: the command menu opens it once a row is decided.
	/// </summary>
	public void InitListItemArea(BattlePartySelect party)
	{
		SetListItemArea();
	}

	/// <summary>The description shows the row chosen (empty for none).</summary>
	public void InitDescriptionArea()
	{
		ListDataOne row = GetSelectData();
		SetDescriptionText((row != null) ? GetDescription(row) : string.Empty);
		SetDescription2(GetChild(ListAndCharaSelectWindow.ListIndex.Child06Desc2).textList[(int)ListAndCharaSelectWindow.Child06Desc2Index.TextLabel]);
	}

	/// <summary>The use button calls this list; it takes a press only while a usable row is chosen.</summary>
	public void InitButtons(BattleListButtons listButtons)
	{
		buttons = listButtons;
		buttons.SetUseButton(this, "PressUse", UseButtonMsgNo);
		ListDataOne row = GetSelectData();
		buttons.EnableUseButton(row != null && IsUseable(row));
	}

	/// <summary>The list's pages are made and the first is shown, with the title and the page counter.</summary>
	protected void SetListItemArea()
	{
		listPageData = MakeListPageData();
		listPage = CreateListPage();
		listPage.guiWindow = labelWindow;
		int pageNum = (listPageData != null) ? listPageData.totalPageNum : 0;
		selectRow = -1;

		circular.SetPhysicalPageNum(panels.Length);
		circular.SetLogicalPageNum(pageNum);
		circular.ResetPageManager(true, true);
		for (int i = 0; i < panelPage.Length; i++) {
			panelPage[i] = -1;
		}
		circular.InitPageNum(null, PageCounter.PageNumberDisp.Auto);
		circular.RestartInitialPanel();
		ShowPage(circular.currentPhysicalPanelIndex, 0);

		PrefabChildTag listTag = GetChild(ListAndCharaSelectWindow.ListIndex.Child02ItemList);
		listTag.otherGameObjectList[(int)ListAndCharaSelectWindow.Child02ItemListIndex.NextBackObj].SetActive(pageNum > 1);
		UILabel who = listTag.textList[(int)ListAndCharaSelectWindow.Child02ItemListIndex.TextLabel];
		who.text = GUIUtility3.IsPlayerIndex(order) ? GUIUtility3.GetNameByOrder(order) : string.Empty;
		labelWindow.SetLabelTextListAndChara(listTag.textList[(int)ListAndCharaSelectWindow.Child02ItemListIndex.TextTitle], TitleMsgNo);
		UILabel noItem = listTag.textList[(int)ListAndCharaSelectWindow.Child02ItemListIndex.TextNoItem];
		if (ValidAreaItemNum <= 0) {
			labelWindow.SetTagStringListAndChara(noItem, 0, who.text);
			labelWindow.SetLabelTextListAndChara(noItem, NoItemMsgNo);
		}
		else {
			noItem.text = string.Empty;
		}
		BattleDebug.Log(string.Format("list {0}: party place {1}, {2} rows, {3} pages", GetType().Name, order, ValidAreaItemNum, pageNum));
	}

	//-------------------------------------------------------------- what the window shows
	/// <summary>The description and use-button part slides in (true) or out.</summary>
	public void ShowWhat(bool sw)
	{
		TweenPlayBase play = windowTag.tweenSpecialPlayList[(int)ListAndCharaSelectWindow.ListIndex.TweenSPDescAndButton];
		if (sw) {
			play.PlayForward();
		}
		else {
			play.PlayReverse();
		}
	}

	public void ShowDescriptionWindow(bool forward)
	{
		PrefabChildTag desc = GetChild(ListAndCharaSelectWindow.ListIndex.Child03Desc);
		desc.tweenList[(int)ListAndCharaSelectWindow.Child03DescIndex.MoveTween].Play(forward);
	}

	/// <summary>The page of the list physical page index shows; null when it shows none.</summary>
	public ListPageOne GetListPageOne(int index)
	{
		if (listPageData == null || index < 0 || panelPage.Length <= index) {
			return null;
		}
		return listPageData.GetPage(panelPage[index]);
	}

	/// <summary>The pages' twice-tap latches drop, so a row can be decided again.</summary>
	public void TwichInfoClear()
	{
		foreach (UIAreaItemPanelRadioButton panel in panels) {
			panel.ResetAlreadyTwiceTaped();
		}
	}

	/// <summary>The page turned (the circular list's move): the new page is shown and no row is chosen.</summary>
	void OnChangePage(int oldPage, int totalPage, int physicalIndex, int logicalIndex)
	{
		ShowPage(physicalIndex, logicalIndex);
		BattleDebug.Log(string.Format("list {0}: page {1}/{2}", GetType().Name, logicalIndex + 1, totalPage));
	}

	void ShowPage(int physicalIndex, int logicalIndex)
	{
		if (physicalIndex < 0 || panels.Length <= physicalIndex) {
			return;
		}
		panelPage[physicalIndex] = logicalIndex;
		UIAreaItemPanelRadioButton panel = panels[physicalIndex];
		panel.ResetNowTouchButtonFromOutside();
		// The rows are shared by the lists: each starts plain (no icon, the view's colour), and the
		// list's page shows what its rows have.
		foreach (UIRadioButton button in panel.listItems) {
			ListItemTag tag = button.GetComponent<ListItemTag>();
			if (tag == null) {
				continue;
			}
			foreach (UISprite sprite in tag.spriteList) {
				sprite.enabled = false;
				sprite.color = Color.white;
			}
			foreach (UILabel label in tag.textList) {
				label.color = Color.white;
			}
		}
		listPage.SetUIAreaItemPanelFromListPageData(panel, listPageData, logicalIndex);
		selectRow = -1;
		SetDescriptionText(string.Empty);
		if (buttons != null) {
			buttons.EnableUseButton(false);
		}
	}

	void SetDescriptionText(string text)
	{
		PrefabChildTag desc = GetChild(ListAndCharaSelectWindow.ListIndex.Child03Desc);
		desc.textList[(int)ListAndCharaSelectWindow.Child03DescIndex.TextLabel].text = text;
	}

	PrefabChildTag GetChild(ListAndCharaSelectWindow.ListIndex index)
	{
		return childTags[(int)index];
	}

	/// <summary>Chooses a row of the page shown, as a touch on it would.</summary>
	protected void SelectRow(int row)
	{
		int physical = circular.currentPhysicalPanelIndex;
		if (physical < 0 || panels.Length <= physical || row < 0 || panels[physical].listItems.Length <= row) {
			return;
		}
		panels[physical].SetNowTouchButtonFromOutside(row);
		ActiveItemItem();
	}

	/// <summary>Shows the member's MP now and at most in label (the second description line of spells and skills).</summary>
	protected void SetMpText(UILabel label)
	{
		if (!GUIUtility3.IsPlayerIndex(order)) {
			label.text = string.Empty;
			return;
		}
		int unit_id = GUIUtility3.GetUnitIDByOrder(order);
		CUserData user = dq_main.SaveData.UserData;
		labelWindow.SetTagValueListAndChara(label, 0, user.GetMp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW));
		labelWindow.SetTagValueListAndChara(label, 1, user.GetMp(unit_id, GETUSER_PARAM.GETUSER_PARAM_MAX));
		labelWindow.SetLabelTextListAndChara(label, MSG_MP);
	}

	/// <summary>The row chosen on the page shown; null for none.</summary>
	protected ListDataOne GetSelectData()
	{
		int physical = circular.currentPhysicalPanelIndex;
		ListPageOne page = GetListPageOne(physical);
		return (page != null && selectRow >= 0) ? page.GetData(selectRow) : null;
	}

	//-------------------------------------------------------------- touches and buttons
	/// <summary>A row was touched: the result, the description and the use button follow it.</summary>
	void ActiveItemItem()
	{
		if (result.IsDecide) {
			return;
		}
		int physical = circular.currentPhysicalPanelIndex;
		if (physical < 0 || panels.Length <= physical) {
			return;
		}
		selectRow = panels[physical].selectBtnIndex;
		ListDataOne row = GetSelectData();
		if (row == null) {
			return;
		}
		SetResult(row);
		SetDescriptionText(GetDescription(row));
		if (buttons != null) {
			buttons.EnableUseButton(IsUseable(row));
		}
		ShowDescriptionWindow(true);
		BattleDebug.Log(string.Format("list {0}: row {1} ({2}){3}", GetType().Name, selectRow, row.item_no, IsUseable(row) ? string.Empty : " cannot be used"));
	}

	/// <summary>A row was touched a second time: as the use button.</summary>
	void TwiceTapItem()
	{
		PressUse();
	}

	/// <summary>The use button: a usable row chosen is decided and the command menu is told.</summary>
	void PressUse()
	{
		ListDataOne row = GetSelectData();
		if (result.IsDecide || row == null || !IsUseable(row)) {
			return;
		}
		result.IsDecide = true;
		BattleDebug.Log(string.Format("list {0}: row {1} ({2}) decided", GetType().Name, selectRow, row.item_no));
		BattleCommandMenuSkill menu = StateFlowBaseTemplate<BattleCommandMenuSkill, BattleCommandMenuSkillStatus>.Get();
		if (menu != null) {
			menu.WhenDecideListItem();
		}
	}

	void PressNextPage()
	{
		if (!result.IsDecide) {
			circular.MoveForward(false);
		}
	}

	void PressBackPage()
	{
		if (!result.IsDecide) {
			circular.MoveBack(false);
		}
	}
}
