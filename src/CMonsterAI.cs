/// <summary>
/// The battle's action side (dq_battle.monsterAI): the action table (btl_action_def_18.bin, read
/// by Load), the check that an action makes sense before it is used, turning a status on, who
/// struck first, and how often the monster teams have used a team technique this battle.
/// </summary>
public class CMonsterAI
{
	private ACTION_DATA[]	m_action;
	private FIRST_ATTACK	m_first_attack	= FIRST_ATTACK.NONE;
	private int				m_team_tech_count;

	/// <summary>
	/// Reads the action table from the current directory: the version block, an i32 count, then
	/// that many 42-byte ACTION_DATA records. A missing file leaves no actions.
	/// </summary>
	public void Load(BytePtr read_buff, CMonsterParam monster_param)
	{
		FileBytePtr buff = (FileBytePtr)read_buff;
		int read_size;
		m_action = null;
		if (@file.LoadFile2(dq_battle_data.BTL_ACTION_DEF_FILEPATH, ref buff, out read_size)) {
			BytePtr rawData = buff;
			CVersionInfo version = new CVersionInfo();
			version.Load(ref rawData);
			int num = rawData.GetInt32();
			m_action = mg_memory.NEW_TABLE<ACTION_DATA>(null, num);
			for (int i = 0; i < m_action.Length; i++) {
				m_action[i].Load(ref rawData);
			}
			BattleDebug.Log(string.Format("action_def : ver {0} : {1} actions\n", version.m_Version, num));
		}
	}

	/// <summary>The table entry of an action, null when it has none.</summary>
	public ACTION_DATA getActionDataPtr(ACTION_LIST_E act_id)
	{
		if (m_action == null) {
			return null;
		}
		for (int i = 0; i < m_action.Length; i++) {
			if (m_action[i].id == (int)act_id) {
				return m_action[i];
			}
		}
		return null;
	}

	/// <summary>A new battle: who strikes first (the encounter level does not change the actions).</summary>
	public void beginBattle(FIRST_ATTACK first, int enc_level = 0)
	{
		m_first_attack = first;
		m_team_tech_count = 0;
	}

	public void endBattle()
	{
		m_first_attack = FIRST_ATTACK.NONE;
	}

	/// <summary>Who struck first in this battle.</summary>
	public FIRST_ATTACK result1stAtk()
	{
		return m_first_attack;
	}

	public void ResetTeamTechCount()
	{
		m_team_tech_count = 0;
	}

	/// <summary>
	/// Lets a monster team try a team technique: the chance is the one for the how-many-th
	/// technique of this battle, and a technique used counts towards the next one. With a
	/// technique, member_list holds the members it takes (CMonsterTech.DecideTeamTechAction) and
	/// the first of them is given the technique's joint action, with a target as a monster's.
	/// </summary>
	public MONSTER_TECH_DATA DecideTeamTech(BTL_CHARA_INFO[] member_list, int member_num)
	{
		MONSTER_TECH_DATA tech = mons_tech.MonsterTech.DecideTeamTechAction(member_list, member_num, m_team_tech_count);
		if (tech != null && m_team_tech_count < mons_tech.TM_TECH_TIMES) {
			m_team_tech_count++;
		}
		if (tech != null) {
			SetMonsterAction(member_list[0], (ACTION_LIST_E)tech.action_id);
		}
		return tech;
	}

	/// <summary>
	/// Turns on the status an effect gives (and its change of defence or agility); false when the
	/// effect gives none.
	/// </summary>
	public bool statTurnOn(BTL_CHARA_INFO info, ACTION_LIST_E act_id, ACTION_EFFECT_E effect, ACTION_SUBEFFECT_E sub_effect, ActCalcInfo calc)
	{
		int stat_id = btl_act.bactGetChangeStatusID(effect);
		if (info == null || stat_id <= 0) {
			return false;
		}
		info.SetState(info.GetState() | (1L << stat_id));
		int chg_def, chg_agi;
		if (btl_act.bactChangeStatusParam(effect, out chg_def, out chg_agi)) {
			info.sts_param.defence_mod += chg_def;
			info.sts_param.agility_mod += chg_agi;
			info.CalcDefence();
			info.CalcAgility();
		}
		return true;
	}

