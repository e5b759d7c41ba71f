using System.Collections.Generic;

/// <summary>
/// The battle's commands and the carrying out of a round. While the party chooses, the command
/// manager keeps which member is choosing and what each chose; when all have chosen,
/// BtlFinishCommand carries out the round: the monsters choose their actions, everyone acts in
/// order of agility (first strike decides who acts in the first round), each action is worked out
/// by the action analyser and its results put on the characters, and each becomes a
/// VIS_COMMAND_OBJ in btl_playdata.DQActionTable, with its messages. The battle ends when one
/// side is down or the party gets away; a win brings experience and gold.
/// </summary>
public static class battle_cmd
{
	/// <summary>What the party does this round: fight (each member its command) or run.</summary>
	public enum TOP_COMMAND
	{
		NONE,
		FIGHT,
		ESCAPE,
	}

	/// <summary>The command input of a round: who chooses, what each member chose.</summary>
	public class CBattleCmdMan
	{
		public const int MEMBER_MAX = 4;

		public TOP_COMMAND top = TOP_COMMAND.NONE;
		/// <summary>The scene ids of the members who choose this round, in party order.</summary>
		public int[] member = new int[MEMBER_MAX];
		public int member_num;
		/// <summary>The member choosing now (member_num when all have chosen).</summary>
		public int now_member;
		public bool[] decided = new bool[MEMBER_MAX];
		/// <summary>The monster (0..15: scene id 128 + i) the target cursor points at, -1 for none.</summary>
		public int select_enemy = -1;
		/// <summary>The monster teams called this battle.</summary>
		public bool[] called_team = new bool[MEMBER_MAX];
		/// <summary>The team each member choosing calls (its command's team, by its place in member).</summary>
		public int[] call_team = new int[MEMBER_MAX];
		/// <summary>The team called this round, which comes when the round is over (-1: none).</summary>
		public int calling_team = -1;
		public int unique_id;

		/// <summary>A new battle: no team called, and the battle's dice rolled anew from C's rand (a fixed seed gives the same battle).</summary>
		public void Initialize()
		{
			s_rand = new bcalcRand(Conversion.rand());
			for (int i = 0; i < called_team.Length; i++) {
				called_team[i] = false;
			}
			calling_team = -1;
			unique_id = 0;
			TurnInit();
		}

		/// <summary>
		/// A new round's choosing: the members who can act choose, from the first; a member whose
		/// tactic is not COMMAND acts through the player AI instead. While a monster team fights in
		/// the party's place nobody chooses: the round is the team's.
		/// </summary>
		public void TurnInit()
		{
			top = TOP_COMMAND.NONE;
			member_num = 0;
			now_member = 0;
			select_enemy = -1;
			if (btl_monsterteam.IsMonsterTeamEnable()) {
				top = TOP_COMMAND.FIGHT;
				return;
			}
			int num = user_param.CheckNowPartyExistNum();
			for (int i = 0; i < num && member_num < MEMBER_MAX; i++) {
				int cid = user_param.GetPartyCharaID(i, 0);
				BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(cid);
				if (inf != null && inf.IsAlive() && !inf.escape && inf.ai_params.playerAIType == PLAYER_AI_TYPE.COMMAND) {
					decided[member_num] = false;
					member[member_num++] = cid;
				}
			}
		}

		public bool CheckCalledTeam(int team)
		{
			return team >= 0 && team < called_team.Length && called_team[team];
		}

		/// <summary>The member choosing now; null when all have chosen.</summary>
		public BTL_CHARA_INFO GetNowMember()
		{
			if (top != TOP_COMMAND.FIGHT || now_member >= member_num) {
				return null;
			}
			return dq_battle.btlChrMan.GetCharaInfoPtrScene(member[now_member]);
		}

		/// <summary>True when the party's commands for the round are all given.</summary>
		public bool IsEnd()
		{
			return top == TOP_COMMAND.ESCAPE || (top == TOP_COMMAND.FIGHT && now_member >= member_num);
		}
	}

	public static CBattleCmdMan DQCmdBattleMan = new CBattleCmdMan();

	/// <summary>The actions of the round in the order they are carried out (for the log).</summary>
	static List<BTL_ORDER_INFO> s_orders = new List<BTL_ORDER_INFO>();
	/// <summary>The party's AI, for the members who act by their tactics.</summary>
	static CPlayerAI2 s_player_ai = new CPlayerAI2();
	static bcalcRand s_rand = new bcalcRand(Conversion.rand());
	static int s_exp;
	static int s_gold;

	// ---- Command input ----

	/// <summary>The party fights: each member is asked for its command.</summary>
	public static void SelectFight()
	{
		DQCmdBattleMan.top = TOP_COMMAND.FIGHT;
		DQCmdBattleMan.now_member = 0;
		BattleDebug.Log("command: fight");
	}

	/// <summary>The party tries to run away.</summary>
	public static void SelectEscape()
	{
		DQCmdBattleMan.top = TOP_COMMAND.ESCAPE;
		BattleDebug.Log("command: run");
	}

