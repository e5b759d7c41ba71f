/// <summary>
/// The field menu's common command work (the old menu's): the item the commands act on, the item
/// page shown, the main command row, and the shared keys of a talk message, a yes-no question
/// and the curse jingle. A talk message is shown in the talk frame (its message window) and,
/// when it ends, the menu goes back to the key it came from (or asks a return function).
/// </summary>
public static class normal_cmd
{
	/// <summary>The message a command shows after its action (the field acts on it when the menu closes).</summary>
	public enum eCMDAFTER_ACTIONMES
	{
		NONE,
		TOKAGE_EKISU,
		SEISUI,
		ECHO_FLUTE,
	}

	/// <summary>Keys of the shared talk message and curse jingle.</summary>
	public const string TALKMESS_KEY = "k_fld_talkmess";
	public const string CURSEMES_KEY = "k_fld_curse_mes";

	/// <summary>Item rows a page of a holder shows (4 across, 3 down).</summary>
	public const int ITEM_PAGE_NUM = 12;

	/// <summary>The main command row's keys, by column (items, spells, equipment, tactics).</summary>
	public static string[] field_main_jump_table = new string[] { "k_fld_item_main", "k_fld_spell", "k_tac_equip_charasel", "k_fld_tactics" };

	public static USECMD_ITEM_INFO usecmd_item_info = new USECMD_ITEM_INFO();
	public static USECMD_ITEM_INFO watasucmd_item_info = new USECMD_ITEM_INFO();
	/// <summary>The item picked up to hand over (item_no 0: none).</summary>
	public static PICKUP_ITEMINFO g_CursorItem = new PICKUP_ITEMINFO();
	public static int item_page_no;
	public static int item_page_limit;
	public static bool _msg_exists;

	/// <summary>The teleport destinations the party can go to (map numbers), as fldcmd_tactics.check_rula_ability lists them.</summary>
	public static int[] _rula_map_no = new int[0];

	static eCMDAFTER_ACTIONMES afterActionMes = eCMDAFTER_ACTIONMES.NONE;
	static int afterActionId;

	// The talk message and where it goes back to.
	static CFIELD_CMN_TALKMES_INFO talkMesInfo = new CFIELD_CMN_TALKMES_INFO();
	static string talkRetKey;
	static bool talkRetReset;
	static C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY talkRetFunc;

	// The curse jingle's message and where it goes back to.
	static CFIELD_CMN_TALKMES_INFO curseMesInfo = new CFIELD_CMN_TALKMES_INFO();
	static string curseRetKey;
	static bool curseRetReset;
	static C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY curseRetFunc;
	static bool curseMesShown;

	// The yes-no question.
	static CFIELD_CMN_TALKMES_INFO yesNoMesInfo = new CFIELD_CMN_TALKMES_INFO();
	static int yesNoInitPos;
	static int yesNoAnswer = -1;

	//-------------------------------------------------------------- the item worked on
	/// <summary>The holder whose items are shown (a member 0 to 3 by party place, or the bag 4).</summary>
	public static int now_selected_charaid_itemmode()
	{
		MKEY_CTRL_ENV env = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_item_main");
		if (env == null) {
			return 0;
		}
		int pos = env.pos.y;
		return (pos == CPartyItemData.HUKURO_ID) ? CPartyItemData.HUKURO_ID : dq_main.SaveData.UserData.GetPartyOrder(pos);
	}

	/// <summary>The holder's items start again on their first page.</summary>
	public static void InitItemPage()
	{
		item_page_no = 0;
		CheckItemPage(now_selected_charaid_itemmode());
	}

	/// <summary>The pages the holder's items take; the page shown stays within them.</summary>
	public static void CheckItemPage(int chara_id)
	{
		int num = dq_main.SaveData.UserData.CountNumChara(chara_id);
		item_page_limit = (num <= 0) ? 0 : (num - 1) / ITEM_PAGE_NUM;
		if (item_page_no > item_page_limit) {
			item_page_no = item_page_limit;
		}
	}

