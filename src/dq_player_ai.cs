/// <summary>
/// The rules the player AI (CPlayerAI2, CCalcStack) asks about: its dice, what each party member
/// did in the last rounds, walking the action queue, which actions a character can use, and the
/// actions a flow step tries.
/// </summary>
public static class dq_player_ai
{
	public const int PARTY_UNIT_NUM		= 4;
	public const int HISTORY_NUM		= 3;

	/// <summary>The AI's own dice, reseeded for each decision.</summary>
	public class AI_RAND
	{
		private uint m_seed = 1;

		public void Init(uint seed)
		{
			m_seed = seed;
		}

		/// <summary>A value from 0 to 1.</summary>
		public float fGet()
		{
			m_seed = m_seed * 1103515245u + 12345u;
			return ((m_seed >> 16) & 0x7fff) / 32767.0f;
		}
	}

	/// <summary>
	/// The party's recent actions and the raises in force, taken again at each decision
	/// (InitTurn): each round's first decision pushes every party member's last action (its
	/// ai_params) into its history, newest first, and a new battle clears it.
	/// </summary>
	public class PLAYER_AI_PARAM
	{
		private ACTION_LIST_E[,]	m_history	= new ACTION_LIST_E[PARTY_UNIT_NUM, HISTORY_NUM];
		private int					m_round		= -1;
		private int					m_sukara;
		private int					m_rukani;
		private int					m_bikiru;

		public PLAYER_AI_PARAM()
		{
			ClearHistory();
		}

		private void ClearHistory()
		{
			for (int u = 0; u < PARTY_UNIT_NUM; u++) {
				for (int i = 0; i < HISTORY_NUM; i++) {
					m_history[u, i] = ACTION_LIST_E.NONE;
				}
			}
		}

		/// <summary>
		/// Takes the round's state from the queue: the history at a new round, the count of party
		/// members with raised defence (sukara) or the attack raise (bikiru), of monsters with
		/// lowered defence (rukani), and marks every character present as one the AI may aim at.
		/// </summary>
		public void InitTurn(ACTION_CHAR_LIST list)
		{
			int round = dq_battle.btlMainInfo.round;
			if (round < m_round) {
				ClearHistory();
			}
			bool new_round = round != m_round;
			m_round = round;
			m_sukara = 0;
			m_rukani = 0;
			m_bikiru = 0;
			for (ACTION_CHAR_LIST node = (list != null) ? list.nextQueue : null; node != null; node = node.nextQueue) {
				if (node.priorityQueue == ACTION_CHAR_LIST.END) {
					break;
				}
				BTL_CHARA_INFO c = node.pCharInfo;
				if (c == null) {
					continue;
				}
				node.mark = c.IsEnable() && !c.escape;
				if (!c.IsAlive()) {
					continue;
				}
				if (c.group_id == GROUP_ID.HEROES) {
					int u = c.unit_id - dq_battle_data.BTL_CHR_TOPID_HERO;
					if (new_round && 0 <= u && u < PARTY_UNIT_NUM && c.ai_params.action_id != ACTION_LIST_E.NULL) {
						for (int i = HISTORY_NUM - 1; i > 0; i--) {
							m_history[u, i] = m_history[u, i - 1];
						}
						m_history[u, 0] = c.ai_params.action_id;
					}
					if (dq_monster_ai._g_getCurrentStamina(c) > dq_monster_ai._g_getStamina(c)) {
						m_sukara++;
					}
					if (c.CheckState((long)STATE_E.STATE_BIKILT)) {
						m_bikiru++;
					}
				} else if (c.IsSide() == GROUP_ABSID.MONSTER) {
					if (dq_monster_ai._g_getCurrentStamina(c) < dq_monster_ai._g_getStamina(c)) {
						m_rukani++;
					}
				}
			}
		}

		public int GetEffectiveSukaraCount(int unit)
		{
			return m_sukara;
		}

