/// <summary>
/// The field side of an item used from the field menu's item command. The menu first makes the
/// play data (normal_cmd.begin_playdata_make carries out the members' actions on the battle
/// characters of the party and lines up their messages); then StartFieldItemUse notes the party
/// as it was and what the use leaves for the field, CheckFieldItemAction plays the play data's
/// actions one a frame while the battle message window draws, and EndFieldItemUse writes the
/// results into the save, takes the item from its holder when its action uses it up on the field
/// (ACTION_RADIUS.CONSUME_ON_FIELD) and the use did not fail, and tells the menu what follows.
/// </summary>
public static class field_use_item
{
	// Follow-ups EndFieldItemUse returns (fldcmd_item._KEY_FIELD_CMD_ITEMUSE_DECIDE_ALWAYS).
	public const int USE_END_NORMAL		= 0;
	public const int USE_END_FORCEEVENT	= 1;	// the field acts when the menu closes (DQCmdArg.endact)
	public const int USE_END_HP_DOWN	= 2;	// a member lost HP by the item
	public const int USE_END_SKILLSEED	= 3;	// the seed's points are spread (a talk, then the points screen)
	public const int USE_END_MAPEVENT	= 4;	// the world map opens
	public const int USE_END_MORIMEMO	= 10;	// the forest memo is read

	// Items with a follow-up of their own.
	public const int MORI_MEMO_ITEM_TOP	= 369;	// the forest memos: 369 + memo number
	public const int MORI_MEMO_NUM		= 4;
	public const int WORLD_MAP_ITEM_NO	= 365;
	public const int SKILL_SEED_ITEM_NO	= 366;

	/// <summary>The common message of the first forest memo (memo n is this + n).</summary>
	public const int MORI_MEMO_MSG_TOP	= 61900;

	/// <summary>Whether the use succeeded as the item command decided it (the play data reads it).</summary>
	public static dq_dat_def.RESERVED_RESULT_E action_error_result;

	static int		s_item_no;
	static int[]	s_hp_before = new int[CUserData.PARTY_NUM];
	static bool		s_mori_memo_open;

	/// <summary>
	/// The time-travel staff's failure: the dark weight wave is sealed (its save bit), so the staff
	/// has nothing to act on.
	/// </summary>
	public static bool CheckAnkokuTaijyuHa()
	{
		return dq_main.SaveData.GetBitFlag(SaveBitType.ANKOKU_TAIJYUHA);
	}

	/// <summary>
	/// True when the inscriptions can raise the member's skills: the member is in the party, still
	/// standing, and one of its skill lines is below the most points a line holds.
	/// </summary>
	public static bool CheckSkillUpEnable(int unit_id)
	{
		CUserData user = dq_main.SaveData.UserData;
		if (!user.CheckCharaNowParty(unit_id) || user.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0) {
			return false;
		}
		for (int i = 0; i < DQ_PERSON_STATUS_PARAM.SKILL_NUM; i++) {
			if (user.GetSkillParam(unit_id, i) < DQ_PERSON_STATUS_PARAM.SKILL_POINT_MAX) {
				return true;
			}
		}
		return false;
	}