	/// <summary>
	/// The member choosing now does act_id; target_scene_id is the character it is aimed at (a
	/// group or everyone when the action reaches them; -1 when the action chooses for itself).
	/// </summary>
	public static bool SetCommand(ACTION_LIST_E act_id, int target_scene_id)
	{
		BTL_CHARA_INFO inf = DQCmdBattleMan.GetNowMember();
		if (inf == null) {
			return false;
		}
		ACTION_DATA data = dq_battle.monsterAI.getActionDataPtr(act_id);
		if (data == null) {
			BattleDebug.LogWarning("command: no action " + act_id);
			return false;
		}
		SetAction(inf, act_id, data, dq_battle.btlChrMan.GetCharaInfoPtrScene(target_scene_id));
		inf.sts_param.use_item_no = -1;
		DQCmdBattleMan.decided[DQCmdBattleMan.now_member] = true;
		DQCmdBattleMan.now_member++;
		BattleDebug.Log(string.Format("command: {0} {1} -> {2}", inf.scene_id, act_id, target_scene_id));
		return true;
	}

	/// <summary>
	/// The member choosing now uses item item_no (at place item_pos of its items): its command is
	/// the item's battle action act_id, aimed as SetCommand aims it, and the item is noted as the
	/// one it uses (sts_param.use_item_*; the messages name it). The item is used up when the
	/// action is carried out (UseCommandItem).
	/// </summary>
	public static bool SetCommandItem(short item_no, int item_pos, ACTION_LIST_E act_id, int target_scene_id)
	{
		BTL_CHARA_INFO inf = DQCmdBattleMan.GetNowMember();
		if (inf == null || !SetCommand(act_id, target_scene_id)) {
			return false;
		}
		inf.sts_param.use_item_no = item_no;
		inf.sts_param.use_item_who = (short)inf.scene_id;
		inf.sts_param.use_item_pos = (short)item_pos;
		BattleDebug.Log(string.Format("command: item {0} (place {1})", item_no, item_pos));
		return true;
	}

	/// <summary>The item an actor uses is taken from its holder when its action is used up in battle (CONSUME_ON_BATTLE).</summary>
	static void UseCommandItem(BTL_CHARA_INFO actor, ACTION_DATA data)
	{
		BTL_STS_PARAM sts = actor.sts_param;
		if (!mloop.IsBattle() || sts.use_item_no <= 0 || (data.actionRadius & ACTION_RADIUS.CONSUME_ON_BATTLE) == 0) {
			return;
		}
		CPartyItemData items = dq_main.SaveData.UserData.PartyItemData;
		if (items.GetItemListNo(sts.use_item_who, sts.use_item_pos) == sts.use_item_no) {
			items.DeleteItemOrder(sts.use_item_who, sts.use_item_pos, 1, true);
			BattleDebug.Log(string.Format("item {0} used up by {1}", sts.use_item_no, actor.scene_id));
		}
	}

	/// <summary>Goes back to the member before (the one choosing now chooses again after it); false at the first.</summary>
	public static bool BackCommand()
	{
		if (DQCmdBattleMan.now_member <= 0) {
			DQCmdBattleMan.top = TOP_COMMAND.NONE;
			return false;
		}
		DQCmdBattleMan.now_member--;
		DQCmdBattleMan.decided[DQCmdBattleMan.now_member] = false;
		return true;
	}

	/// <summary>Points the target cursor at a monster (0..15) or nowhere (-1).</summary>
	public static void SetNowSelectEnemy(int index)
	{
		DQCmdBattleMan.select_enemy = index;
		dq_menu_sub.Init_DQBattle_TargetFlag();
		if (0 <= index && index < dq_menu_sub.DQBattle_TargetFlag.Length) {
			dq_menu_sub.DQBattle_TargetFlag[index] = true;
		}
	}

	public static int GetNowSelectEnemy()
	{
		return DQCmdBattleMan.select_enemy;
	}

	/// <summary>Gives a character its action: the action's table entry, its direction and range, and the group and place of its target.</summary>
	static void SetAction(BTL_CHARA_INFO inf, ACTION_LIST_E act_id, ACTION_DATA data, BTL_CHARA_INFO target)
	{
		BTL_AI_PARAM ai = inf.ai_params;
		ai.action_id = act_id;
		ai.p_action_data = data;
		ai.direction = data.direction;
		ai.range = data.range;
		if (target != null) {
			ai.target_group_id = target.group_id;
			ai.target_group_list_id = target.group_list_id;
		} else {
			ai.target_group_id = GROUP_ID.NONE;
			ai.target_group_list_id = 0;
		}
	}

	// ---- The round ----

	/// <summary>The party's commands are given: the monsters choose and the round is carried out.</summary>
	public static void BtlFinishCommand()
	{
		dq_menu_sub.Init_DQBattle_TargetFlag();
		btl_playdata.InitDQActionTable();
		MakeOrders();
		CarryOutRound();
	}

