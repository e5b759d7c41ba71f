using System.Collections.Generic;

/// <summary>
/// The field menu's tactics commands on the command side: the equipment of a member slot by slot
/// (keys k_tac_equip_charasel, k_tac_equip and k_tac_equip_wait, which the equipment screen keeps
/// in step with), the teleport destinations the party has been to, and the lines of the skills a
/// member has learnt.
/// </summary>
public static class fldcmd_tactics
{
	/// <summary>One line of the learnt skills' text (the status screen's page 4).</summary>
	public class SKILL_MESINFO
	{
		public int m_action_id;
		public string m_str;
		public char chara_id;
		public int m_gyou;
	}

	const string RULA_FILE = "param/rula_table.txt";
	/// <summary>The equipment list's rows a page (StrategyEquipWindow's list).</summary>
	public const int EQUIP_LIST_NUM_PER_PAGE = 6;
	/// <summary>The command messages of the equipment.</summary>
	public const int MES_CANNOT_EQUIP = 1232;
	public const int MES_CURSE_CANNOT_REMOVE = 1235;

	public static SKILL_MESINFO[] _tmp_skill_mesinfo = NewSkillMesInfo(64);

	/// <summary>The slot the equipment starts on (the one chosen on the top screen).</summary>
	public static EQUIP_ITEM equipStartItem = EQUIP_ITEM.EQUIP_ITEM_WEAPON;
	/// <summary>The slot whose pieces are listed now (EQUIP_ITEM).</summary>
	public static int _tac_equip_progress;
	/// <summary>How many teleport destinations there are (normal_cmd._rula_map_no).</summary>
	public static int _rula_map_num;
	/// <summary>The destination chosen to teleport to (-1: none).</summary>
	public static int _rula_jump_no = -1;

	static int equipOrder;
	static int equipListIndex;
	static bool equipMesWait;
	static int[][] rulaTable;

	static SKILL_MESINFO[] NewSkillMesInfo(int num)
	{
		SKILL_MESINFO[] list = new SKILL_MESINFO[num];
		for (int i = 0; i < num; i++) {
			list[i] = new SKILL_MESINFO();
		}
		return list;
	}

	//-------------------------------------------------------------- learnt skills
	/// <summary>
	/// The text lines of the learnt skills (learn, num entries, nulls skipped) into info: one line
	/// a skill, its skill line's name before its name; returns how many lines were made.
	/// </summary>
	public static int _tmp_skill_mesinfo_make(SKILL_MESINFO[] info, LEARN_SKILL_INFO[] learn, int num, string separator)
	{
		int gyou = 0;
		for (int i = 0; i < num && i < learn.Length && gyou < info.Length; i++) {
			LEARN_SKILL_INFO one = learn[i];
			if (one == null) {
				continue;
			}
			string name = MsgUtility.GetActionName((ACTION_LIST_E)one.action_id);
			int line = player_grow.get_personal_same_skill(one.unit_id, (SKILL_INDEX_ID)one.type);
			int order = GetOrderOfUnit(one.unit_id);
			if (line >= 0 && order >= 0) {
				name = MsgUtility.GetSkillKindName(order, line) + ((separator != null) ? separator : " ") + name;
			}
			info[gyou].m_action_id = one.action_id;
			info[gyou].m_str = name;
			info[gyou].chara_id = (char)one.unit_id;
			info[gyou].m_gyou = gyou;
			gyou++;
		}
		return gyou;
	}

