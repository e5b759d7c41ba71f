using UnityEngine;

/// <summary>
/// The battle's menu of a member's list commands (items, spells, skills, tactics): it opens
/// ListAndCharaSelectWindow on the member's list and, once a row is decided (the list tells it,
/// WhenDecideListItem), finds what the action still needs from its table entry (ACTION_DATA):
/// <list type="bullet">
/// <item>one ally (direction SIDE, range ONE): the window's party select, then the member chosen;</item>
/// <item>a skill that calls companions (ISHU_NAKAMA_YOBI): the monster team buttons, then the team;</item>
/// <item>one enemy or an enemy group: the battle's monster selector (BattleGUIMain), which gives the
/// command with the monster chosen;</item>
/// <item>anything else (the member itself, the whole party, all the enemies, enemies at random): no
/// target to choose.</item>
/// </list>
/// The command then goes to battle_cmd (with the item used, for an item). A tactic is the member's
/// tactic from then on (its ai_params), and the member chooses its command again. Back steps out
/// of the target choice, or closes the list.
/// </summary>
public class BattleCommandMenuSkill : StateBattleFlowBase<BattleCommandMenuSkill, BattleCommandMenuSkillStatus>
{
	public ListAndCharaSelectWindow listAndChara;

	BattleCommand command = BattleCommand.None;
	BTL_CHARA_INFO member;
	int order = -1;
	/// <summary>The action chosen, and the item it comes from (0: none) with its place in the member's items.</summary>
	ACTION_LIST_E useAction = ACTION_LIST_E.NULL;
	short useItem;
	int useItemPos = -1;

	void Awake()
	{
		InitInstance(this);
		targetPanelIndex = new BattleUIPanelManager.BattlePanelIndex[] { BattleUIPanelManager.BattlePanelIndex.ListAndCharaSelect };
		currentStatus = BattleCommandMenuSkillStatus.Idling;
	}

	/// <summary>The menu can be opened while it is closed.</summary>
	protected override BattleCommandMenuSkillStatus GetStatusReadyToUse()
	{
		return BattleCommandMenuSkillStatus.Idling;
	}

	/// <summary>True from Open until the list has slid out.</summary>
	public bool IsOpen()
	{
		return !currentStatus.Equals(noneStatus) && currentStatus != BattleCommandMenuSkillStatus.Idling;
	}

	/// <summary>Opens the list of command cmd of the member choosing (chara, whose party place is its place in the heroes).</summary>
	public void Open(BattleCommand cmd, BTL_CHARA_INFO chara)
	{
		if (!IsStatusReadyToUse() || chara == null) {
			return;
		}
		Begin();
		command = cmd;
		member = chara;
		order = chara.group_list_id;
		useAction = ACTION_LIST_E.NULL;
		useItem = 0;
		useItemPos = -1;

		EnableUIPanel(true);
		SetBackButton();
		listAndChara.ResetResult();
		listAndChara.SetDecidePartyMemberMethod(WhenDecidePartyMember);
		switch (cmd) {
		case BattleCommand.Tools:
			listAndChara.InitCharacterToolSelect(order);
			break;
		case BattleCommand.Spell:
			listAndChara.InitCharacterMagicSelect(order);
			break;
		case BattleCommand.Ability:
			listAndChara.InitCharacterSkillSelect(order);
			break;
		case BattleCommand.Strategy:
			listAndChara.InitStrategySelect(order, BattleUtility.ConvertTacticsType(member.ai_params.playerAIType));
			break;
		}
		listAndChara.MoveWindow(true);
		currentStatus = BattleCommandMenuSkillStatus.ListSelect;
		updateStatus = true;
		BattleDebug.Log(string.Format("command menu: {0} of {1}", cmd, dq_main.SaveData.UserData.GetName(member.scene_id)));
	}

	/// <summary>The view's back button sends to this menu.</summary>
	void SetBackButton()
	{
		foreach (UIButtonInvoke invoke in listAndChara.windowInstance.GetComponentsInChildren<UIButtonInvoke>(true)) {
			if (invoke.methodToInvoke == "PressBack") {
				UIButtonInvoke.SetInvokeParameter(invoke, this, "PressBack");
			}
		}
	}

