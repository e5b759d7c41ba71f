/// <summary>
/// The field menu's item screen as the item commands (fldcmd_item) see it: its item list window
/// (commonItem), the party window items are used on (partySelect), and the times the screen
/// steps aside for an event a command starts (a talk, the world map) and comes back. The item
/// commands themselves run on the command side.
/// </summary>
public class FieldTool : StateFieldFlowBase<FieldTool, FieldToolStatus>
{
	public ListWindowBase commonItem;
	public PartySelect partySelect;

	private bool isEventDriven;
	private bool isMapEvent;

	/// <summary>The title of the item screen (common message).</summary>
	private const int TITLE_MSG_NO = 61020;

	/// <summary>The holder whose items are shown: party place 0 to 3, or the bag (4).</summary>
	public int selectedTab;
	/// <summary>The slot chosen on the page shown (-1 for none).</summary>
	private int chosenIndex = -1;
	/// <summary>
	/// The command side has left the item's command row since its command was sent (a command
	/// that plays an event first, handing over, keeps the row active meanwhile).
	/// </summary>
	private bool itemCmdLeft;

	void Awake()
	{
		InitInstance(this);
	}

	/// <summary>True while the screen has stepped aside for an event.</summary>
	public bool IsEventDriven
	{
		get { return isEventDriven; }
	}

	/// <summary>The screen steps aside for an event (hideTab: the tabs too).</summary>
	public void SetStartMenuEventDrivenBegin(bool hideTab)
	{
		isEventDriven = true;
		isMapEvent = false;
		if (commonItem != null && commonItem.IsCreateWindow) {
			commonItem.MoveWindow(false);
		}
		if (hideTab && FieldCharacterTab.Get() != null) {
			FieldCharacterTab.Get().characterTab.MoveWindow(false);
		}
		SetNextStatus(FieldToolStatus.EventDriven);
		ChangeNextStatus();
	}

	/// <summary>The screen steps aside for the world map.</summary>
	public void SetStartMenuMapEventDrivenBegin()
	{
		SetStartMenuEventDrivenBegin(true);
		isMapEvent = true;
	}

	/// <summary>The event the screen stepped aside for has begun its own window.</summary>
	public void SetStartMenuEventDrivenEnd()
	{
		isEventDriven = false;
	}

	/// <summary>The event is over: the screen comes back.</summary>
	public void SetEndMenuEventDrivenEnd()
	{
		isEventDriven = false;
		isMapEvent = false;
		ResetScreenBrightness();
		if (commonItem != null && commonItem.IsCreateWindow) {
			commonItem.MoveWindow(true);
		}
		if (FieldCharacterTab.Get() != null) {
			FieldCharacterTab.Get().characterTab.MoveWindow(true);
		}
		SetNextStatus(FieldToolStatus.WaitCommand);
		ChangeNextStatus();
	}

	/// <summary>The skill seed's points are spread on the skill-point screen.</summary>
	public void ToUseSkillSeedSecondHalf()
	{
		StrategySkillDivideUp skill = StrategySkillDivideUp.Get();
		if (skill != null) {
			skill.enableState = true;
			skill.StartMenu();
		}
	}

	//-------------------------------------------------------------- the item screen
	// The screen drives the command side's item keys (fldcmd_item) as the other screens drive
	// theirs: it writes the place chosen into a key's cursor and sends OK once that key is ready,
	// then follows the command side to the key it goes to (a question or message in the message
	// window meanwhile: input stays unlocked for it, and the screen takes no presses).

	private FieldToolItemWindow itemWindow
	{
		get { return (FieldToolItemWindow)commonItem; }
	}

	public override void StartMenu()
	{
		FieldGUIManager.GUIMenu.SetStateFlow(GetType().FullName, this, new BackMethod(BackButton), new CloseMethod(CloseButton), new BringBackMethod(BringInBack));
		Begin();
	}

	public override void Begin()
	{
		base.Begin();
		LockInputFieldFlow();
		commonItem.Load();
		oldStatus = FieldToolStatus.Idling;
		currentStatus = FieldToolStatus.Init;
		updateStatus = true;
		EnableUIPanel(true);
	}

	/// <summary>True while the screen waits for a touch (an item, a command, a tab).</summary>
	public bool IsWaitCommand()
	{
		return currentStatus == FieldToolStatus.WaitCommand;
	}