	/// <summary>The item a command acts on: mode 0 the item to use, 1 the item to hand over.</summary>
	public static void SetItemCtrl(PICKUP_ITEMINFO info, int mode)
	{
		USECMD_ITEM_INFO target = (mode == 0) ? usecmd_item_info : watasucmd_item_info;
		int holder = now_selected_charaid_itemmode();
		target.who_exe = holder;
		target.who = (holder == CPartyItemData.HUKURO_ID) ? user_param.GetPartyLiveTop() : holder;
		target.list_no = info.list_pos;
	}

	/// <summary>Picks up an item to carry (null puts it down).</summary>
	public static void SetCursorItem(PICKUP_ITEMINFO info)
	{
		if (info == null) {
			g_CursorItem.Init();
		}
		else {
			info.CopyTo(g_CursorItem);
		}
	}

	//-------------------------------------------------------------- the main command row
	/// <summary>Back to the main command row (on the column of the item command, or of column).</summary>
	public static void ReturnFieldMainKey()
	{
		ReturnFieldMainKey(0);
	}

	public static void ReturnFieldMainKey(int column)
	{
		MKEY_CTRL_ENV env = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_main");
		if (env != null) {
			env.pos.x = (short)column;
		}
		dq_menu.GetMenuCtrlIF().SetActiveKey("k_fld_main", false);
	}

	/// <summary>The main row's cursor on a column (kept as the key's cursor).</summary>
	public static void setpos_maincategory_cursor(int column, int chara_id, bool direct)
	{
		MKEY_CTRL_ENV env = dq_menu.GetMenuCtrlIF().GetEnvOrder("k_fld_main");
		if (env != null) {
			env.pos.x = (short)column;
		}
	}