	/// <summary>A row of the list was decided: the action it stands for, then what it is aimed at.</summary>
	public void WhenDecideListItem()
	{
		if (currentStatus != BattleCommandMenuSkillStatus.ListSelect) {
			return;
		}
		switch (command) {
		case BattleCommand.Tools:
			useItem = listAndChara.GetUseTool();
			useItemPos = listAndChara.GetUseItemListIndex(order);
			useAction = (ACTION_LIST_E)itemdata.GetActionBattleID(useItem);
			break;
		case BattleCommand.Spell:
			useAction = listAndChara.GetUseMagic();
			break;
		case BattleCommand.Ability:
			useAction = listAndChara.GetUseSkill();
			break;
		case BattleCommand.Strategy:
			DecideTactics(listAndChara.GetUseTactics());
			return;
		}
		ACTION_DATA data = btl_act.bactGetActionData(useAction);
		if (data == null) {
			listAndChara.ResetResult();
			return;
		}
		if (data.direction == TARGET_DIR.SIDE && ListAndCharaSelectWindow.IsTargetRangeOne(useAction)) {
			OpenPartySelect();
		}
		else if (data.effectType == ACTION_EFFECT_E.ISHU_NAKAMA_YOBI) {
			OpenTeamSelect();
		}
		else if (data.direction == TARGET_DIR.ENEMY && IsRangeToChoose(data.range)) {
			// The monster is chosen on the battle's monster selector.
			Close();
			BattleGUIMain.Instance.SetPendingAction(useAction, useItem, useItemPos);
		}
		else {
			// The member itself, or no one in particular (the whole side, enemies at random).
			bool self = data.direction == TARGET_DIR.ME || data.direction == TARGET_DIR.SIDE || data.direction == TARGET_DIR.BOTH;
			Decide(self ? member.scene_id : -1);
		}
	}

	/// <summary>Ranges aimed at one character or one group, which the player points at.</summary>
	static bool IsRangeToChoose(TARGET_RANGE range)
	{
		switch (range) {
		case TARGET_RANGE.ONE:
		case TARGET_RANGE.TWO:
		case TARGET_RANGE.GROUP:
		case TARGET_RANGE.GROUP_OMIT_SELF:
			return true;
		}
		return false;
	}

	/// <summary>The party select for the action: the fallen can be chosen only by a revival.</summary>
	void OpenPartySelect()
	{
		listAndChara.SetCharSelWindowIconEnabled(useAction);
		listAndChara.SetItemListCollider(false);
		listAndChara.SetUseButtonCollider(false);
		string icon = (useItem > 0) ? ItemUtility.GetIconNameByItemNo(useItem) : MagicSpellUtility.GetIconName(btl_act.bactGetActionData(useAction).effectType);
		string name = (useItem > 0) ? MsgUtility.GetNameStringForItem(useItem) : MsgUtility.GetActionName(useAction);
		listAndChara._partySelect.SetActionName(name, icon);
		listAndChara.MovePartySelecterWindow(true);
		currentStatus = BattleCommandMenuSkillStatus.PartySelect;
	}

	/// <summary>The monster team buttons (the teams that can be called and were not called this battle).</summary>
	void OpenTeamSelect()
	{
		listAndChara.SetItemListCollider(false);
		listAndChara.SetUseButtonCollider(false);
		listAndChara.ResetMonsterTeamSelect();
		listAndChara.MoveMonsterTeamSelecterWindow(true);
		currentStatus = BattleCommandMenuSkillStatus.TeamSelect;
	}

	/// <summary>The party select decided a member: the command is aimed at it.</summary>
	void WhenDecidePartyMember()
	{
		if (currentStatus != BattleCommandMenuSkillStatus.PartySelect) {
			return;
		}
		GROUP_ID groupId;
		short groupListId;
		listAndChara.GetUseTargetPlayer(out groupId, out groupListId);
		listAndChara.MovePartySelecterWindow(false);
		Decide(GUIUtility3.GetUnitIDByOrder(groupListId));
	}