	protected override void UpdateStatus()
	{
		CMenuPartsCtrlIF ctrl = dq_menu.GetMenuCtrlIF();
		switch (currentStatus) {
		case FieldToolStatus.Init:
			if (!commonItem.IsLoaded) {
				return;
			}
			if (!commonItem.IsCreateWindow) {
				commonItem.CreateStart();
			}
			selectedTab = 0;
			chosenIndex = -1;
			SetNextStatus(FieldToolStatus.Begin);
			break;

		case FieldToolStatus.Begin:
			if (commonItem.IsCreateWindow) {
				commonItem.Init();
				commonItem.ChangeList(selectedTab);
				commonItem.SettingItemPanelDefault();
				commonItem.MoveWindowAndDisablePanel(true);
				FieldCharacterTab tab = FieldCharacterTab.Get();
				tab.characterTab.ChangeTabKind(true, true);
				tab.characterTab.Selected(selectedTab);
				tab.characterTab.SetTapCharacterTabDelegate(TapCharacterTab);
				tab.partyBag.ShowBag(true);
				tab.partyBag.SetTapCharacterTabDelegate(TapCharacterTab);
				CommonTitleBar.Get().GetBar().EnableCommonTitleBar(true);
				CommonTitleBar.Get().GetBar().SetCommonTitleBarText(TITLE_MSG_NO);
				// The main row's item command (column 0) opens the item keys.
				ctrl.GetEnvOrder("k_fld_main").pos.x = 0;
				FieldMenuCommand.Get().SendBtnCmdOK2();
				SetNextStatus(FieldToolStatus.SyncItemMain);
			}
			break;

		case FieldToolStatus.SyncItemMain:
			if (ctrl.IsActiveKeyReadyToUse("k_fld_item_main")) {
				UnlockInputFieldFlow();
				SetNextStatus(FieldToolStatus.WaitCommand);
			}
			break;

		case FieldToolStatus.SyncItemSel:
			if (ctrl.IsActiveKeyReadyToUse("k_fld_itemsel")) {
				MKEY_CTRL_ENV env = ctrl.GetEnvOrder("k_fld_itemsel");
				env.pos.x = (short)(chosenIndex % 4);
				env.pos.y = (short)(chosenIndex / 4);
				normal_cmd.item_page_no = commonItem.GetCurrentPageNo();
				FieldMenuCommand.Get().SendBtnCmdOK2();
				SetNextStatus(FieldToolStatus.SyncItemCmd);
			}
			break;

		case FieldToolStatus.SyncItemCmd:
			// The item's command row is open (an empty place leaves the command side on the list).
			if (ctrl.IsActiveKeyReadyToUse("k_fld_itemcmd") || ctrl.IsActiveKeyReadyToUse("k_fld_itemsel")) {
				SetNextStatus(FieldToolStatus.WaitCommand);
			}
			break;

		case FieldToolStatus.Action:
			UpdateAction(ctrl);
			break;
		}
		ChangeNextStatus();
	}

