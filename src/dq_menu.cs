/// <summary>
/// The field menu. Only its message data is written so far: the message files of the church talk
/// and of the shop talk, each read when first asked for.
/// </summary>
public static class dq_menu
{
	const string MC_TALK_MESSAGE_FILE = "message/mc_talk_message.txt";
	const string CMD_SHOPTALK_MESSAGE_FILE = "message/cmd_shoptalk_message.txt";

	static DQCMDENV_INFO _cmd_env_info = new DQCMDENV_INFO();

	static menu_mes.MES_TEXT_INFO _mc_talk_message_data;
	static menu_mes.MES_TEXT_INFO _cmd_shoptalk_message_data;

	/// <summary>The church talk (and the suspend save's).</summary>
	public static menu_mes.MES_TEXT_INFO mc_talk_message_data
	{
		get
		{
			if (_mc_talk_message_data == null) {
				_mc_talk_message_data = LoadMessageData(MC_TALK_MESSAGE_FILE);
			}
			return _mc_talk_message_data;
		}
	}

	/// <summary>The talk of the shops, the inn, the bank and the prize counter.</summary>
	public static menu_mes.MES_TEXT_INFO cmd_shoptalk_message_data
	{
		get
		{
			if (_cmd_shoptalk_message_data == null) {
				_cmd_shoptalk_message_data = LoadMessageData(CMD_SHOPTALK_MESSAGE_FILE);
			}
			return _cmd_shoptalk_message_data;
		}
	}

	/// <summary>The environment the menu's commands run in (their scene).</summary>
	public static DQCMDENV_INFO GetCmdEnvInfo()
	{
		return _cmd_env_info;
	}

	/// <summary>The menu in use: mode is the command menu DQCommandInit set up.</summary>
	public class MENU_INFO
	{
		public DQ_CMD mode
		{
			get { return s_dqCmd; }
		}
	}

	public static MENU_INFO menu_info = new MENU_INFO();

	/// <summary>The music that played before a jingle of the menu's (the church's cure), to go back to.</summary>
	public static dqCScene.BGM_STATUS save_bgm_state = new dqCScene.BGM_STATUS();

	/// <summary>
	/// The party's first member standing walks the field again, with the field motions of the pack
	/// read for it (a null pack: the one walking stays).
	/// </summary>
	public static void change_control_chara(dqCScene scene, FileBytePtr pack)
	{
		if (pack == null || pack.isNull) {
			return;
		}
		int pc = user_param.GetPartyLiveTop();
		dq_mainchara.BuildControlCharaPack(scene, pack, pc);
		scene.ChangeChara(pc);
	}

	/// <summary>The field motion pack read for the member who is to walk the field next (a null pointer: none).</summary>
	public static FileBytePtr change_control_charaPtr = (FileBytePtr)BytePtr.Null;

