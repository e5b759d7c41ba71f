using UnityEngine;

/// <summary>
/// The battle record's screen (view NGUI/Field/RecordOfBattle/RecordOfBattleUI, with
/// FieldRecordOfBattle on the same root). It loads its windows, then shows the top page (the
/// counters of the save), from which the item list (items obtained by category), the monster
/// part (CtrlRecordOfBattleMonsterList) and the recipe note open. Back returns to the top page;
/// back on the top page and close end the screen.
/// </summary>
public class RecordOfBattleUI : StateFlowBaseTemplate<RecordOfBattleUI, eRecordOfBattleUIStatus>
{
	/// <summary>A category's subtitle is message 61860 + 2 * category, its count the message after it.</summary>
	private const int MSG_ITEM_CATEGORY_HEAD = 61860;

	public RecordOfBattleTopWindow topWindow;
	public RecordOfBattleItemListWindow itemListWindow;
	public RecordOfBattleMonsterListTopWindow monsterListTopWindow;
	public RecordOfBattleMonsterDetailWindow monsterDetailWindow;
	public RecordOfBattleHabitatListWindow habitatListWindow;
	public RecordOfBattleLineageListWindow lineageListWindow;
	public AlchemyPotRecipeWindow recipeNoteWindow;
	public FieldBackCloseButtonWindow backCloseBtn;

	private CtrlRecordOfBattleMonsterList ctrlMonsterList;

	/// <summary>The item whose description the item list shows (0 for none).</summary>
	private int descriptionItem;

	/// <summary>True when the screen ends by close (the whole menu closes), false by back.</summary>
	private bool isClose;

	/// <summary>Finds the object at path under root (an error when the view lacks it).</summary>
	public static void FindObject(ref GameObject obj, Transform root, string path)
	{
		Transform trs = root.Find(path);
		if (trs == null) {
			Debug.LogError("RecordOfBattleUI: no object " + path + " under " + root.name);
			obj = null;
			return;
		}
		obj = trs.gameObject;
	}

	void Awake()
	{
		InitInstance(this);
	}

	void Start()
	{
		currentStatus = eRecordOfBattleUIStatus.Init;
		updateStatus = true;
	}

	private RecordOfBattleListWindowBase[] GetListWindows()
	{
		return new RecordOfBattleListWindowBase[]
		{
			topWindow, itemListWindow, monsterListTopWindow, monsterDetailWindow, habitatListWindow, lineageListWindow,
		};
	}