	static int GetOrderOfUnit(int unit_id)
	{
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			if (dq_main.SaveData.UserData.GetPartyOrder(i) == unit_id) {
				return i;
			}
		}
		return -1;
	}

	//-------------------------------------------------------------- teleport destinations
	/// <summary>The teleport table: destination number to map number (param/rula_table.txt, tab-separated).</summary>
	static int[][] RulaTable
	{
		get
		{
			if (rulaTable == null) {
				List<int[]> rows = new List<int[]>();
				FileBytePtr buff = null;
				int size;
				if (@file.LoadFile2(RULA_FILE, ref buff, out size)) {
					foreach (string raw in buff.GetFileString(size).Split('\n')) {
						string line = raw.TrimEnd('\r');
						if (line.Length == 0 || line[0] == '#') {
							continue;
						}
						string[] col = line.Split('\t');
						rows.Add(new int[] { int.Parse(col[0]), int.Parse(col[1]) });
					}
				}
				else {
					Debug.LogError("fldcmd_tactics: no teleport table " + RULA_FILE);
				}
				rulaTable = rows.ToArray();
			}
			return rulaTable;
		}
	}

	/// <summary>
	/// Lists the destinations the save has been to and may go to (its teleport flags) into
	/// normal_cmd._rula_map_no; returns how many (0: the spell or item has nowhere to go).
	/// </summary>
	public static int check_rula_ability(int ability, int boot_item_no)
	{
		List<int> maps = new List<int>();
		foreach (int[] row in RulaTable) {
			if (dq_main.SaveData.CheckRulaEnable(row[0])) {
				maps.Add(row[1]);
			}
		}
		normal_cmd._rula_map_no = maps.ToArray();
		_rula_map_num = maps.Count;
		return _rula_map_num;
	}

	/// <summary>The destination number of a map the list holds (-1 for none).</summary>
	public static int GetRulaJumpNo(int map_no)
	{
		foreach (int[] row in RulaTable) {
			if (row[1] == map_no) {
				return row[0];
			}
		}
		return -1;
	}

	//-------------------------------------------------------------- draw helpers of the tactics windows
	/// <summary>The spell list window shows the spells of the member (unit id).</summary>
	public static void UpdateDrawFieldCharaSpell(int unit_id)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		int order = GetOrderOfUnit(unit_id);
		if (order >= 0) {
			foreach (ACTION_LIST_E id in GUIUtility3.GetUsableMagicList(order, ACTION_RADIUS.ALL)) {
				sb.Append(MsgUtility.GetMagicName(id)).Append('\n');
			}
		}
		menu_base.GetMenuPartsMan().MakeMess(eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_LIST, sb.ToString());
	}

	/// <summary>The spell list's comment shows spell no of the list (empty for none).</summary>
	public static void UpdateDrawFieldCharaSpellComment(int no)
	{
		menu_base.GetMenuPartsMan().MakeMess(eMPTS_UNIQUE_ID.MUID_FRM_FLDSPELL_LIST_COMMENT, string.Empty);
	}

	/// <summary>The personal status window shows the member (unit id).</summary>
	public static void UpdateDrawStsCharaPersonal(int unit_id)
	{
		menu_base.GetMenuPartsMan().MakeMess(eMPTS_UNIQUE_ID.MUID_FLD_ATTR_STATUSWINDOW, dq_main.SaveData.UserData.GetName(unit_id));
	}

	//-------------------------------------------------------------- equipment keys
	static int EquipUnit()
	{
		return dq_main.SaveData.UserData.GetPartyOrder(equipOrder);
	}

	/// <summary>The member's pieces of the slot listed now (wearable or not) into the item commands' pick-up list.</summary>
	static void MakeEquipPickUpList()
	{
		CUserData user = dq_main.SaveData.UserData;
		int unit_id = EquipUnit();
		PICKUP_ITEMINFO[] list = fldcmd_item.g_PickUpList;
		int num = 0;
		for (int pos = 0; pos < CPartyItemData.PERSON_ITEM_MAX && num < list.Length; pos++) {
			int item_no = user.PartyItemData.GetItemListNo(unit_id, pos);
			if (item_no <= 0 || user_param.equip_type_convert2(item_no) != _tac_equip_progress) {
				continue;
			}
			user.GetPersonItemInfoPos(unit_id, pos, list[num]);
			num++;
		}
		for (int i = num; i < list.Length; i++) {
			list[i].Init();
		}
		fldcmd_item.g_PickUpListNum = num;
	}

	/// <summary>The member chosen on the top screen: its pieces of the slot to start on are listed.</summary>
	public static int _KEY_TAC_EQUIP_CHARASEL_OK_2(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		equipOrder = callarg.p_now.pos.y;
		_tac_equip_progress = (int)equipStartItem;
		callarg.pCtrlIF.SetActiveKey("k_tac_equip", true);
		return 1;
	}

	public static int _KEY_TAC_EQUIP_CHARASEL_CANCEL_2(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		callarg.pCtrlIF.SetActiveKey("k_fld_main", false);
		return 1;
	}

	public static int _KEY_TAC_EQUIP_KEYINIT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		MakeEquipPickUpList();
		return 1;
	}

	/// <summary>A piece chosen (row pos.x of page pos.y): the action on it follows.</summary>
	public static int _KEY_TAC_EQUIP_OK_2(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		equipListIndex = callarg.p_now.pos.x + callarg.p_now.pos.y * EQUIP_LIST_NUM_PER_PAGE;
		callarg.pCtrlIF.SetActiveKey("k_tac_equip_wait", true);
		return 1;
	}

	/// <summary>Back: to the slot before, or from the slot it started on to the member choice.</summary>
	public static int _KEY_TAC_EQUIP_CANCEL_2(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		if (_tac_equip_progress <= (int)equipStartItem) {
			callarg.pCtrlIF.SetActiveKey("k_tac_equip_charasel", false);
		}
		else {
			_tac_equip_progress--;
			callarg.pCtrlIF.SetActiveKey("k_tac_equip", true);
		}
		return 1;
	}

	/// <summary>
	/// Carries out the action chosen (k_tac_equip_wait's pos.x, a FieldMenuCommand.Sub): equip the
	/// piece chosen or take off the slot's. A piece the member cannot wear, or a cursed piece on
	/// the slot, is told in a message that must be tapped away.
	/// </summary>
	public static int _KEY_TAC_EQUIP_WAIT_KEYINIT(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		CUserData user = dq_main.SaveData.UserData;
		int unit_id = EquipUnit();
		FieldMenuCommand.Sub action = (FieldMenuCommand.Sub)callarg.p_now.pos.x;
		int now_equip = user.GetNowEquipNo(unit_id, _tac_equip_progress);
		CFIELD_CMN_TALKMES_INFO mesInfo = null;
		equipMesWait = false;

		if (now_equip > 0 && user_param.NowCurseEquip(unit_id, (EQUIP_ITEM)_tac_equip_progress, 0) != 0) {
			mesInfo = new CFIELD_CMN_TALKMES_INFO();
			mesInfo.SetCharaNameScene(2, unit_id);
			mesInfo.SetGameItemNo(1, now_equip);
			mesInfo.SetMesNo(MES_CURSE_CANNOT_REMOVE, false);
		}
		else if (action == FieldMenuCommand.Sub.Equip) {
			if (0 <= equipListIndex && equipListIndex < fldcmd_item.g_PickUpListNum) {
				PICKUP_ITEMINFO info = fldcmd_item.g_PickUpList[equipListIndex];
				if (itemdata.CheckEquipItemChara(info.item_no, unit_id) == 0) {
					mesInfo = new CFIELD_CMN_TALKMES_INFO();
					mesInfo.SetCharaNameScene(2, unit_id);
					mesInfo.SetGameItemNo(0, info.item_no);
					mesInfo.SetMesNo(MES_CANNOT_EQUIP, false);
				}
				else {
					user.EquipItem(unit_id, info.list_pos);
					UIDebug.Log("tactics equip: unit " + unit_id + " equips " + info.item_no + " (slot " + _tac_equip_progress + ")");
					if (itemdata.IsCheckItemBit(info.item_no, 1) != 0) {
						mesInfo = new CFIELD_CMN_TALKMES_INFO();
						mesInfo.SetGameItemNo(0, info.item_no);
						mesInfo.SetMesNo(menu_mes.GetCurseMesNo(unit_id), false);
					}
				}
			}
		}
		else if (action == FieldMenuCommand.Sub.Remove) {
			if (now_equip > 0) {
				user.RemoveEquipType(unit_id, _tac_equip_progress);
				UIDebug.Log("tactics equip: unit " + unit_id + " takes off " + now_equip + " (slot " + _tac_equip_progress + ")");
			}
		}

		if (mesInfo != null) {
			CDQMes mes = dq_menu.DqCommand.AnalyzeMes[1];
			mes.SetBuff(dq_menu.GetCmdMessageTable());
			mesInfo.UpdateMess(mes, true);
			string text = mes.GetMesText(mesInfo.GetMesNo());
			MessageWindowUtility.Open((text != null) ? mes.ReplaceTag(text) : string.Empty, MessageWindow.Style.MessageClick, MessageWindow.Position.Upper, false, true);
			TouchGameUtility.messageWindowOpened = true;
			equipMesWait = true;
		}
		return 1;
	}

	/// <summary>Once the message (if any) is away, on to the next slot; after the last, back to the member choice.</summary>
	public static int _KEY_TAC_EQUIP_WAIT_ALWAYS(MKEY_FUNC_ARG callarg, CMenuPartsGroupManager pPman)
	{
		if (equipMesWait) {
			if (!MessageWindowUtility.IsWindowClosed()) {
				return 1;
			}
			equipMesWait = false;
			TouchGameUtility.messageWindowOpened = false;
		}
		if (_tac_equip_progress < (int)EQUIP_ITEM.EQUIP_ITEM_ACCES) {
			_tac_equip_progress++;
			callarg.pCtrlIF.SetActiveKey("k_tac_equip", true);
		}
		else {
			callarg.pCtrlIF.SetActiveKey("k_tac_equip_charasel", false);
		}
		return 1;
	}
}