		public int GetEffectiveRukaniCount(int unit)
		{
			return m_rukani;
		}

		public int GetEffectiveBikiruCount(int unit)
		{
			return m_bikiru;
		}

		/// <summary>A party member's (0 to 3) action i rounds back (0 the last); NONE when there is none.</summary>
		public ACTION_LIST_E GetAICommandHistory(int unit, int i)
		{
			if (unit < 0 || PARTY_UNIT_NUM <= unit || i < 0 || HISTORY_NUM <= i) {
				return ACTION_LIST_E.NONE;
			}
			return m_history[unit, i];
		}
	}

	public static AI_RAND s_AIRnd = new AI_RAND();

	public static PLAYER_AI_PARAM PlayerAIParam = new PLAYER_AI_PARAM();

	/// <summary>The AI's log; written when DebugDefs.BATTLE_AI_LOG_OUT is on.</summary>
	public static void AI_PRINTF(string message)
	{
		if (DebugDefs.BATTLE_AI_LOG_OUT) {
			BattleDebug.Log(message);
		}
	}

	/// <summary>The next node after from (its queue up to the end mark) whose character passes test.</summary>
	static ACTION_CHAR_LIST SearchNext(ACTION_CHAR_LIST from, System.Predicate<BTL_CHARA_INFO> test)
	{
		for (ACTION_CHAR_LIST node = (from != null) ? from.nextQueue : null; node != null; node = node.nextQueue) {
			if (node.priorityQueue == ACTION_CHAR_LIST.END) {
				break;
			}
			if (node.pCharInfo != null && test(node.pCharInfo)) {
				return node;
			}
		}
		return null;
	}

	/// <summary>The next living party member after from; null when none is left.</summary>
	public static ACTION_CHAR_LIST SearchAlivePlayerCharacter(ACTION_CHAR_LIST from)
	{
		return SearchNext(from, c => c.group_id == GROUP_ID.HEROES && c.IsAlive() && !c.escape);
	}

	/// <summary>The next living monster after from; null when none is left.</summary>
	public static ACTION_CHAR_LIST SearchEnemyCharacter(ACTION_CHAR_LIST from)
	{
		return SearchNext(from, c => c.IsSide() == GROUP_ABSID.MONSTER && c.IsAlive() && !c.escape);
	}

	/// <summary>The node of a character in the queue from its head; null when it is not there.</summary>
	public static ACTION_CHAR_LIST SearchActionCharList(ACTION_CHAR_LIST head, BTL_CHARA_INFO chara)
	{
		return SearchNext(head, c => c == chara);
	}

	public static int GetAlivePartyCharaNum()
	{
		return dq_battle.btlChrMan.ChooseGroup(GROUP_ID.HEROES, null, CCalcStack.CALC_STACK_SIZE, true, false, false, -1, false);
	}

	public static int GetPartyCharaNum()
	{
		return dq_battle.btlChrMan.ChooseGroup(GROUP_ID.HEROES, null, CCalcStack.CALC_STACK_SIZE, true, true, false, -1, false);
	}

	/// <summary>
	/// The actions a character has: a party member's from user_param, a monster's (or guest's)
	/// from its battle parameters.
	/// </summary>
	static user_param.DQ_AI_PARAM GetActionParam(BTL_CHARA_INFO chara, user_param.DQ_AI_PARAM param)
	{
		if (param != null) {
			return param;
		}
		param = new user_param.DQ_AI_PARAM();
		if (chara.group_id == GROUP_ID.HEROES) {
			user_param.GetPlayerAiActionParam(chara.scene_id, param, -1, true);
			return param;
		}
		BTL_MONSTER_PARAM monster = btl_act.bactGetMonsterParam(chara.unit_id);
		if (monster != null) {
			foreach (ushort act_id in monster.aAction) {
				if (act_id > 0) {
					param.Add(act_id, -1);
				}
			}
		}
		return param;
	}