	protected override void UpdateStatus()
	{
		switch (currentStatus) {
		case eRecordOfBattleUIStatus.Init:
			SetNextStatus(eRecordOfBattleUIStatus.Load);
			break;
		case eRecordOfBattleUIStatus.Load:
			foreach (RecordOfBattleListWindowBase window in GetListWindows()) {
				window.Load();
			}
			recipeNoteWindow.Load();
			backCloseBtn.Load();
			SetNextStatus(eRecordOfBattleUIStatus.Create);
			break;
		case eRecordOfBattleUIStatus.Create:
			UpdateCreate();
			break;
		case eRecordOfBattleUIStatus.Setup:
			// The windows' parts have started (their first frame); they wait hidden until opened.
			foreach (RecordOfBattleListWindowBase window in GetListWindows()) {
				window.windowInstance.SetActive(false);
			}
			recipeNoteWindow.windowInstance.SetActive(false);
			SetNextStatus(eRecordOfBattleUIStatus.InitTop);
			break;
		case eRecordOfBattleUIStatus.InitTop:
			FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
			OpenWindow(topWindow);
			backCloseBtn.MoveWindow(true);
			SetNextStatus(eRecordOfBattleUIStatus.UpdateTop);
			break;
		case eRecordOfBattleUIStatus.UpdateTop:
			UpdateTop();
			break;
		case eRecordOfBattleUIStatus.InitItemList:
			InitItemList();
			SetNextStatus(eRecordOfBattleUIStatus.UpdateItemList);
			break;
		case eRecordOfBattleUIStatus.UpdateItemList:
			UpdateItemList();
			break;
		case eRecordOfBattleUIStatus.InitMonsterList:
			ctrlMonsterList.InitCommand();
			SetNextStatus(eRecordOfBattleUIStatus.UpdateMonsterList);
			break;
		case eRecordOfBattleUIStatus.UpdateMonsterList:
			TakeBackCloseButton();
			eRecordOfBattleUIStatus next = ctrlMonsterList.UpdateCommand();
			if (next != eRecordOfBattleUIStatus.None) {
				if (next == eRecordOfBattleUIStatus.Close) {
					ctrlMonsterList.TermCommand();
					isClose = true;
				}
				SetNextStatus(next);
			}
			break;
		case eRecordOfBattleUIStatus.InitRecipeNote:
			FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
			recipeNoteWindow.Open();
			SetNextStatus(eRecordOfBattleUIStatus.UpdateRecipeNote);
			break;
		case eRecordOfBattleUIStatus.UpdateRecipeNote:
			if (UpdateCommonButton()) {
				recipeNoteWindow.Close();
			}
			break;
		case eRecordOfBattleUIStatus.Close:
			backCloseBtn.MoveWindow(false);
			SetNextStatus(eRecordOfBattleUIStatus.Term);
			break;
		case eRecordOfBattleUIStatus.Term:
			UIDebug.Log("RecordOfBattleUI: " + (isClose ? "close" : "back"));
			FieldRecordOfBattle.Get().Exit(isClose);
			updateStatus = false;
			Destroy(gameObject);
			break;
		}
		ChangeNextStatus();
	}

	/// <summary>Creates and sets up the windows once all have loaded; they run a frame before the top page opens.</summary>
	private void UpdateCreate()
	{
		foreach (RecordOfBattleListWindowBase window in GetListWindows()) {
			if (!window.IsLoaded) {
				return;
			}
		}
		if (!recipeNoteWindow.IsLoaded || !backCloseBtn.IsLoaded) {
			return;
		}
		foreach (RecordOfBattleListWindowBase window in GetListWindows()) {
			window.CreateStart();
			window.Init();
		}
		recipeNoteWindow.CreateStart();
		backCloseBtn.CreateStart();
		ctrlMonsterList = new CtrlRecordOfBattleMonsterList(monsterListTopWindow, monsterDetailWindow, habitatListWindow, lineageListWindow);
		SetNextStatus(eRecordOfBattleUIStatus.Setup);
	}

	/// <summary>The top page: its buttons lead on; back and close end the screen.</summary>
	private void UpdateTop()
	{
		TakeBackCloseButton();
		PressCommonButton common = FieldRecordOfBattle.Get().PressBtn;
		if (common != PressCommonButton.None) {
			isClose = (common == PressCommonButton.Close);
			CloseWindow(topWindow);
			SetNextStatus(eRecordOfBattleUIStatus.Close);
			return;
		}
		switch (topWindow.PressBtn) {
		case nsRecordOfBattle.TopMenuPressBtnc.ItemList:
			CloseWindow(topWindow);
			SetNextStatus(eRecordOfBattleUIStatus.InitItemList);
			break;
		case nsRecordOfBattle.TopMenuPressBtnc.MonsterList:
			CloseWindow(topWindow);
			SetNextStatus(eRecordOfBattleUIStatus.InitMonsterList);
			break;
		case nsRecordOfBattle.TopMenuPressBtnc.RecipeNote:
			CloseWindow(topWindow);
			SetNextStatus(eRecordOfBattleUIStatus.InitRecipeNote);
			break;
		}
	}

