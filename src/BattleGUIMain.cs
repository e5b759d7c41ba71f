using UnityEngine;

/// <summary>
/// The battle's interface. Its object carries the after-battle flow and the battle's panels (the
/// resident views NGUI/Battle/... and NGUI/BattleCommon/..., switched by BattleUIPanelManager).
/// While the party chooses, it shows the top commands (fight or run), then for each member its
/// commands and, for an attack, the monsters to aim at; the buttons give the choices to battle_cmd.
/// Its list commands (spells, items, skills, tactics) open the member's list in
/// ListAndCharaSelectWindow, run by BattleCommandMenuSkill.
/// After a win it runs the level-ups (one message each, taken from btl_playdata's queue).
/// </summary>
public class BattleGUIMain : MonoBehaviour
{
	/// <summary>The views, in BattleUIPanelManager.BattlePanelIndex order.</summary>
	static readonly string[] PANEL_PREFAB = {
		"NGUI/Battle/BattleTop_New",
		"NGUI/BattleCommon/CommandSelect_New",
		"NGUI/Battle/BattleMonstrSelector",
		"NGUI/Battle/MosterNameWindow",
		"NGUI/Battle/Who",
		"NGUI/BattleCommon/ListAndCharaSelect2",
	};

	const int TARGET_BUTTON_NUM = 8;

	static BattleGUIMain s_instance;

	/// <summary>The battle's interface; its object is made the first time it is asked for.</summary>
	public static BattleGUIMain Instance
	{
		get {
			if (s_instance == null) {
				GameObject go = new GameObject("BattleGUIMain");
				s_instance = go.AddComponent<BattleGUIMain>();
			}
			return s_instance;
		}
	}

	BattleUIPanelManager panelManager;
	GameObject[] panels = new GameObject[PANEL_PREFAB.Length];
	/// <summary>The scene ids of the monsters the target buttons stand for.</summary>
	int[] targetScene = new int[TARGET_BUTTON_NUM];
	/// <summary>The action waiting for its target (NULL: none is).</summary>
	ACTION_LIST_E pendingAction = ACTION_LIST_E.NULL;
	/// <summary>The item the action waiting comes from (0: none) and its place in the member's items.</summary>
	short pendingItem;
	int pendingItemPos = -1;

	bool started;
	int turn;
	bool levelUpStarted;
	bool statusShown;

	void OnDestroy()
	{
		if (s_instance == this) {
			s_instance = null;
		}
	}

	/// <summary>
	/// The battle starts: the after-battle flow starts over, and the panels are made (once) from
	/// the resident views, their buttons sending to this object.
	/// </summary>
	public void GUIStart()
	{
		started = true;
		turn = 0;
		levelUpStarted = false;
		pendingAction = ACTION_LIST_E.NULL;
		AfterBattle after = StateFlowBaseTemplate<AfterBattle, AfterBattleStatus>.Get();
		if (after == null) {
			after = gameObject.AddComponent<AfterBattle>();
		}
		after.Begin();
		CreatePanels();
		Debug.Log("[battle] gui start");
	}

	void CreatePanels()
	{
		if (panelManager != null) {
			return;
		}
		panelManager = gameObject.AddComponent<BattleUIPanelManager>();
		panelManager.panelList = new UIPanel[PANEL_PREFAB.Length];
		for (int i = 0; i < PANEL_PREFAB.Length; i++) {
			if (i == (int)BattleUIPanelManager.BattlePanelIndex.ListAndCharaSelect) {
				panels[i] = CreateListAndCharaSelect();
				panelManager.panelList[i] = (panels[i] != null) ? panels[i].GetComponent<UIPanel>() : null;
				continue;
			}
			GameObject prefab = NGUIResource.Instance != null ? NGUIResource.Instance.GetPrefabResource(PANEL_PREFAB[i]) : null;
			if (prefab == null) {
				continue;
			}
			GameObject go = (GameObject)Object.Instantiate(prefab);
			go.name = prefab.name;
			go.transform.parent = transform;
			foreach (UIButtonInvoke button in go.GetComponentsInChildren<UIButtonInvoke>(true)) {
				if (button.scriptWithMethodToInvoke == null) {
					UIButtonInvoke.SetInvokeParameter(button, this, button.methodToInvoke);
				}
			}
			panels[i] = go;
			panelManager.panelList[i] = go.GetComponent<UIPanel>();
			go.SetActive(false);
		}
		SetLabel(BattleUIPanelManager.BattlePanelIndex.CommandSelect, "Attack", action_name.GetActionNameEx(ACTION_LIST_E.ATTACK));
		SetLabel(BattleUIPanelManager.BattlePanelIndex.CommandSelect, "Guard", action_name.GetActionNameEx(ACTION_LIST_E.GUARD));
	}