	/// <summary>
	/// Next round: the table of the last one is emptied, a monster team leaves or comes
	/// (MonsterTeamTurnInit), and the party chooses again.
	/// </summary>
	public static void DQCommandBattleTurnInit()
	{
		btl_playdata.InitDQActionTable();
		MonsterTeamTurnInit();
		DQCmdBattleMan.TurnInit();
	}

	/// <summary>
	/// Between rounds: the team on the field leaves when its rounds have run out or all its
	/// members have fallen (its members go back to the stock, the party takes the battle back as it
	/// was); a team called in the round just over comes in the party's place.
	/// </summary>
	static void MonsterTeamTurnInit()
	{
		CBattleCharaMan man = dq_battle.btlChrMan;
		dqCScene scene = mloop.GetMainScene();
		if (btl_monsterteam.IsMonsterTeamEnd(man)) {
			btl_monsterteam.DeleteMonsterTeam(scene, man);
			btl_monsterteam.DeleteMonsterTeam_Re_RegistPlayersInfo(man);
			btl_ext_func.SetActivePlayerAll(scene, true);
			BattleDebug.Log("monster team leaves");
		}
		int team = DQCmdBattleMan.calling_team;
		DQCmdBattleMan.calling_team = -1;
		if (team < 0 || btl_monsterteam.IsMonsterTeamEnable()) {
			return;
		}
		btl_monsterteam.InitCallMonsterTeamInfo(team, dq_main.SaveData.MonsterTeam, dq_battle_data.btlMonsterTeamInfoEx, dq_battle_data.btlMonsterID);
		btl_monsterteam.SetMonsterTeamBattleCharaInfo(man, dq_battle_data.btlMonsterID, dq_battle_data.btlMonsterParam);
		if (!btl_monsterteam.IsMonsterTeamEnable()) {
			return;
		}
		btl_monsterteam.LoadMonsterTeam(dq_battle.btlMainInfo.stack_read, dq_battle_data.btlMonsterID);
		btl_monsterteam.BuildMonsterTeam(scene, dq_battle.btlMainInfo.stack_extmotall, dq_battle_data.btlMonsterID);
		btl_monsterteam.BuildMonsterTeamUnitInfoEx(dq_battle_data.btlMonsterTeamInfoEx);
		btl_monsterteam.PutMT(scene);
		btl_ext_func.SetActivePlayerAll(scene, false);
		btl_monsterteam.SavePlayersInfoToMonsterTeamInfo(man, true);
		BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[mons_tech.TM_MEMBERS_NUM];
		int num = btl_monsterteam.GetMonsterTeamMemberList(man, list, false);
		for (int i = 0; i < num; i++) {
			BattleDebug.Log(string.Format("monster team {0}: {1} {2} HP {3} MP {4}/{5} power {6} agility {7}", team, list[i].scene_id, list[i].unit_id, list[i].GetHp(), list[i].GetMp(), list[i].GetMpMax(), list[i].sts_param.power[1], list[i].sts_param.agility[1]));
		}
	}

	/// <summary>The action being shown (null at the table's end); the table moves on to the next.</summary>
	public static void BattleActListSeqStep(out VIS_COMMAND_OBJ vis)
	{
		vis = btl_playdata.DQActionTable.GetCurrentVisCOMMAND(0);
		btl_playdata.DQActionTable.GetVISInfo();
	}