	/// <summary>The folder cursor of the main row shows on category (one of num).</summary>
	public static void UpdateDrawBaseFolderCursor(bool flag, int category, int num)
	{
		CMenuPartsGroupManager pPman = menu_base.GetMenuPartsMan();
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FLD_FOLDER_CURSOR, flag, -1);
		if (0 <= category && category < num) {
			pPman.SyncPosition((eMPTS_UNIQUE_ID)((int)eMPTS_UNIQUE_ID.MUID_FLD_BASEWIN_FOLDER_BEGIN + category), eMPTS_UNIQUE_ID.MUID_FLD_FOLDER_CURSOR, -6, -24);
		}
	}

	/// <summary>The active mark shows on the main row's column category (of num).</summary>
	public static void UpdateDrawFieldMainFolderActiveMark(bool flag, int category, int num)
	{
		CMenuPartsGroupManager pPman = menu_base.GetMenuPartsMan();
		for (int i = 0; i < num; i++) {
			pPman.SetVisibilityEx((eMPTS_UNIQUE_ID)(10021 + i), flag && i == category, -1);
		}
	}

	//-------------------------------------------------------------- after the action
	public static void SetDrawCommandAfterActionMessage(eCMDAFTER_ACTIONMES mes)
	{
		afterActionMes = mes;
	}

	public static void SetDrawCommandAfterActionID(int id)
	{
		afterActionId = id;
	}

	public static eCMDAFTER_ACTIONMES GetDrawCommandAfterActionMessage()
	{
		return afterActionMes;
	}

	public static int GetDrawCommandAfterActionID()
	{
		return afterActionId;
	}

	/// <summary>
	/// The tactics' names into the tactics list window (ListMes1), one a line; returns how many
	/// (hash gets their count, to tell a change).
	/// </summary>
	public static int CheckTacticsMesInfo(ref int hash, CDQMes mes)
	{
		System.Array types = System.Enum.GetValues(typeof(PLAYER_AI_TYPE));
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (PLAYER_AI_TYPE type in types) {
			if (sb.Length > 0) {
				sb.Append('\n');
			}
			sb.Append(MsgUtility.GetBattleTacticsString(type));
		}
		CDQMes target = (mes != null) ? mes : dq_menu.DqCommand.ListMes1;
		target.MakeMesWin(sb.ToString());
		hash = types.Length;
		return types.Length;
	}

	//-------------------------------------------------------------- actions of the party on the field
	/// <summary>The party's battle characters from the save (an item or spell used from the menu acts through them).</summary>
	public static void make_battle_manager()
	{
		mloop.LoadBattleDataForField();
		dq_battle.BtlMess.Initialize();
		dq_battle.InitBtlPartyParam(dq_main.SaveData, dq_battle.btlChrMan);
		dq_battle.UpdateBtlPartyParam(dq_main.SaveData, dq_battle.btlChrMan, 0);
	}

	/// <summary>
	/// The play data of the members' actions: each party member given an action (its AI
	/// parameters) carries it out as in a battle round, and its messages are lined up; result is
	/// whether the use succeeded as the command decided. True when there are messages to show.
	/// </summary>
	public static bool begin_playdata_make(int mode, dq_dat_def.RESERVED_RESULT_E result)
	{
		field_use_item.action_error_result = result;
		btl_playdata.InitDQActionTable();
		bool msg_exists = false;
		for (int scene_id = 0; scene_id < CUserData.PARTY_NUM; scene_id++) {
			BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene(scene_id);
			if ((CppClass)info == (CppClass)null || info.ai_params.action_id == ACTION_LIST_E.NULL) {
				continue;
			}
			battle_cmd.CarryOutAction(info);
			msg_exists = true;
		}
		return msg_exists;
	}

	//-------------------------------------------------------------- talk message
	/// <summary>The message the talk key shows next.</summary>
	public static void set_talkmess_info(CFIELD_CMN_TALKMES_INFO mesInfo)
	{
		talkMesInfo = mesInfo;
	}

	/// <summary>
	/// Shows a talk message, then goes back to retKey (made active afresh with reset) or asks
	/// retFunc; the talk key becomes active at once.
	/// </summary>
	public static void SetTalkFunc(CFIELD_CMN_TALKMES_INFO mesInfo, string retKey, bool reset, C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY retFunc, int mode)
	{
		talkMesInfo = mesInfo;
		talkRetKey = retKey;
		talkRetReset = reset;
		talkRetFunc = retFunc;
		dq_menu.GetMenuCtrlIF().SetActiveKey(TALKMESS_KEY, true);
	}

	static CMessage TalkMes(CMenuPartsGroupManager pPman)
	{
		CMessage mes = pPman.GetAssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_TALKMES);
		if ((CppClass)mes == (CppClass)null) {
			pPman.AssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_TALKMES, dq_menu.DqCommand.AnalyzeMes[0]);
			mes = pPman.GetAssignMessCls(eMPTS_UNIQUE_ID.MUID_FRM_TALKMES);
		}
		return mes;
	}

	/// <summary>Shows the talk message in the talk frame.</summary>
	public static int _KEY_FIELD_CMD_TALKMESS_KEYINIT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		talkMesInfo.UpdateMess(TalkMes(pPman), false);
		pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);
		return 1;
	}

	/// <summary>Steps the talk message: its pages turn on a tap; 1000 once it has ended.</summary>
	public static int _KEY_FIELD_CMD_TALKMESS_MES_NEXT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman, bool key_comp)
	{
		CMessage mes = TalkMes(pPman);
		menu_mes.MES_CHKSTATE state = menu_mes.CheckMessageState(mes, key_comp, menu_mes.MES_KEYSND_ALL);
		if (state == menu_mes.MES_CHKSTATE.GOPAGE) {
			menu_mes.MessageOkuriSwitch(mes, false);
		}
		if (state == menu_mes.MES_CHKSTATE.END) {
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
			return 1000;
		}
		return 0;
	}

	/// <summary>The talk key's ALWAYS: once the message has ended, back to where it came from.</summary>
	public static int _KEY_FIELD_CMD_TALKMESS_ALWAYS(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		if (_KEY_FIELD_CMD_TALKMESS_MES_NEXT(callarg, pPman, false) != 1000) {
			return 1;
		}
		return ReturnFromMessage(callarg, pPman, talkRetKey, talkRetReset, talkRetFunc);
	}

	static int ReturnFromMessage(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman, string retKey, bool reset, C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY retFunc)
	{
		// A return function that did nothing (0, as the item commands' after-functions) leaves the
		// way back to retKey.
		if (retFunc != null) {
			int ret = retFunc(pPman);
			if (ret != 0) {
				return ret;
			}
		}
		if (!string.IsNullOrEmpty(retKey)) {
			callarg.pCtrlIF.SetActiveKey(retKey, reset);
		}
		return 1;
	}

	/// <summary>Back to the main row after a talk message (the item command's column).</summary>
	public static int _TALKMES_RETKEY_FLDMAIN(CMenuPartsGroupManager pPman)
	{
		ReturnFieldMainKey(0);
		return 1;
	}

	//-------------------------------------------------------------- curse jingle
	/// <summary>The curse message shown after the jingle, and where it goes back to.</summary>
	public static void SetCurseMesInitPosition(CFIELD_CMN_TALKMES_INFO mesInfo, string retKey, bool reset, C_KEY_FIELD_CMD_TALKMESS.TALKMES_RETKEY retFunc)
	{
		curseMesInfo = mesInfo;
		curseRetKey = retKey;
		curseRetReset = reset;
		curseRetFunc = retFunc;
	}

	/// <summary>Plays the curse jingle (its message waits for its end).</summary>
	public static int _KEY_FIELD_CMD_CURSEME_INIT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		curseMesShown = false;
		dq_sound.CurseMePlay(dq_menu.GetCmdEnvInfo().GetScene());
		return 1;
	}

	/// <summary>Waits for the jingle, then shows the curse message; 1000 once the message has ended.</summary>
	public static int _KEY_FIELD_CMD_CURSEME_WAIT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		dqCScene scene = dq_menu.GetCmdEnvInfo().GetScene();
		if (!curseMesShown) {
			if (dq_sound.CurseSePlaying() && dq_sound.CurseSePlayNow(scene)) {
				return 0;
			}
			dq_sound.CurseMeEnd(scene);
			curseMesInfo.UpdateMess(TalkMes(pPman), false);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, true, -1);
			curseMesShown = true;
			return 0;
		}
		return _KEY_FIELD_CMD_TALKMESS_MES_NEXT(callarg, pPman, false);
	}

	/// <summary>The curse key's ALWAYS: once its message has ended, back to where it came from.</summary>
	public static int _KEY_FIELD_CMD_CURSEME_ALWAYS(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		if (_KEY_FIELD_CMD_CURSEME_WAIT(callarg, pPman) != 1000) {
			return 1;
		}
		return ReturnFromMessage(callarg, pPman, curseRetKey, curseRetReset, curseRetFunc);
	}

	//-------------------------------------------------------------- yes-no question
	/// <summary>The question's message and the answer the cursor starts on (0 yes, 1 no).</summary>
	public static void SetYesNoInitPosition(int pos, CFIELD_CMN_TALKMES_INFO mesInfo, CFIELD_CMN_TALKMES_INFO addInfo)
	{
		yesNoInitPos = pos;
		yesNoMesInfo = mesInfo;
	}

	/// <summary>Asks the question in the message window (add: after the message shown).</summary>
	public static int _KEY_FIELD_CMD_YESNO_KEYINIT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman, bool add, int popupId)
	{
		yesNoAnswer = -1;
		CMessage mes = TalkMes(pPman);
		yesNoMesInfo.UpdateMess(mes, true);
		string text = mes.GetMesText(yesNoMesInfo.GetMesNo());
		text = (text != null) ? mes.ReplaceTag(text) : string.Empty;
		MessageWindowUtility.Open(text, MessageWindow.Style.MessageWithSelect2, MessageWindow.Position.Upper, false, true);
		TouchGameUtility.messageWindowOpened = true;
		SetOnOffYesNoFrame(true);
		return 1;
	}

	/// <summary>0 until the question is answered, then 1 (GetYesNoAnswer tells the answer).</summary>
	public static int _KEY_FIELD_CMD_YESNO_ALWAYS(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		switch (MessageWindowUtility.GetInputResult()) {
		case MessageWindowUtility.InputResult.Yes:
			yesNoAnswer = 0;
			return 1;
		case MessageWindowUtility.InputResult.No:
			yesNoAnswer = 1;
			return 1;
		}
		return 0;
	}

	/// <summary>The answer: 0 yes, 1 no (-1 while none is given).</summary>
	public static int GetYesNoAnswer()
	{
		return yesNoAnswer;
	}

	/// <summary>Shows or hides the question's frame (hiding closes the message window).</summary>
	public static void SetOnOffYesNoFrame(bool sw)
	{
		menu_base.GetMenuPartsMan().SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW, sw, -1);
		if (!sw) {
			MessageWindowUtility.Close(true);
			TouchGameUtility.messageWindowOpened = false;
		}
	}
}