	/// <summary>
	/// The list-command menu (BattleCommandMenuSkill) and its window (ListAndCharaSelectWindow, view
	/// BattleCommon/ListAndCharaSelect2, resident) with its lists, buttons and party select, each on
	/// its own object; the window's view is created at once and hidden. Returns the view (null when
	/// it is not loaded).
	/// </summary>
	GameObject CreateListAndCharaSelect()
	{
		GameObject host = new GameObject("ListAndCharaSelect");
		host.transform.parent = transform;
		BattleCommandMenuSkill menu = host.AddComponent<BattleCommandMenuSkill>();
		GameObject windowObj = new GameObject("Window");
		windowObj.transform.parent = host.transform;
		ListAndCharaSelectWindow window = windowObj.AddComponent<ListAndCharaSelectWindow>();
		window._toolList = AddPart<BattleToolList>(host, "ToolList");
		window._magicList = AddPart<BattleMagicList>(host, "MagicList");
		window._skillList = AddPart<BattleSkillList>(host, "SkillList");
		window._strategyList = AddPart<BattleStrategyList>(host, "StrategyList");
		window._nullList = AddPart<BattleNullList>(host, "NullList");
		window._buttons = AddPart<BattleListButtons>(host, "Buttons");
		window._partySelect = AddPart<BattlePartySelect>(host, "PartySelect");
		menu.listAndChara = window;
		window.windowPrefabFilename = "BattleCommon/ListAndCharaSelect2";
		window.UpdateRealWindowPrefabFilename();
		window.Load();
		if (!window.IsLoaded) {
			return null;
		}
		window.CreateStart();
		window.windowInstance.SetActive(false);
		return window.windowInstance;
	}

	static T AddPart<T>(GameObject host, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = host.transform;
		return go.AddComponent<T>();
	}

	void SetLabel(BattleUIPanelManager.BattlePanelIndex panel, string path, string text)
	{
		GameObject go = panels[(int)panel];
		Transform t = go != null ? go.transform.Find(path) : null;
		UILabel label = t != null ? t.GetComponent<UILabel>() : null;
		if (label != null) {
			label.text = text;
		}
	}

	void ShowChild(BattleUIPanelManager.BattlePanelIndex panel, string path, bool on)
	{
		GameObject go = panels[(int)panel];
		Transform t = go != null ? go.transform.Find(path) : null;
		if (t != null) {
			t.gameObject.SetActive(on);
		}
	}

	void ShowPanel(BattleUIPanelManager.BattlePanelIndex panel, bool on)
	{
		if (panels[(int)panel] != null && panels[(int)panel].activeSelf != on) {
			panelManager.EnableBattlePanel(panel, on);
		}
	}

	/// <summary>Shows the panels the command input is at (none while the round is shown).</summary>
	void Update()
	{
		if (!started || panelManager == null) {
			return;
		}
		bool input = dq_battle.btlMainInfo.progress == 21 && !dq_battle.btlMainInfo.cmd_turn_end;
		battle_cmd.CBattleCmdMan man = battle_cmd.DQCmdBattleMan;
		BTL_CHARA_INFO member = man.GetNowMember();
		bool top = input && man.top == battle_cmd.TOP_COMMAND.NONE;
		bool choosing = input && member != null;
		bool target = choosing && pendingAction != ACTION_LIST_E.NULL;
		BattleCommandMenuSkill listMenu = StateFlowBaseTemplate<BattleCommandMenuSkill, BattleCommandMenuSkillStatus>.Get();
		bool list = choosing && listMenu != null && listMenu.IsOpen();
		if (input) {
			UpdateMonsterNames();
		}
		if (choosing) {
			SetLabel(BattleUIPanelManager.BattlePanelIndex.Who, "Name", dq_main.SaveData.UserData.GetName(member.scene_id));
		}
		ShowPanel(BattleUIPanelManager.BattlePanelIndex.BattleTop, top);
		ShowPanel(BattleUIPanelManager.BattlePanelIndex.MonsterName, top || (choosing && !target));
		ShowPanel(BattleUIPanelManager.BattlePanelIndex.CommandSelect, choosing && !target && !list);
		ShowPanel(BattleUIPanelManager.BattlePanelIndex.Who, choosing);
		ShowPanel(BattleUIPanelManager.BattlePanelIndex.MonsterSelector, target);
	}

	/// <summary>Each monster group's name and how many stand; the target buttons of the monsters standing.</summary>
	void UpdateMonsterNames()
	{
		BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[CBattleCharaMan.CHARA_INFO_MAX];
		for (int g = 0; g < 4; g++) {
			int num = dq_battle.btlChrMan.ChooseGroup((GROUP_ID)(2 + g), list, list.Length, true, false, false, -1, false);
			string name = string.Empty;
			if (num > 0) {
				btl_mess.GetBtlCharaName(list[0].unit_id, out name, GROUP_ABSID.MONSTER);
				name = name + " " + num;
			}
			SetLabel(BattleUIPanelManager.BattlePanelIndex.MonsterName, "Group" + g, name);
		}
		int n = dq_battle.btlChrMan.ChooseSide(GROUP_ABSID.MONSTER, list, list.Length, true, false, false, -1, false);
		for (int i = 0; i < TARGET_BUTTON_NUM; i++) {
			bool on = i < n;
			targetScene[i] = on ? list[i].scene_id : -1;
			ShowChild(BattleUIPanelManager.BattlePanelIndex.MonsterSelector, "Target" + i, on);
			if (on) {
				string name;
				btl_mess.GetBtlCharaName(list[i].unit_id, out name, GROUP_ABSID.MONSTER);
				SetLabel(BattleUIPanelManager.BattlePanelIndex.MonsterSelector, "Target" + i, name);
			}
		}
	}