	/// <summary>
	/// Lines up the round's actions: every character that can act (the party with its commands,
	/// the monsters with what they choose), fastest first; agility counts at a random 50 to 100
	/// percent. In the first round a first strike leaves the other side out.
	/// </summary>
	static void MakeOrders()
	{
		s_orders.Clear();
		CBattleCharaMan man = dq_battle.btlChrMan;
		FIRST_ATTACK first = dq_battle.btlMainInfo.round == 0 ? dq_battle.monsterAI.result1stAtk() : FIRST_ATTACK.NG;
		bool escape = DQCmdBattleMan.top == TOP_COMMAND.ESCAPE;
		List<KeyValuePair<float, BTL_CHARA_INFO>> speed = new List<KeyValuePair<float, BTL_CHARA_INFO>>();
		if (btl_monsterteam.IsMonsterTeamEnable()) {
			DecideMonsterTeamAction(man);
		}
		BTL_CHARA_INFO[] infs = man.GetCharaInfoPtr();
		for (int i = 0; i < infs.Length; i++) {
			BTL_CHARA_INFO inf = infs[i];
			if (!inf.IsEnable() || !inf.IsAlive() || inf.escape) {
				continue;
			}
			GROUP_ABSID side = inf.IsSide();
			if ((first == FIRST_ATTACK.PLAYER && side == GROUP_ABSID.MONSTER) || (first == FIRST_ATTACK.MONSTER && side == GROUP_ABSID.PLAYER)) {
				continue;
			}
			if (side == GROUP_ABSID.MONSTER) {
				if (!dq_battle.monsterAI.DecideMonsterAction(inf)) {
					continue;
				}
			} else if (escape || (inf.ai_params.action_id == ACTION_LIST_E.NULL && !IsAIMember(inf))) {
				// On the party's side those given a command act, and those acting by their tactic
				// (none when the party runs).
				continue;
			}
			float rate = 0.5f + 0.5f * (Conversion.rand() / 32767f);
			speed.Add(new KeyValuePair<float, BTL_CHARA_INFO>(inf.sts_param.agility[1] * rate, inf));
		}
		speed.Sort((a, b) => b.Key.CompareTo(a.Key));
		if (escape) {
			// The party's run is tried first, by the member at the head of the party.
			BTL_CHARA_INFO top = man.GetCharaInfoPtrScene(user_param.GetPartyLiveTop());
			if (top != null) {
				SetAction(top, ACTION_LIST_E.RUNAWAY_P, dq_battle.monsterAI.getActionDataPtr(ACTION_LIST_E.RUNAWAY_P), null);
				BTL_ORDER_INFO run = new BTL_ORDER_INFO();
				run.actor = top;
				run.action_id = ACTION_LIST_E.RUNAWAY_P;
				s_orders.Add(run);
			}
		}
		foreach (KeyValuePair<float, BTL_CHARA_INFO> kv in speed) {
			BTL_ORDER_INFO order = new BTL_ORDER_INFO();
			order.actor = kv.Value;
			order.action_id = kv.Value.ai_params.action_id;
			s_orders.Add(order);
		}
		// A member acting by its tactic may guard from the round's start (the reserve guard); all who
		// guard are on guard from then.
		foreach (BTL_ORDER_INFO order in s_orders) {
			if (order.action_id == ACTION_LIST_E.NULL && IsAIMember(order.actor)) {
				SetPlayerAIArgs(order.actor);
				SetPlayerAIAction(order.actor, s_player_ai.CalcReserveAct(order.actor));
				order.action_id = order.actor.ai_params.action_id;
			}
			SetGuard(order);
		}
	}

	/// <summary>A character that guards is on guard (STATE_GUARD: half damage) until the round ends.</summary>
	static void SetGuard(BTL_ORDER_INFO order)
	{
		if (order.action_id == ACTION_LIST_E.GUARD) {
			order.actor.SetState(order.actor.GetState() | (long)STATE_E.STATE_GUARD);
		}
	}

	/// <summary>
	/// The team's round: it tries a team technique at the code's rates (CMonsterAI.DecideTeamTech);
	/// the first member the technique takes does its joint action and the others it takes give
	/// their turns to it. Every member it leaves out (all of them, without one) acts as a monster
	/// does (CMonsterAI.DecideMonsterAction).
	/// </summary>
	static void DecideMonsterTeamAction(CBattleCharaMan man)
	{
		BTL_CHARA_INFO[] members = new BTL_CHARA_INFO[mons_tech.TM_MEMBERS_NUM];
		int num = btl_monsterteam.GetMonsterTeamMemberList(man, members, true);
		BTL_CHARA_INFO[] tech_list = (BTL_CHARA_INFO[])members.Clone();
		MONSTER_TECH_DATA tech = dq_battle.monsterAI.DecideTeamTech(tech_list, num);
		if (tech != null) {
			BattleDebug.Log(string.Format("team technique {0} {1}: {2} by {3}", tech.tech_id, tech.tech_name, (ACTION_LIST_E)tech.action_id, tech_list[0].scene_id));
		}
		for (int i = 0; i < num; i++) {
			if (tech == null || System.Array.IndexOf(tech_list, members[i]) < 0) {
				dq_battle.monsterAI.DecideMonsterAction(members[i]);
			}
		}
	}

	/// <summary>A party member with no command of its own this round who acts by its tactic.</summary>
	static bool IsAIMember(BTL_CHARA_INFO inf)
	{
		return inf.IsSide() == GROUP_ABSID.PLAYER && inf.ai_params.playerAIType != PLAYER_AI_TYPE.COMMAND;
	}

	/// <summary>
	/// The round's characters as the player AI reads them: a sentinel head, then those who act in
	/// the round's order, then the others present (the fallen too, whom it may revive).
	/// </summary>
	static ACTION_CHAR_LIST MakeActionCharList()
	{
		ACTION_CHAR_LIST head = new ACTION_CHAR_LIST();
		ACTION_CHAR_LIST last = head;
		List<BTL_CHARA_INFO> added = new List<BTL_CHARA_INFO>();
		foreach (BTL_ORDER_INFO order in s_orders) {
			added.Add(order.actor);
		}
		foreach (BTL_CHARA_INFO inf in dq_battle.btlChrMan.GetCharaInfoPtr()) {
			if (inf.IsEnable() && !inf.escape && !added.Contains(inf)) {
				added.Add(inf);
			}
		}
		for (int i = 0; i < added.Count; i++) {
			ACTION_CHAR_LIST node = new ACTION_CHAR_LIST();
			node.pCharInfo = added[i];
			node.priorityQueue = i;
			last.nextQueue = node;
			last = node;
		}
		return head;
	}