	/// <summary>
	/// Whether the character can use an action it has: with check_now, it must have the MP and,
	/// for a spell, not be sealed from spells.
	/// </summary>
	static bool CanUse(BTL_CHARA_INFO chara, ACTION_DATA data, bool check_now)
	{
		if (data == null) {
			return false;
		}
		if (!check_now) {
			return true;
		}
		if (chara.GetMp() < chara.GetUseMp(data.usedMP)) {
			return false;
		}
		return !(data.actionType == ACTION_TYPE.MAGIC && chara.CheckState((long)STATE_E.STATE_MAHOTON));
	}

	static bool CanUseAny(BTL_CHARA_INFO chara, user_param.DQ_AI_PARAM param, bool check_now, System.Predicate<ACTION_DATA> test)
	{
		if (chara == null) {
			return false;
		}
		param = GetActionParam(chara, param);
		for (int i = 0; i < param.action_num; i++) {
			ACTION_DATA data = btl_act.bactGetActionData((ACTION_LIST_E)param.action_id[i]);
			if (data != null && test(data) && CanUse(chara, data, check_now)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>Whether the character can use an action with any of the effect flag bits (ACTION_EFFECT_FLAG).</summary>
	public static bool CanUseFlagAction(BTL_CHARA_INFO chara, uint flag, user_param.DQ_AI_PARAM param, bool check_now)
	{
		return CanUseAny(chara, param, check_now, d => (d.effect_flags & flag) != 0);
	}

	public static bool CanUseTypeAction(BTL_CHARA_INFO chara, ACTION_EFFECT_E effect, user_param.DQ_AI_PARAM param, bool check_now)
	{
		return CanUseAny(chara, param, check_now, d => d.effectType == effect);
	}

	public static bool CanUseHeal(BTL_CHARA_INFO chara, user_param.DQ_AI_PARAM param, bool check_now)
	{
		return CanUseAny(chara, param, check_now, d => d.effectType == ACTION_EFFECT_E.KAIFUKU || d.effectType == ACTION_EFFECT_E.ZENKAIFUKU);
	}

	public static bool CanUseRevive(BTL_CHARA_INFO chara, user_param.DQ_AI_PARAM param, bool check_now)
	{
		return CanUseTypeAction(chara, ACTION_EFFECT_E.FUKKATSU, param, check_now);
	}

	public static bool CanUseAction(BTL_CHARA_INFO chara, ACTION_LIST_E act_id, user_param.DQ_AI_PARAM param, bool check_now)
	{
		return CanUseAny(chara, param, check_now, d => d.id == (int)act_id);
	}

	/// <summary>
	/// The actions of avail that a flow step tries (action) and the character can use now, into
	/// list; the SAVE_MP tactic leaves out every action that costs MP.
	/// </summary>
	public static void ListAction(BTL_CHARA_INFO chara, user_param.DQ_AI_PARAM list, user_param.DQ_AI_PARAM avail, CPlayerAIAction action, PLAYER_AI_TYPE tactics)
	{
		list.Clear();
		if (action == null) {
			return;
		}
		avail = GetActionParam(chara, avail);
		for (int i = 0; i < avail.action_num; i++) {
			ACTION_DATA data = btl_act.bactGetActionData((ACTION_LIST_E)avail.action_id[i]);
			if (!action.IsMatch(avail.action_id[i], data, (int)CCalcStack.normal_action_id)) {
				continue;
			}
			if (!CanUse(chara, data, true)) {
				continue;
			}
			if (tactics == PLAYER_AI_TYPE.SAVE_MP && chara.GetUseMp(data.usedMP) > 0) {
				continue;
			}
			int num = list.action_num;
			list.Add(avail.action_id[i], avail.use_item_no[i]);
			if (list.action_num > num) {
				list.use_have_item_no[num] = avail.use_have_item_no[i];
			}
		}
	}
}