	// ---- The buttons ----

	void PressFight()
	{
		battle_cmd.SelectFight();
	}

	void PressRun()
	{
		battle_cmd.SelectEscape();
	}

	/// <summary>Attack: the target is chosen next.</summary>
	void PressAttack()
	{
		pendingAction = ACTION_LIST_E.ATTACK;
	}

	void PressGuard()
	{
		pendingAction = ACTION_LIST_E.NULL;
		BTL_CHARA_INFO member = battle_cmd.DQCmdBattleMan.GetNowMember();
		battle_cmd.SetCommand(ACTION_LIST_E.GUARD, member != null ? member.scene_id : -1);
	}

	/// <summary>Back: out of the target choice, or to the member before (from the first: to the top commands).</summary>
	void PressBack()
	{
		if (pendingAction != ACTION_LIST_E.NULL) {
			pendingAction = ACTION_LIST_E.NULL;
			battle_cmd.SetNowSelectEnemy(-1);
			return;
		}
		battle_cmd.BackCommand();
	}

	void PressTarget(int i)
	{
		int scene_id = targetScene[i];
		if (scene_id < 0 || pendingAction == ACTION_LIST_E.NULL) {
			return;
		}
		battle_cmd.SetNowSelectEnemy(scene_id - CBattleCharaMan.SCENE_ID_MONSTER);
		SetTargetCommand(scene_id);
		pendingAction = ACTION_LIST_E.NULL;
	}

	/// <summary>The action waiting for its target goes to battle_cmd aimed at scene_id (with its item, when it is the item's action).</summary>
	void SetTargetCommand(int scene_id)
	{
		if (pendingItem > 0 && itemdata.GetActionBattleID(pendingItem) == (int)pendingAction) {
			battle_cmd.SetCommandItem(pendingItem, pendingItemPos, pendingAction, scene_id);
		}
		else {
			battle_cmd.SetCommand(pendingAction, scene_id);
		}
		pendingItem = 0;
		pendingItemPos = -1;
	}

	/// <summary>
	/// A list command's action aimed at a monster: the monster selector shows and its choice gives
	/// the command (item_no: the item it comes from, 0 for none, at place item_pos of the member's items).
	/// </summary>
	public void SetPendingAction(ACTION_LIST_E act_id, short item_no, int item_pos)
	{
		pendingAction = act_id;
		pendingItem = item_no;
		pendingItemPos = item_pos;
	}

	// The list commands open the member's list (BattleCommandMenuSkill).
	void PressTools() { OpenListCommand(BattleCommand.Tools); }
	void PressSpell() { OpenListCommand(BattleCommand.Spell); }
	void PressAbility() { OpenListCommand(BattleCommand.Ability); }
	void PressStrategy() { OpenListCommand(BattleCommand.Strategy); }

	void OpenListCommand(BattleCommand cmd)
	{
		BTL_CHARA_INFO member = battle_cmd.DQCmdBattleMan.GetNowMember();
		BattleCommandMenuSkill menu = StateFlowBaseTemplate<BattleCommandMenuSkill, BattleCommandMenuSkillStatus>.Get();
		if (member == null || menu == null || pendingAction != ACTION_LIST_E.NULL) {
			return;
		}
		menu.Open(cmd, member);
	}

	void PressTarget0() { PressTarget(0); }
	void PressTarget1() { PressTarget(1); }
	void PressTarget2() { PressTarget(2); }
	void PressTarget3() { PressTarget(3); }
	void PressTarget4() { PressTarget(4); }
	void PressTarget5() { PressTarget(5); }
	void PressTarget6() { PressTarget(6); }
	void PressTarget7() { PressTarget(7); }

	// ---- Rounds and level-ups ----

	/// <summary>A new round's commands are asked for.</summary>
	public void GoNextTurn()
	{
		turn++;
		pendingAction = ACTION_LIST_E.NULL;
		Debug.Log("[battle] round " + turn + ": choose commands");
	}

	public int GetTurn()
	{
		return turn;
	}

	/// <summary>The party's status window shows the members' numbers.</summary>
	public void UpdateStatus()
	{
		statusShown = true;
	}

	/// <summary>Starts the level-ups (once a battle): a message for each member that went up.</summary>
	public void LevelUpStart()
	{
		if (levelUpStarted) {
			return;
		}
		levelUpStarted = true;
		for (LVUP_INFO lv = btl_playdata.PopLvUpInfo(); lv.unit_id >= 0; lv = btl_playdata.PopLvUpInfo()) {
			dq_battle.BtlMess.MakeMsgLevelUp(lv);
		}
	}

	/// <summary>True once the level-ups are shown (their messages are over).</summary>
	public bool IsLevelUpFlowEnd()
	{
		return levelUpStarted && dq_battle.BtlMess.CheckAllEnd();
	}
}