	/// <summary>
	/// A member acting by its tactic chooses when its turn comes: the player AI weighs what it can
	/// do against the round as it stands and its choice becomes the member's action.
	/// </summary>
	static void DecidePlayerAIAction(BTL_ORDER_INFO order)
	{
		SetPlayerAIArgs(order.actor);
		SetPlayerAIAction(order.actor, s_player_ai.CalcBestAct2(order.actor));
		order.action_id = order.actor.ai_params.action_id;
	}

	/// <summary>The player AI is given the round's characters and what the member can do.</summary>
	static void SetPlayerAIArgs(BTL_CHARA_INFO actor)
	{
		user_param.DQ_AI_PARAM param = new user_param.DQ_AI_PARAM();
		user_param.GetPlayerAiActionParam(actor.scene_id, param, -1, true);
		s_player_ai.SetArgs(null, MakeActionCharList(), param);
	}

	/// <summary>The player AI's choice becomes the member's action (none when it chose nothing); an item it uses is noted as a command's is.</summary>
	static void SetPlayerAIAction(BTL_CHARA_INFO actor, DQ_AI_THINK_PARAM think)
	{
		ACTION_DATA data = dq_battle.monsterAI.getActionDataPtr(think.action_id);
		if (think.action_id == ACTION_LIST_E.NULL || data == null) {
			return;
		}
		SetAction(actor, think.action_id, data, null);
		actor.ai_params.target_group_id = think.target_group_id;
		actor.ai_params.target_group_list_id = think.target_group_list_id;
		BTL_STS_PARAM sts = actor.sts_param;
		sts.use_item_no = -1;
		if (think.use_item_id > 0) {
			CPartyItemData items = dq_main.SaveData.UserData.PartyItemData;
			for (int pos = 0; pos < CPartyItemData.PERSON_ITEM_MAX; pos++) {
				if (items.GetItemListNo(actor.scene_id, pos) == think.use_item_id) {
					sts.use_item_no = (short)think.use_item_id;
					sts.use_item_who = (short)actor.scene_id;
					sts.use_item_pos = (short)pos;
					break;
				}
			}
		}
		BattleDebug.Log(string.Format("player AI: {0} ({1}) {2} -> {3}-{4} score {5}", actor.scene_id, actor.ai_params.playerAIType, think.action_id, think.target_group_id, think.target_group_list_id, think.score));
	}

	/// <summary>Carries out the round's actions one by one until the round or the battle ends; then the guards end.</summary>
	static void CarryOutRound()
	{
		CBtlActionAnalyze analyzer = new CBtlActionAnalyze();
		analyzer.SetRand(s_rand);
		analyzer.SetBattleCharaMan(dq_battle.btlChrMan);
		analyzer.SetActionParamMan(dq_battle.monsterAI);
		foreach (BTL_ORDER_INFO order in s_orders) {
			BTL_CHARA_INFO actor = order.actor;
			if (!actor.IsAlive() || actor.escape) {
				continue;
			}
			if (order.action_id == ACTION_LIST_E.NULL && IsAIMember(actor)) {
				DecidePlayerAIAction(order);
				SetGuard(order);
			}
			VIS_COMMAND_OBJ vis = NewVis(actor, order.action_id);
			if (order.action_id == ACTION_LIST_E.RUNAWAY_P) {
				RunAway(vis);
			} else if (!actor.CanAction()) {
				vis.end_status = BTL_END_STAT.NG;
			} else {
				DoAction(analyzer, order, actor, vis);
			}
			AddVis(vis);
			if (CheckBattleEnd()) {
				break;
			}
		}
		foreach (BTL_ORDER_INFO order in s_orders) {
			order.actor.SetState(order.actor.GetState() & ~(long)STATE_E.STATE_GUARD);
		}
	}

	/// <summary>
	/// One character's action out of a round (a command of the field menu): carried out as in a
	/// round (with fail, only begun: it does nothing), added to the play data's table and its
	/// messages made. Returns the action as shown.
	/// </summary>
	public static VIS_COMMAND_OBJ CarryOutAction(BTL_CHARA_INFO actor, bool fail = false)
	{
		BTL_ORDER_INFO order = new BTL_ORDER_INFO();
		order.actor = actor;
		order.action_id = actor.ai_params.action_id;
		VIS_COMMAND_OBJ vis = NewVis(actor, order.action_id);
		if (fail) {
			vis.end_status = BTL_END_STAT.NG;
		} else {
			CBtlActionAnalyze analyzer = new CBtlActionAnalyze();
			analyzer.SetRand(s_rand);
			analyzer.SetBattleCharaMan(dq_battle.btlChrMan);
			analyzer.SetActionParamMan(dq_battle.monsterAI);
			DoAction(analyzer, order, actor, vis);
		}
		AddVis(vis);
		return vis;
	}