	/// <summary>The item list opens on all items, with each category's count and completion star.</summary>
	private void InitItemList()
	{
		FieldRecordOfBattle.Get().PressBtn = PressCommonButton.None;
		OpenWindow(itemListWindow);
		itemListWindow.SetItemCollectionDispNum();
		itemListWindow.EnableDispCompletionStar();
		itemListWindow.SetSortMode(C_LISTMENU.MSORT.ID);
		SelectItemCategory(0);
		itemListWindow.OpenItemList();
	}

	/// <summary>Shows the items obtained of one category.</summary>
	private void SelectItemCategory(int category)
	{
		int msgId = MSG_ITEM_CATEGORY_HEAD + category * 2;
		string name = MessageManager.GetCommonMsgBody(msgId, true);
		itemListWindow.SelectedCategory = category;
		itemListWindow.SetListType(category);
		itemListWindow.SetSelectCategory(name, msgId, category);
		itemListWindow.SetSubTitleWindow(name, msgId);
		itemListWindow.EnableDispCompletionStarSelect(category);
		itemListWindow.SetItemCollecttionList();
		itemListWindow.CloseItemDesctiption();
		descriptionItem = 0;
	}

	/// <summary>Categories, the sort and the description of the item chosen; back returns to the top page.</summary>
	private void UpdateItemList()
	{
		if (UpdateCommonButton()) {
			itemListWindow.CloseItemList();
			CloseWindow(itemListWindow);
			return;
		}
		nsRecordOfBattle.ItemListPressBtnc press = itemListWindow.PressBtn;
		if (press == nsRecordOfBattle.ItemListPressBtnc.Sort) {
			item_collection.ITEM_COLLECTION_MODE mode = item_collection.item_c_mode;
			itemListWindow.SetSortMode((C_LISTMENU.MSORT)(((int)mode.m_sort + 1) % (int)C_LISTMENU.MSORT.NUM));
			itemListWindow.SortedItem();
			itemListWindow.SetItemCollecttionList();
			itemListWindow.PressBtn = nsRecordOfBattle.ItemListPressBtnc.None;
		}
		else if (press != nsRecordOfBattle.ItemListPressBtnc.None) {
			SelectItemCategory((int)press - (int)nsRecordOfBattle.ItemListPressBtnc.All);
			itemListWindow.PressBtn = nsRecordOfBattle.ItemListPressBtnc.None;
		}
		else if (item_collection.item_c_mode.p_collected_num[itemListWindow.SelectedCategory] > 0) {
			int item = itemListWindow.GetItemCursorOn();
			if (item != descriptionItem) {
				descriptionItem = item;
				itemListWindow.SetItemDescriptionLabel();
			}
		}
	}

	/// <summary>Back returns to the top page, close ends the screen; true when either was pressed.</summary>
	private bool UpdateCommonButton()
	{
		TakeBackCloseButton();
		PressCommonButton common = FieldRecordOfBattle.Get().PressBtn;
		if (common == PressCommonButton.Back) {
			SetNextStatus(eRecordOfBattleUIStatus.InitTop);
			return true;
		}
		if (common == PressCommonButton.Close) {
			isClose = true;
			SetNextStatus(eRecordOfBattleUIStatus.Close);
			return true;
		}
		return false;
	}

	/// <summary>The record's own back/close window passes its press on as the common buttons (once).</summary>
	private void TakeBackCloseButton()
	{
		if (backCloseBtn.PressBtn == nameShop.ePressCmnBtn.Back) {
			FieldRecordOfBattle.Get().BackButton();
		}
		else if (backCloseBtn.PressBtn == nameShop.ePressCmnBtn.Close) {
			FieldRecordOfBattle.Get().CloseButton();
		}
		else {
			return;
		}
		backCloseBtn.MoveWindow(true);
	}

	private static void OpenWindow(RecordOfBattleListWindowBase window)
	{
		window.windowInstance.SetActive(true);
		window.Open();
	}

	private static void CloseWindow(RecordOfBattleListWindowBase window)
	{
		window.Close();
		window.windowInstance.SetActive(false);
	}
}