	/// <summary>A team button was touched twice: that team is called (it counts as called this battle).</summary>
	void WhenClickTeamButton()
	{
		if (currentStatus != BattleCommandMenuSkillStatus.TeamSelect) {
			return;
		}
		int team = listAndChara.GetMonsterTeamButtonIndex();
		if (team < 0 || !dq_main.SaveData.MonsterTeam.EnableCallTeam(team) || battle_cmd.DQCmdBattleMan.CheckCalledTeam(team)) {
			return;
		}
		listAndChara.MoveMonsterTeamSelecterWindow(false);
		battle_cmd.DQCmdBattleMan.called_team[team] = true;
		battle_cmd.DQCmdBattleMan.call_team[battle_cmd.DQCmdBattleMan.now_member] = team;
		BattleDebug.Log("command menu: team " + team + " called");
		Decide(-1);
	}

	/// <summary>The tactic becomes the member's; it then chooses its command again.</summary>
	void DecideTactics(BattleTactics tactics)
	{
		member.ai_params.playerAIType = (PLAYER_AI_TYPE)((int)tactics - (int)BattleTactics.ATTACK);
		BattleDebug.Log(string.Format("command menu: tactic of {0} is {1}", dq_main.SaveData.UserData.GetName(member.scene_id), member.ai_params.playerAIType));
		Close();
	}

	/// <summary>The command goes to battle_cmd, aimed at target_scene_id (-1: the action chooses).</summary>
	void Decide(int target_scene_id)
	{
		Close();
		if (useItem > 0) {
			battle_cmd.SetCommandItem(useItem, useItemPos, useAction, target_scene_id);
		}
		else {
			battle_cmd.SetCommand(useAction, target_scene_id);
		}
	}

	/// <summary>Back: out of the party or team select (the list takes touches again), or the list closes.</summary>
	void PressBack()
	{
		switch (currentStatus) {
		case BattleCommandMenuSkillStatus.PartySelect:
			listAndChara.MovePartySelecterWindow(false);
			ReopenList();
			break;
		case BattleCommandMenuSkillStatus.TeamSelect:
			listAndChara.MoveMonsterTeamSelecterWindow(false);
			listAndChara.ResetMonsterTeamSelect();
			ReopenList();
			break;
		case BattleCommandMenuSkillStatus.ListSelect:
			Close();
			break;
		}
	}

	void ReopenList()
	{
		listAndChara.ResetResult();
		listAndChara.SetItemListCollider(true);
		listAndChara.SetUseButtonCollider(true);
		useAction = ACTION_LIST_E.NULL;
		useItem = 0;
		useItemPos = -1;
		currentStatus = BattleCommandMenuSkillStatus.ListSelect;
	}

	/// <summary>The list slides out; the view is hidden once it has (UpdateStatus).</summary>
	public void Close()
	{
		if (currentStatus == BattleCommandMenuSkillStatus.Closing || currentStatus == BattleCommandMenuSkillStatus.Idling) {
			return;
		}
		if (listAndChara.IsDispPartySelectWindow()) {
			listAndChara.MovePartySelecterWindow(false);
		}
		if (listAndChara.IsDispMonsterTeamSelectWindow()) {
			listAndChara.MoveMonsterTeamSelecterWindow(false);
		}
		listAndChara.MoveWindow(false);
		currentStatus = BattleCommandMenuSkillStatus.Closing;
	}

	protected override void UpdateStatus()
	{
		if (currentStatus == BattleCommandMenuSkillStatus.Closing) {
			PrefabChildTag listTag = listAndChara.windowPrefabTag.prefabChildList[(int)ListAndCharaSelectWindow.ListIndex.Child02ItemList];
			if (!listTag.tweenList[(int)ListAndCharaSelectWindow.Child02ItemListIndex.MoveTween].enabled) {
				EnableUIPanel(false);
				currentStatus = BattleCommandMenuSkillStatus.Idling;
				End();
			}
		}
	}
}