	static VIS_COMMAND_OBJ NewVis(BTL_CHARA_INFO actor, ACTION_LIST_E act_id)
	{
		VIS_COMMAND_OBJ vis = new VIS_COMMAND_OBJ();
		vis.unique_id = ++DQCmdBattleMan.unique_id;
		vis.act_scene_id = actor.scene_id;
		vis.unit_id = actor.unit_id;
		vis.p_chara_info = actor;
		vis.action_tagid = act_id;
		vis.action_tagid_org = act_id;
		vis.end_status = BTL_END_STAT.OK;
		return vis;
	}

	static void AddVis(VIS_COMMAND_OBJ vis)
	{
		btl_playdata.DQActionTable.Add(vis);
		dq_battle.BtlMess.MakeMsgAction(vis);
		BattleDebug.Log(string.Format("action {0}: {1} {2} {3} targets={4}", vis.unique_id, vis.act_scene_id, vis.action_tagid, vis.end_status, vis.target_idnum));
	}

	/// <summary>
	/// One action: its MP is paid (without enough MP it fails), the analyser works out what it does
	/// to each target, and the results are put on the targets and into the action's targets.
	/// </summary>
	static void DoAction(CBtlActionAnalyze analyzer, BTL_ORDER_INFO order, BTL_CHARA_INFO actor, VIS_COMMAND_OBJ vis)
	{
		ACTION_DATA data = actor.ai_params.p_action_data ?? dq_battle.monsterAI.getActionDataPtr(order.action_id);
		if (data == null) {
			vis.end_status = BTL_END_STAT.NG;
			return;
		}
		int use_mp = actor.GetUseMp(data.usedMP);
		if (actor.GetMp() < use_mp) {
			vis.end_status = BTL_END_STAT.NG;
			return;
		}
		actor.sts_param.mp[1] = (short)(actor.GetMp() - use_mp);
		UseCommandItem(actor, data);
		if (mloop.IsBattle()) {
			RetargetGone(actor, data);
		}

		brsCActionResult result = new brsCActionResult();
		ActionEtcResult etc = new ActionEtcResult();
		analyzer.StartAI();
		analyzer.StartOrder(dq_battle.monsterAI);
		analyzer.GetOrderAI(order, actor);
		analyzer.ActionAnalyze(result, order, etc);
		analyzer.EndOrder();
		analyzer.EndAI();

		bool wide = order.target_num > 1;
		result.GetStart();
		for (brsCAction one = result.Get(); one != null; one = result.Get()) {
			BTL_CHARA_INFO target = dq_battle.btlChrMan.GetCharaInfoPtrScene(one.GetTargetInfoID());
			if (target == null || vis.target_idnum >= VIS_COMMAND_OBJ.TARGET_NUM) {
				continue;
			}
			BTL_ACTION_TARGETINFO tgt = FindTarget(vis, target);
			if (tgt == null) {
				tgt = vis.target_info[vis.target_idnum++];
				tgt.Clear();
				tgt.target_scene_id = target.scene_id;
				tgt.target_unit_id = target.unit_id;
				tgt.p_chara_info = target;
				tgt.react_status_before = target.GetState();
				tgt.is_wide_range = wide;
				tgt.is_alone = !wide;
				tgt.msg_info.default_effect = data.effectType;
			}
			ApplyResult(one, target, tgt);
		}
		result.GetEnd();
		// An action that takes the tension uses it up.
		if (data.tameEffecive == ACTION_TAME.EFFECTIVE && data.effectType != ACTION_EFFECT_E.TAME) {
			actor.sts_param.tame_before = actor.sts_param.tame_level;
			actor.sts_param.tame_level = 0;
		}
		if (data.effectType == ACTION_EFFECT_E.ISHU_NAKAMA_YOBI) {
			CallMonsterTeam(actor);
		}
	}

	/// <summary>
	/// A member calls the monster team its command chose: the team comes when the round is over.
	/// Only the round's first call counts, and only for a team that can be called.
	/// </summary>
	static void CallMonsterTeam(BTL_CHARA_INFO actor)
	{
		int idx = System.Array.IndexOf(DQCmdBattleMan.member, (int)actor.scene_id, 0, DQCmdBattleMan.member_num);
		int team = (idx >= 0) ? DQCmdBattleMan.call_team[idx] : -1;
		if (team < 0 || DQCmdBattleMan.calling_team >= 0 || !dq_main.SaveData.MonsterTeam.EnableCallTeam(team)) {
			BattleDebug.Log("call: no team comes");
			return;
		}
		DQCmdBattleMan.calling_team = team;
		BattleDebug.Log(string.Format("call: {0} calls team {1}", actor.scene_id, team));
	}