	/// <summary>The party member (scene id 0 to 3) whose play data uses the item, or null.</summary>
	static BTL_CHARA_INFO GetItemUser(int item_no)
	{
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
			if (info != null && info.IsEnable() && info.sts_param.use_item_no == item_no) {
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Starts the field side of the use of item_no: the party's HP is noted, and a warp (the wing,
	/// the wind hat) or the soul's return that succeeded is left for the field to do when the menu
	/// closes. Returns nonzero when no member's play data uses the item: there is nothing to show
	/// and the menu closes.
	/// </summary>
	public static int StartFieldItemUse(dqCScene scene, int item_no)
	{
		s_item_no = item_no;
		CUserData user = dq_main.SaveData.UserData;
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			s_hp_before[i] = user.GetHp(i, GETUSER_PARAM.GETUSER_PARAM_NOW);
		}
		dq_menu.DQCmdArg.endact = DQ_CMDENDACT.DQ_CMDENDACT_NONE;

		if (GetItemUser(item_no) == null) {
			return 1;
		}

		int code;
		if ((item_no == 277 || item_no == 203) && fldcmd_item.GetItemCmdActionResult() == dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS) {
			dq_evboot.CheckRoolaBoot(scene, DQ_CMDENDACT.DQ_CMDENDACT_RULA, fldcmd_tactics._rula_jump_no, true, out code);
		}
		if (item_no == 359 && action_error_result == dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_SUCCESS) {
			dq_evboot.CheckRoolaBoot(scene, DQ_CMDENDACT.DQ_CMDENDACT_TAMASHI, -1, true, out code);
		}

		btl_playdata.DQActionTable.Rewind();
		return 0;
	}

	/// <summary>
	/// One frame of the field side: the battle message window draws, and the next action of the
	/// play data is played. 0 while an action was played this frame, nonzero once all are.
	/// </summary>
	public static int CheckFieldItemAction(dqCScene scene)
	{
		dq_battle.BtlMess.Step();
		if (btl_playdata.DQActionTable.IsEndData()) {
			return 1;
		}
		VIS_COMMAND_OBJ vis;
		battle_cmd.BattleActListSeqStep(out vis);
		if (vis) {
			BattleDebug.Log(string.Format("field item {0}: action {1} by {2}, {3} targets", s_item_no, vis.action_tagid, vis.act_scene_id, vis.target_idnum));
		}
		return 0;
	}

	/// <summary>
	/// Ends the use: the party's HP, MP and states go into the save, the item is taken from its
	/// holder when the field uses it up, and the follow-up is returned (USE_END_*): the field's
	/// act, a memo, the map or the seed's points for those items, else HP lost by the item, else 0.
	/// </summary>
	public static int EndFieldItemUse(dqCScene scene)
	{
		CUserData user = dq_main.SaveData.UserData;
		dq_battle.UpdateBtlPartyParam(dq_main.SaveData, dq_battle.btlChrMan, 1);

		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
			if (info == null || !info.IsEnable() || info.sts_param.use_item_no <= 0) {
				continue;
			}
			if (action_error_result != dq_dat_def.RESERVED_RESULT_E.RESERVED_RESULT_FAILURE) {
				ConsumeItem(info);
			}
			info.sts_param.use_item_no = -1;
		}

		bool hp_down = false;
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			if (user.CheckCharaNowParty(i) && user.GetHp(i, GETUSER_PARAM.GETUSER_PARAM_NOW) < s_hp_before[i]) {
				hp_down = true;
			}
		}

		if (dq_menu.DQCmdArg.endact != DQ_CMDENDACT.DQ_CMDENDACT_NONE) {
			return USE_END_FORCEEVENT;
		}
		if (MORI_MEMO_ITEM_TOP <= s_item_no && s_item_no < MORI_MEMO_ITEM_TOP + MORI_MEMO_NUM) {
			return USE_END_MORIMEMO;
		}
		if (s_item_no == WORLD_MAP_ITEM_NO) {
			return USE_END_MAPEVENT;
		}
		if (s_item_no == SKILL_SEED_ITEM_NO) {
			return USE_END_SKILLSEED;
		}
		if (hp_down) {
			return USE_END_HP_DOWN;
		}
		return USE_END_NORMAL;
	}

	/// <summary>
	/// Takes the item a member used from its holder (a member or the bag, at the place the command
	/// chose) when its action is used up on the field.
	/// </summary>
	static void ConsumeItem(BTL_CHARA_INFO info)
	{
		int item_no = info.sts_param.use_item_no;
		ACTION_DATA data = info.ai_params.p_action_data ?? btl_act.bactGetActionData(info.ai_params.action_id);
		if (data == null || (data.actionRadius & ACTION_RADIUS.CONSUME_ON_FIELD) == 0) {
			return;
		}
		CPartyItemData pItem = dq_main.SaveData.UserData.PartyItemData;
		int who = info.sts_param.use_item_who;
		int pos = info.sts_param.use_item_pos;
		if (pItem.GetItemListNo(who, pos) == item_no) {
			pItem.DeleteItemOrder(who, pos, 1, true);
		} else {
			pItem.DeleteItem(who, item_no, (short)1);
		}
		BattleDebug.Log(string.Format("field item {0} used up (holder {1}, place {2})", item_no, who, pos));
	}

	/// <summary>Opens forest memo memo_no (its message, in the upper window).</summary>
	public static void InitMoriMemo(int memo_no)
	{
		MessageWindowUtility.Open(MORI_MEMO_MSG_TOP + memo_no, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false, true);
		s_mori_memo_open = true;
	}

	/// <summary>Nonzero once the memo's window has closed.</summary>
	public static int MoriMemoLoop()
	{
		if (s_mori_memo_open && MessageWindowUtility.IsWindowClosed()) {
			s_mori_memo_open = false;
		}
		return s_mori_memo_open ? 0 : 1;
	}
}