	/// <summary>
	/// Whether the action the character is about to do (its ai_params) makes sense, checked as far
	/// as its intelligence goes: from NORMAL, that it has the MP and is not sealed from spells;
	/// from HIGH, that the action reaches someone; as GOD, that it changes something on one of
	/// them (revives someone fallen, heals someone hurt, strikes someone standing, gives a status
	/// someone lacks, takes one someone has, raises a tension not at its limit).
	/// </summary>
	public bool SecondCheck(BTL_CHARA_INFO chara, INTELLIGENCE intelligence)
	{
		BTL_AI_PARAM ai = chara.ai_params;
		ACTION_DATA data = ai.p_action_data ?? getActionDataPtr(ai.action_id);
		if (data == null) {
			return false;
		}
		if (intelligence >= INTELLIGENCE.NORMAL) {
			if (chara.GetMp() < chara.GetUseMp(data.usedMP)) {
				return false;
			}
			if (data.actionType == ACTION_TYPE.MAGIC && chara.CheckState((long)STATE_E.STATE_MAHOTON)) {
				return false;
			}
		}
		if (intelligence < INTELLIGENCE.HIGH) {
			return true;
		}
		BTL_CHARA_INFO[] target = new BTL_CHARA_INFO[BTL_ORDER_INFO.TARGET_MAX];
		int target_num = btl_act.bactChooseTarget(dq_battle.btlChrMan, chara, ai, data, target);
		if (target_num <= 0) {
			return false;
		}
		if (intelligence < INTELLIGENCE.GOD) {
			return true;
		}
		int stat_id = btl_act.bactGetChangeStatusID(data.effectType);
		long on = (stat_id > 0) ? (1L << stat_id) : 0L;
		long off = btl_act.bactGetStatusOffFlag(data.effectType);
		for (int i = 0; i < target_num; i++) {
			BTL_CHARA_INFO t = target[i];
			switch (data.effectType) {
			case ACTION_EFFECT_E.KAIFUKU:
			case ACTION_EFFECT_E.ZENKAIFUKU:
				if (t.IsAlive() && t.GetHp() < t.GetHpMax()) return true;
				break;
			case ACTION_EFFECT_E.MP_ADD:
			case ACTION_EFFECT_E.MAHOAGERU:
				if (t.GetMp() < t.GetMpMax()) return true;
				break;
			case ACTION_EFFECT_E.MP_SUB:
				if (t.GetMp() > 0) return true;
				break;
			case ACTION_EFFECT_E.TAME:
				if (t.GetTameLevel() < t.GetTameLevelLimit()) return true;
				break;
			case ACTION_EFFECT_E.FUKKATSU:
				if (!t.IsAlive()) return true;
				break;
			default:
				if (!t.IsAlive()) break;
				if (on != 0L && !t.CheckState(on)) return true;
				if (off != 0L && t.CheckState(off)) return true;
				if (on == 0L && off == 0L) return true;
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// A monster chooses its action for the round from the six of its parameters (aAction):
	/// pattern 0 picks one at random, any other pattern takes them in turn, round by round; an
	/// empty slot or an action its intelligence rejects (SecondCheck) gives way to the next. With
	/// none usable it attacks. The target: for an action on one character, one of the other side
	/// (or of its own for a help) at random. False when the monster has no parameters.
	/// </summary>
	public bool DecideMonsterAction(BTL_CHARA_INFO chara)
	{
		BTL_MONSTER_PARAM param = btl_act.bactGetMonsterParam(chara.unit_id);
		if (param == null) {
			return false;
		}
		int num = param.aAction.Length;
		int start = (param.pattern == 0) ? Conversion.rand() % num : dq_battle.btlMainInfo.round % num;
		for (int i = 0; i < num; i++) {
			ushort act = param.aAction[(start + i) % num];
			if (act == 0) {
				continue;
			}
			if (SetMonsterAction(chara, (ACTION_LIST_E)act) && SecondCheck(chara, (INTELLIGENCE)param.intelligence)) {
				return true;
			}
		}
		return SetMonsterAction(chara, ACTION_LIST_E.ATTACK);
	}

	/// <summary>Gives a monster an action and a target for it; false when the action is not in the table.</summary>
	private bool SetMonsterAction(BTL_CHARA_INFO chara, ACTION_LIST_E act_id)
	{
		ACTION_DATA data = getActionDataPtr(act_id);
		if (data == null) {
			return false;
		}
		BTL_AI_PARAM ai = chara.ai_params;
		ai.action_id = act_id;
		ai.p_action_data = data;
		ai.direction = data.direction;
		ai.range = data.range;
		GROUP_ABSID side = (data.direction == TARGET_DIR.SIDE) ? chara.IsSide() : (chara.IsSide() == GROUP_ABSID.MONSTER ? GROUP_ABSID.PLAYER : GROUP_ABSID.MONSTER);
		BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[CBattleCharaMan.CHARA_INFO_MAX];
		int n = dq_battle.btlChrMan.ChooseSide(side, list, list.Length, true, false, false, -1, false);
		if (n > 0) {
			BTL_CHARA_INFO target = list[Conversion.rand() % n];
			ai.target_group_id = target.group_id;
			ai.target_group_list_id = target.group_list_id;
		}
		return true;
	}
}