	/// <summary>
	/// In battle, a target that fell before the actor's turn (or, for a revival, that stands) gives way to
	/// another of its group: its place is forgotten and the action's targeting takes the group.
	/// </summary>
	static void RetargetGone(BTL_CHARA_INFO actor, ACTION_DATA data)
	{
		BTL_AI_PARAM ai = actor.ai_params;
		foreach (BTL_CHARA_INFO c in dq_battle.btlChrMan.GetCharaInfoPtr()) {
			if (c.IsEnable() && c.group_id == ai.target_group_id && c.group_list_id == ai.target_group_list_id) {
				if (c.IsAlive() == (data.effectType == ACTION_EFFECT_E.FUKKATSU)) {
					ai.target_group_list_id = -1;
				}
				return;
			}
		}
	}

	static BTL_ACTION_TARGETINFO FindTarget(VIS_COMMAND_OBJ vis, BTL_CHARA_INFO target)
	{
		for (int i = 0; i < vis.target_idnum; i++) {
			if (vis.target_info[i].p_chara_info == target) {
				return vis.target_info[i];
			}
		}
		return null;
	}

	/// <summary>Puts one result on its target and notes how the target reacts.</summary>
	static void ApplyResult(brsCAction one, BTL_CHARA_INFO target, BTL_ACTION_TARGETINFO tgt)
	{
		brsCTargetInfo before = one.GetBeforeInfo();
		brsCTargetInfo after = one.GetAfterInfo();
		bool was_alive = target.IsAlive();
		target.sts_param.hp[1] = after.GetHP();
		target.sts_param.mp[1] = (short)after.GetMP();
		target.sts_param.tame_level = after.GetTame();
		target.SetState(after.GetStatus());
		target.alive = after.GetHP() > 0;
		tgt.result_status = after.GetStatus();
		tgt.add_status |= after.GetStatus() & ~before.GetStatus();
		tgt.tame_level = after.GetTame();

		bool changed = false;
		if (one.damage) {
			tgt.AddChngPoint(one.damage.GetResultValue());
			changed = one.damage.GetResultValue() > 0;
			tgt.reaction = BTL_DMG_REACT.DMG;
		} else if (one.heal) {
			tgt.AddChngPoint(one.heal.GetResultValue());
			changed = one.heal.GetResultValue() > 0;
		} else if (one.mp_heal) {
			tgt.AddChngPoint(one.mp_heal.GetResultValue());
			changed = one.mp_heal.GetResultValue() > 0;
		} else if (one.mp_damage) {
			tgt.AddChngPoint(one.mp_damage.GetResultValue());
			changed = one.mp_damage.GetResultValue() > 0;
		} else if (one.tame) {
			tgt.add_point = one.tame.GetEffectiveTame();
			changed = one.tame.GetEffectiveTame() > 0;
		} else if (one.revival) {
			changed = !was_alive && target.IsAlive();
		} else if (one.death) {
			changed = was_alive && !target.IsAlive();
		} else if (one.status_onoff) {
			changed = after.GetStatus() != before.GetStatus();
			// A raise or lower of defence that lands changes it; the reaction carries the points.
			if (after.GetDefensePts() != before.GetDefensePts()) {
				dq_battle.monsterAI.statTurnOn(target, one.GetActionID(), tgt.msg_info.default_effect, ACTION_SUBEFFECT_E.NULL, null);
				tgt.add_point = one.status_onoff.GetChgDef();
				changed = true;
			}
			if (changed) {
				tgt.reaction = BTL_DMG_REACT.STATUS_CHNG;
				tgt.react_status = 1;
			}
			tgt.msg_info.is_state_already = !changed && (after.GetStatus() & one.status_onoff.GetStatusOnFlag()) != 0;
		}
		if (was_alive && !target.IsAlive()) {
			tgt.reaction = BTL_DMG_REACT.DEAD;
			target.SetState(target.GetState() | (long)STATE_E.STATE_DEATH);
		}
		tgt.msg_info.is_success |= changed;
		tgt.msg_info.is_effect_zero = !tgt.msg_info.is_success;
	}

	/// <summary>
	/// The party tries to run: it gets away with a chance of the party's agility over the monsters'
	/// (half of it at least, never in an event battle); then the battle ends in ESCAPE.
	/// </summary>
	static void RunAway(VIS_COMMAND_OBJ vis)
	{
		int party = 0, monster = 0;
		BTL_CHARA_INFO[] infs = dq_battle.btlChrMan.GetCharaInfoPtr();
		for (int i = 0; i < infs.Length; i++) {
			if (!infs[i].IsEnable() || !infs[i].IsAlive()) {
				continue;
			}
			if (infs[i].IsSide() == GROUP_ABSID.PLAYER) {
				party += infs[i].sts_param.agility[1];
			} else {
				monster += infs[i].sts_param.agility[1];
			}
		}
		float chance = monster <= 0 ? 1f : System.Math.Max(0.5f, System.Math.Min(1f, (float)party / monster));
		bool ok = !dq_ctrl_ext.IsRunEventBattle() && s_rand.Judge(chance);
		vis.end_status = ok ? BTL_END_STAT.OK : BTL_END_STAT.NG;
		// The runner is the run's one target: its result picks the message (blocked: the failure's).
		BTL_ACTION_TARGETINFO tgt = vis.target_info[vis.target_idnum++];
		tgt.Clear();
		tgt.target_scene_id = vis.p_chara_info.scene_id;
		tgt.target_unit_id = vis.p_chara_info.unit_id;
		tgt.p_chara_info = vis.p_chara_info;
		tgt.msg_info.is_success = ok;
		if (ok) {
			for (int i = 0; i < infs.Length; i++) {
				if (infs[i].IsEnable() && infs[i].IsSide() == GROUP_ABSID.PLAYER) {
					infs[i].escape = true;
				}
			}
			dq_battle.BtlResult.SetResultCode(BTL_ROUND_RESULT.ESCAPE);
		}
		BattleDebug.Log("run: " + (ok ? "got away" : "blocked") + " (chance " + chance + ")");
	}