	/// <summary>Follows the command side through a command, to the key that asks the screen next.</summary>
	private void UpdateAction(CMenuPartsCtrlIF ctrl)
	{
		if (ctrl.GetActiveKeyName() != "k_fld_itemcmd") {
			itemCmdLeft = true;
		}
		if (ctrl.IsActiveKeyReadyToUse("k_fld_itemcmd_target_sel")) {
			itemWindow.ShowCommand(false);
			itemWindow.ShowWhoTarget(true);
			SetNextStatus(FieldToolStatus.TargetSelect);
		}
		else if (ctrl.IsActiveKeyReadyToUse("k_fld_itemcmd_transfer")) {
			itemWindow.ShowCommand(false);
			itemWindow.ShowDest(-1);
			itemWindow.ShowTo(true);
			SetNextStatus(FieldToolStatus.TransferSelect);
		}
		else if (ctrl.IsActiveKeyReadyToUse("k_field_itemcmd_transfer_possel")) {
			itemWindow.ShowTo(false);
			itemWindow.ShowDest(ctrl.GetEnvOrder("k_fld_itemcmd_transfer").pos.y);
			SetNextStatus(FieldToolStatus.TransferSlot);
		}
		else if (ctrl.IsActiveKeyReadyToUse("k_fld_item_hukuroseiri_select")) {
			itemWindow.ShowCommand(false);
			itemWindow.ShowSort(true);
			SetNextStatus(FieldToolStatus.SortSelect);
		}
		else if (ctrl.IsActiveKeyReadyToUse("k_fld_item_hukurocmd_select")) {
			// The bag's commands: its first row looks in the bag again.
			ctrl.GetEnvOrder("k_fld_item_hukurocmd_select").pos.y = (short)fldcmd_item.HUKUROCMD.SEEINBAG;
			FieldMenuCommand.Get().SendBtnCmdOK2();
		}
		else if (ctrl.IsActiveKeyReadyToUse("k_fld_main")) {
			// The command side went back to the main row: its item command opens the item keys again.
			ctrl.GetEnvOrder("k_fld_main").pos.x = 0;
			FieldMenuCommand.Get().SendBtnCmdOK2();
		}
		else if (ctrl.IsActiveKeyReadyToUse("k_fld_itemsel") || ctrl.IsActiveKeyReadyToUse("k_fld_item_main") || (itemCmdLeft && ctrl.IsActiveKeyReadyToUse("k_fld_itemcmd"))) {
			// The command has ended: the lists show what it did.
			ShowItemList();
			SetNextStatus(FieldToolStatus.WaitCommand);
		}
		else if (ctrl.IsActiveKeyReadyToUse("k_fld_itemcmd") && !dq_menu.GetMenuDriver().IsDriven() && !menu_event_table.IsRunning()) {
			// The command row took the command and stays, with nothing to play (an item whose
			// action has no data): the item stays chosen.
			SetNextStatus(FieldToolStatus.WaitCommand);
		}
	}

	/// <summary>The holder's list again, nothing chosen; the command's last message (its talk frame, the item's play) closes.</summary>
	private void ShowItemList()
	{
		if (MessageWindowManager.IsOpened()) {
			MessageWindowUtility.Close(true);
		}
		chosenIndex = -1;
		commonItem.SettingItemPanelDefault();
		commonItem.SetItemList(selectedTab);
	}

	private void TapCharacterTab(UIRadioButton obj)
	{
		if (currentStatus != FieldToolStatus.WaitCommand) {
			return;
		}
		selectedTab = obj.Data;
		// The members' tabs and the bag's are one choice: the other one lets go of its tab.
		FieldCharacterTab tab = FieldCharacterTab.Get();
		if (selectedTab == CPartyItemData.HUKURO_ID) {
			tab.characterTab.tabPanel.ResetNowTouchButtonFromOutside(true);
		}
		else {
			tab.partyBag.bagPanel.ResetNowTouchButtonFromOutside(true);
		}
		if (selectedTab == CPartyItemData.HUKURO_ID || GUIUtility3.IsPlayerIndex(selectedTab)) {
			chosenIndex = -1;
			commonItem.SettingItemPanelDefault();
			commonItem.ChangeList(selectedTab);
		}
	}

	/// <summary>An item was touched (the window tells it): the command side opens its command row.</summary>
	public void ChooseItem(int index)
	{
		if (currentStatus != FieldToolStatus.WaitCommand) {
			return;
		}
		chosenIndex = index;
		CMenuPartsCtrlIF ctrl = dq_menu.GetMenuCtrlIF();
		ctrl.GetEnvOrder("k_fld_item_main").pos.y = (short)selectedTab;
		ctrl.SetActiveKey("k_fld_itemsel", true);
		SetNextStatus(FieldToolStatus.SyncItemSel);
	}

	/// <summary>A command of the item's command row was pressed (its row).</summary>
	public void ToItemCommand(int row)
	{
		CMenuPartsCtrlIF ctrl = dq_menu.GetMenuCtrlIF();
		if (currentStatus != FieldToolStatus.WaitCommand || !ctrl.IsActiveKeyReadyToUse("k_fld_itemcmd")) {
			return;
		}
		ctrl.GetEnvOrder("k_fld_itemcmd").pos.y = (short)row;
		FieldMenuCommand.Get().SendBtnCmdOK2();
		itemCmdLeft = false;
		SetNextStatus(FieldToolStatus.Action);
	}