	/// <summary>
	/// The member who walks the field after the command's play data: the first of the party
	/// order whose battle character still stands (the first member when none does).
	/// </summary>
	static int GetNextControlChara()
	{
		CUserData user = dq_main.SaveData.UserData;
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			int unit_id = user.GetPartyOrder(i);
			if (unit_id < 0) {
				continue;
			}
			BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene(unit_id);
			bool stands = (info != null && info.IsEnable()) ? info.IsAlive() : user.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW) > 0;
			if (stands) {
				return unit_id;
			}
		}
		return user.GetPartyOrder(0);
	}

	/// <summary>True when the command's play data changes who walks the field (the one walking fell, or one before it stood up).</summary>
	public static bool IsNeedLoad_change_control_chara(dqCScene scene)
	{
		return scene != null && GetNextControlChara() != scene.GetControlCharaID();
	}

	/// <summary>Starts reading the field motions of the member who is to walk the field next.</summary>
	public static void Load_change_control_chara(dqCScene scene)
	{
		change_control_charaPtr = dq_mainchara.LoadControlCharaPack2(scene, GetNextControlChara(), scene.GetControlCharaID(), true);
	}

	/// <summary>True while that read goes on (each ask reads on a step).</summary>
	public static bool IsLoading_change_control_chara()
	{
		if (@file.IsReadBGBusy()) {
			@file.ReadBGStep();
		}
		return @file.IsReadBGBusy();
	}

	/// <summary>The member who walks the field stands as usual again (its standing motion).</summary>
	public static void MenuDefaultMotion()
	{
		dqCScene scene = GetCmdEnvInfo().GetScene();
		CCharacter2 chara = (scene != null) ? scene.GetControlChara() : null;
		if (chara != null) {
			chara.SetMotion("立ち", MTN.PLAY);
		}
	}

	/// <summary>The command side's windows, as a whole.</summary>
	public class MENUWIN_MAN
	{
		/// <summary>The command side's windows close (their messages end), for a screen of an event to take over.</summary>
		public void Initialize()
		{
			CMenuPartsGroupManager pPman = menu_base.GetMenuPartsMan();
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_TALKFRM, false, -1);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN_WINDOW, false, -1);
			pPman.SetVisibilityEx(eMPTS_UNIQUE_ID.MUID_FRM_FLD_CMN2_WINDOW, false, -1);
			foreach (CDQMes mes in DqCommand.AnalyzeMes) {
				if (mes != null) {
					mes.CloseMesWin();
				}
			}
		}
	}

	public static MENUWIN_MAN menuwin_man = new MENUWIN_MAN();

	/// <summary>A message file of the language in use, whole.</summary>
	static menu_mes.MES_TEXT_INFO LoadMessageData(string name)
	{
		FileBytePtr buff = (FileBytePtr)BytePtr.Null;
		int size;
		bool ret = lang_func.LoadFile2_Lang(name, ref buff, out size);
		Debug.Assert(ret);

		menu_mes.MES_TEXT_INFO info = new menu_mes.MES_TEXT_INFO();
		info.size = size;
		info.buff = buff;
		return info;
	}

	// ---- The battle's command menu ----

	/// <summary>The values a command is started with (initvol) and ends with (endact, endvol, p_value).</summary>
	public class DQ_CMDARG
	{
		public int[] initvol = new int[4];
		public int[] endvol = new int[4];
		public object[] p_value = new object[4];
		/// <summary>What the field does when the menu closes (a warp, ...), its value in endvol[0].</summary>
		public DQ_CMDENDACT endact;
	}

	/// <summary>The event's command of the battle: btlcmd_select is set when it was chosen.</summary>
	public class DQ_CMDEVENT_INFO
	{
		public bool btlcmd_select;
	}

	public static DQ_CMDARG DQCmdArg = new DQ_CMDARG();
	public static DQ_CMDEVENT_INFO CmdEventInfo = new DQ_CMDEVENT_INFO();

	static DQ_CMD s_dqCmd = DQ_CMD.DQ_CMD_FIELD;
	static bool s_dqCmdOpen;

	/// <summary>Sets up a command menu (the battle's: its command input for the first round); a coroutine that ends when it is ready.</summary>
	public static System.Collections.IEnumerator DQCommandInit(DQ_CMD cmd)
	{
		s_dqCmd = cmd;
		CmdEventInfo.btlcmd_select = false;
		if (cmd == DQ_CMD.DQ_CMD_BATTLE) {
			battle_cmd.DQCmdBattleMan.Initialize();
		}
		yield return null;
		s_dqCmdOpen = true;
	}

	/// <summary>
	/// Steps the battle's command input: NONE while the party chooses; TURN_END once its commands
	/// are given, TURN_END_EVENT when the event's command was chosen.
	/// </summary>
	public static DQ_CMDLOOP DQCommandKey()
	{
		if (!s_dqCmdOpen) {
			return DQ_CMDLOOP.DQ_CMDLOOP_NONE;
		}
		if (CmdEventInfo.btlcmd_select) {
			return DQ_CMDLOOP.DQ_CMDLOOP_TURN_END_EVENT;
		}
		// When the monsters strike first the party gives no commands in the first round.
		if (dq_battle.btlMainInfo.round == 0 && dq_battle.monsterAI.result1stAtk() == FIRST_ATTACK.MONSTER) {
			return DQ_CMDLOOP.DQ_CMDLOOP_TURN_END;
		}
		if (battle_cmd.DQCmdBattleMan.IsEnd()) {
			return DQ_CMDLOOP.DQ_CMDLOOP_TURN_END;
		}
		return DQ_CMDLOOP.DQ_CMDLOOP_NONE;
	}

	/// <summary>Draws the command menu (its windows are views; nothing is drawn here).</summary>
	public static void DQCommandDraw()
	{
	}

	public static void DQCommandExit()
	{
		s_dqCmdOpen = false;
		s_dqCmd = DQ_CMD.DQ_CMD_FIELD;
	}

	// ---- The field menu's command side (the old menu's key control) ----

	const string CMD_MESSAGE_FILE = "message/cmd_message.txt";

	static CMenuPartsCtrlIF _menuCtrlIF;
	static MENU_DRIVER _menuDriver = new MENU_DRIVER();
	static menu_mes.MES_TEXT_INFO _cmd_message_data;
	static CMsgString[] _cmd_message_tbl;
	static DQ_COMMAND_MES _dqCommand;

	/// <summary>
	/// What the field menu ends with: Drive gives the action (ME_E, or its number) and whether the
	/// menu closes; the game loop takes it once.
	/// </summary>
	public class MENU_DRIVER
	{
		ME_E action = ME_E.ME_NONE;
		bool closeMenu;
		bool driven;

		public void Drive(ME_E act, bool close)
		{
			action = act;
			closeMenu = close;
			driven = true;
			UIDebug.Log("menu driver: " + act + (close ? " (close)" : string.Empty));
		}

		public void Drive(int act, bool close)
		{
			Drive((ME_E)act, close);
		}

		/// <summary>True while an action driven waits for the game loop to take it.</summary>
		public bool IsDriven()
		{
			return driven;
		}

		/// <summary>The action driven since the last take (false when none was).</summary>
		public bool TakeDrive(out ME_E act, out bool close)
		{
			act = action;
			close = closeMenu;
			if (!driven) {
				return false;
			}
			driven = false;
			action = ME_E.ME_NONE;
			return true;
		}
	}

	/// <summary>The message windows of the command side (lists, comments, the guide and the analyses).</summary>
	public class DQ_COMMAND_MES
	{
		public CDQMes ListMes1;
		public CDQMes ListMes2;
		public CDQMes ListMes3;
		public CDQMes ListMes4;
		public CDQMes ListMes5;
		public CDQMes ListMes6;
		public CDQMes ListMes7;
		public CDQMes ListMes8;
		public CDQMes EtcMes1;
		public CDQMes CommandMes1;
		public CDQMes[] AnalyzeMes = new CDQMes[2];
		/// <summary>The list windows, ending with null.</summary>
		public CDQMes[] mes_list_table;

		public DQ_COMMAND_MES()
		{
			// The lists, comments and the guide are the menu's own parts (their text is read back);
			// only the talk (the analyses) shows in the message window.
			IMessageControl control = MessageWindowManager.Instance.Controller;
			ListMes1 = New(new NullMessageControl());
			ListMes2 = New(new NullMessageControl());
			ListMes3 = New(new NullMessageControl());
			ListMes4 = New(new NullMessageControl());
			ListMes5 = New(new NullMessageControl());
			ListMes6 = New(new NullMessageControl());
			ListMes7 = New(new NullMessageControl());
			ListMes8 = New(new NullMessageControl());
			EtcMes1 = New(new NullMessageControl());
			CommandMes1 = New(new NullMessageControl());
			for (int i = 0; i < AnalyzeMes.Length; i++) {
				AnalyzeMes[i] = New(control);
			}
			mes_list_table = new CDQMes[] { ListMes1, ListMes2, ListMes3, ListMes4, ListMes5, ListMes6, ListMes7, ListMes8, null };
		}

		static CDQMes New(IMessageControl control)
		{
			CDQMes mes = new CDQMes(control);
			mes.InitDQMes();
			return mes;
		}
	}

	/// <summary>The key control of the field menu; its keys come from the key table (made on first use).</summary>
	public static CMenuPartsCtrlIF GetMenuCtrlIF()
	{
		if (_menuCtrlIF == null) {
			_menuCtrlIF = new CMenuPartsCtrlIF();
			menu_key_table.Regist(_menuCtrlIF);
		}
		return _menuCtrlIF;
	}

	public static MENU_DRIVER GetMenuDriver()
	{
		return _menuDriver;
	}

	public static DQ_COMMAND_MES DqCommand
	{
		get
		{
			if (_dqCommand == null) {
				_dqCommand = new DQ_COMMAND_MES();
			}
			return _dqCommand;
		}
	}

	/// <summary>The command side's texts (the field command strings), read when first asked for.</summary>
	public static menu_mes.MES_TEXT_INFO cmd_message_data
	{
		get
		{
			if (_cmd_message_data == null) {
				_cmd_message_data = LoadMessageData(CMD_MESSAGE_FILE);
			}
			return _cmd_message_data;
		}
	}

	/// <summary>The command messages as a message table (for the command side's message windows).</summary>
	public static CMsgString[] GetCmdMessageTable()
	{
		if (_cmd_message_tbl == null) {
			_cmd_message_tbl = MessageManager.SetBuff(cmd_message_data.buff.bytes);
		}
		return _cmd_message_tbl;
	}

	/// <summary>Field command string no (a text of the command messages; empty when there is none).</summary>
	public static string GetFieldCommandString(int no)
	{
		string text = CMsgString.GetStr(GetCmdMessageTable(), no);
		return (text != null) ? text.Trim('\r', '\n') : string.Empty;
	}

	/// <summary>How the analysis message no is doing (its page, its end).</summary>
	public static menu_mes.MES_CHKSTATE CheckFieldAnaState(int no, int syssnd)
	{
		return menu_mes.CheckMessageState(DqCommand.AnalyzeMes[no], false, syssnd);
	}

	/// <summary>The entry of an action in the action table.</summary>
	public static ACTION_DATA getActionData(ACTION_LIST_E act_id)
	{
		return btl_act.bactGetActionData(act_id);
	}
}