	/// <summary>
	/// Ends the battle when a side is down: the party won (with its experience and gold) or lost.
	/// The table ends with an entry of no actor. True when the battle ended.
	/// </summary>
	static bool CheckBattleEnd()
	{
		BTL_ROUND_RESULT res = dq_battle.BtlResult.GetResult().result;
		if (res == BTL_ROUND_RESULT.NONE) {
			BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[CBattleCharaMan.CHARA_INFO_MAX];
			if (dq_battle.btlChrMan.ChooseSide(GROUP_ABSID.MONSTER, list, list.Length, true, false, false, -1, false) == 0) {
				res = BTL_ROUND_RESULT.WIN;
			} else if (dq_battle.btlChrMan.ChooseSide(GROUP_ABSID.PLAYER, list, list.Length, true, false, false, -1, false) == 0) {
				res = BTL_ROUND_RESULT.LOSE;
			}
			if (res == BTL_ROUND_RESULT.NONE) {
				return false;
			}
			dq_battle.BtlResult.SetResultCode(res);
		}
		if (res == BTL_ROUND_RESULT.WIN) {
			GiveWinResult();
		}
		VIS_COMMAND_OBJ end = new VIS_COMMAND_OBJ();
		end.unique_id = ++DQCmdBattleMan.unique_id;
		btl_playdata.DQActionTable.Add(end);
		BattleDebug.Log("battle end: " + res);
		return true;
	}

	/// <summary>
	/// The spoils of a win: the experience of the monsters beaten, shared among the members still
	/// standing (rounded up), and their gold, which goes to the party's purse. A member whose
	/// experience reaches the next level goes up (queued for the level-up screen).
	/// </summary>
	static void GiveWinResult()
	{
		s_exp = 0;
		s_gold = 0;
		BTL_CHARA_INFO[] infs = dq_battle.btlChrMan.GetCharaInfoPtr();
		for (int i = 0; i < infs.Length; i++) {
			BTL_CHARA_INFO inf = infs[i];
			if (!inf.IsEnable() || inf.IsSide() != GROUP_ABSID.MONSTER || inf.IsAlive()) {
				continue;
			}
			BTL_MONSTER_PARAM param = btl_act.bactGetMonsterParam(inf.unit_id);
			if (param != null) {
				s_exp += param.exp;
				s_gold += param.gold;
			}
		}
		CUserData user = dq_main.SaveData.UserData;
		user.Money = System.Math.Min(CUserData.MONEY_MAX, user.Money + s_gold);
		List<int> alive = new List<int>();
		for (int i = 0; i < 4; i++) {
			// A member put aside while a monster team fights shares in the team's win.
			BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(i) ?? btl_monsterteam.GetPlayersInfo(i);
			if (inf != null && inf.IsAlive() && user.CheckCharaNowParty(i)) {
				alive.Add(i);
			}
		}
		int share = alive.Count > 0 ? (s_exp + alive.Count - 1) / alive.Count : 0;
		foreach (int cid in alive) {
			DQ_PERSON_STATUS_PARAM st = user.GetUnitParamCharaID(cid);
			st.exp += (uint)share;
			int level = st.GetLevel();
			while (level < DQ_PERSON_STATUS_PARAM.LEVEL_MAX && st.exp >= (uint)player_grow.GetNextExp(cid, level + 1)) {
				level++;
			}
			if (level > st.GetLevel()) {
				st.level = (short)level;
				// The level-up screen shows the level as the player sees it (stored level + 1).
				LVUP_INFO lv = new LVUP_INFO();
				lv.unit_id = (sbyte)cid;
				lv.level = (sbyte)(level + 1);
				btl_playdata.SetLvUpInfo(ref lv);
			}
		}
		dq_battle.BtlMess.MakeMsgWin(share, s_gold);
		BattleDebug.Log(string.Format("win: exp {0} ({1} each), gold {2}", s_exp, share, s_gold));
	}

	/// <summary>The experience the last win brought (all of it) and its gold.</summary>
	public static int GetWinExp()
	{
		return s_exp;
	}

	public static int GetWinGold()
	{
		return s_gold;
	}
}