	/// <summary>A member was picked twice to use the item on (the window's member buttons send it).</summary>
	private void ToUseItemWithSide(int target)
	{
		if (currentStatus != FieldToolStatus.TargetSelect) {
			return;
		}
		itemWindow.ShowWhoTarget(false);
		dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_itemcmd_target_sel").pos.y = (short)target;
		FieldMenuCommand.Get().SendBtnCmdOK2();
		SetNextStatus(FieldToolStatus.Action);
	}

	/// <summary>The holder the item is handed to (party place, or the bag 4) was picked twice.</summary>
	public void ToTransferChara(int place)
	{
		if (currentStatus != FieldToolStatus.TransferSelect) {
			return;
		}
		itemWindow.ShowTo(false);
		dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_itemcmd_transfer").pos.y = (short)place;
		FieldMenuCommand.Get().SendBtnCmdOK2();
		SetNextStatus(FieldToolStatus.Action);
	}

	/// <summary>The place of the member the item goes to was picked twice.</summary>
	public void ToTransferSlot(int index)
	{
		if (currentStatus != FieldToolStatus.TransferSlot) {
			return;
		}
		MKEY_CTRL_ENV env = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_field_itemcmd_transfer_possel");
		env.pos.x = (short)(index % 4);
		env.pos.y = (short)(index / 4);
		itemWindow.ShowDest(-1);
		FieldMenuCommand.Get().SendBtnCmdOK2();
		SetNextStatus(FieldToolStatus.Action);
	}

	/// <summary>The bag's sort button: the command side's sorts open.</summary>
	public void ToSortSelect()
	{
		if (currentStatus != FieldToolStatus.WaitCommand || selectedTab != CPartyItemData.HUKURO_ID) {
			return;
		}
		chosenIndex = -1;
		dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_item_hukuroseiri_select", false);
		SetNextStatus(FieldToolStatus.Action);
	}

	/// <summary>A sort was chosen (0 kind, 1 number, 2 name): the command side asks and sorts.</summary>
	public void ToSortBag(int type)
	{
		if (currentStatus != FieldToolStatus.SortSelect) {
			return;
		}
		itemWindow.ShowSort(false);
		dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_item_hukuroseiri_select").pos.y = (short)type;
		FieldMenuCommand.Get().SendBtnCmdOK2();
		SetNextStatus(FieldToolStatus.Action);
	}

	/// <summary>
	/// Back: a choice asked goes back one step (the command side's cancel of its key); the list
	/// leaves the screen and the command side goes back to its main row.
	/// </summary>
	public override void BackButton()
	{
		switch (currentStatus) {
		case FieldToolStatus.WaitCommand:
			commonItem.MoveWindowAndDisablePanel(false);
			ResetTabs();
			currentStatus = FieldToolStatus.End;
			FieldGUIManager.GUIMenu.BackStateFlow();
			normal_cmd.ReturnFieldMainKey();
			break;
		case FieldToolStatus.TargetSelect:
			itemWindow.ShowWhoTarget(false);
			FieldMenuCommand.Get().SendBtnCmdCancel2();
			SetNextStatus(FieldToolStatus.Action);
			break;
		case FieldToolStatus.TransferSelect:
			itemWindow.ShowTo(false);
			FieldMenuCommand.Get().SendBtnCmdCancel2();
			SetNextStatus(FieldToolStatus.Action);
			break;
		case FieldToolStatus.TransferSlot:
			itemWindow.ShowDest(-1);
			FieldMenuCommand.Get().SendBtnCmdCancel2();
			SetNextStatus(FieldToolStatus.Action);
			break;
		case FieldToolStatus.SortSelect:
			itemWindow.ShowSort(false);
			FieldMenuCommand.Get().SendBtnCmdCancel2();
			SetNextStatus(FieldToolStatus.Action);
			break;
		}
	}

	private void ResetTabs()
	{
		FieldCharacterTab tab = FieldCharacterTab.Get();
		tab.characterTab.SetTapCharacterTabDelegate(null);
		tab.characterTab.ChangeTabKind(false, false);
		tab.partyBag.ShowBag(false);
	}

	protected override void Quit()
	{
		if (commonItem.IsCreateWindow) {
			commonItem.MoveWindowAndDisablePanel(false);
		}
		ResetTabs();
		currentStatus = FieldToolStatus.End;
	}

	public override void BringInBack(int type)
	{
		commonItem.MoveWindowAndDisablePanel(true);
	}
}
