/// <summary>
/// Lookups and rules over the action table: the entry of an action, a monster's parameters, the
/// status an effect turns on or off, and the characters an action reaches.
/// </summary>
public static class btl_act
{
	/// <summary>misc_flags bit of an action that costs the actor its life (self-destruct).</summary>
	public const uint MISC_ZIBAKU = 1u;

	/// <summary>The percent a defence raise or lower changes defence by.</summary>
	public const int CHANGE_DEFENCE_PERCENT = 50;

	/// <summary>The good states the disruptive wave (ITETSUKU_HADOU) takes away.</summary>
	public const long GOOD_STATE = (long)(STATE_E.STATE_BIKILT | STATE_E.STATE_FUBAHA | STATE_E.STATE_ACCUMULATE | STATE_E.STATE_CHG_DEFENCE | STATE_E.STATE_CHG_AGILITY);

	public static ACTION_DATA bactGetActionData(ACTION_LIST_E act_id)
	{
		return dq_battle.monsterAI.getActionDataPtr(act_id);
	}

	public static BTL_MONSTER_PARAM bactGetMonsterParam(int unit_id)
	{
		return dq_battle_data.btlMonsterParam.GetMonsterParam(unit_id);
	}

	/// <summary>The bit number (of STATE_E) of the status an effect turns on; 0 when it turns none on.</summary>
	public static int bactGetChangeStatusID(ACTION_EFFECT_E effect)
	{
		STATE_E state;
		switch (effect) {
		case ACTION_EFFECT_E.MOUDOKU:		state = STATE_E.STATE_POISON_HIGH;	break;
		case ACTION_EFFECT_E.NEMURI:		state = STATE_E.STATE_SLEEP;		break;
		case ACTION_EFFECT_E.MAHI:			state = STATE_E.STATE_PARALYSIS;	break;
		case ACTION_EFFECT_E.KONRAN:		state = STATE_E.STATE_CONFUSE;		break;
		case ACTION_EFFECT_E.BAIKIRUTO:		state = STATE_E.STATE_BIKILT;		break;
		case ACTION_EFFECT_E.DEFENCE_UP:
		case ACTION_EFFECT_E.DEFENCE_DOWN:	state = STATE_E.STATE_CHG_DEFENCE;	break;
		default:							return 0;
		}
		int bit = 0;
		while ((1L << bit) != (long)state) {
			bit++;
		}
		return bit;
	}

	/// <summary>The change in percent a raise or lower of defence and agility makes; false for other effects.</summary>
	public static bool bactChangeStatusParam(ACTION_EFFECT_E effect, out int chg_def, out int chg_agi)
	{
		chg_def = 0;
		chg_agi = 0;
		switch (effect) {
		case ACTION_EFFECT_E.DEFENCE_UP:
			chg_def = CHANGE_DEFENCE_PERCENT;
			return true;
		case ACTION_EFFECT_E.DEFENCE_DOWN:
			chg_def = -CHANGE_DEFENCE_PERCENT;
			return true;
		}
		return false;
	}

	/// <summary>The state bits an effect takes away; 0 when it takes none.</summary>
	public static long bactGetStatusOffFlag(ACTION_EFFECT_E effect)
	{
		if (effect == ACTION_EFFECT_E.ITETSUKU_HADOU) {
			return GOOD_STATE;
		}
		return 0L;
	}

	public static bool bactIsEscapeAction(ACTION_LIST_E act_id)
	{
		return act_id == ACTION_LIST_E.RUNAWAY_P || act_id == ACTION_LIST_E.RUNAWAY_M;
	}

	/// <summary>A self-destruct: the table marks it in misc_flags.</summary>
	public static bool bactIsZibakuAction(ACTION_LIST_E act_id)
	{
		ACTION_DATA data = bactGetActionData(act_id);
		return data != null && (data.misc_flags & MISC_ZIBAKU) != 0;
	}

	public static bool bactCheckMagicSortBit(MAGIC_SORT sort, uint check_bit)
	{
		return ((1u << (int)sort) & check_bit) != 0;
	}

	/// <summary>
	/// The characters of man an action reaches (into list; returns how many, a two-hit action
	/// listing its target twice). ME is the actor; ONE is the character at the chosen group and
	/// place (standing or fallen), or else the first one the action suits in that group, or on that
	/// side; GROUP is the chosen group and ALL the whole side (ENEMY the actor's opponents, SIDE its
	/// own, BOTH everyone), of those the action suits: the fallen for a revival, else the living;
	/// OMIT_SELF leaves the actor out; TWO_RANDOM takes the first two of the side.
	/// </summary>
	public static int bactChooseTarget(CBattleCharaMan man, BTL_CHARA_INFO actor, BTL_AI_PARAM ai, ACTION_DATA data, BTL_CHARA_INFO[] list)
	{
		if (actor == null || data == null) {
			return 0;
		}
		bool want_dead = data.effectType == ACTION_EFFECT_E.FUKKATSU;
		TARGET_DIR dir = ai.direction;
		TARGET_RANGE range = ai.range;
		int num = 0;
		if (dir == TARGET_DIR.ME) {
			list[num++] = actor;
			return num;
		}
		BTL_CHARA_INFO[] all = man.GetCharaInfoPtr();
		System.Collections.Generic.List<BTL_CHARA_INFO> side = new System.Collections.Generic.List<BTL_CHARA_INFO>();
		foreach (BTL_CHARA_INFO c in all) {
			if (!c.IsEnable() || c.escape || c.IsAlive() == want_dead) {
				continue;
			}
			if (dir == TARGET_DIR.ENEMY && c.IsSide() == actor.IsSide()) {
				continue;
			}
			if (dir == TARGET_DIR.SIDE && c.IsSide() != actor.IsSide()) {
				continue;
			}
			if ((range == TARGET_RANGE.GROUP_OMIT_SELF || range == TARGET_RANGE.ALL_OMIT_SELF) && c == actor) {
				continue;
			}
			side.Add(c);
		}
		switch (range) {
		case TARGET_RANGE.GROUP:
		case TARGET_RANGE.GROUP_OMIT_SELF:
			foreach (BTL_CHARA_INFO c in side) {
				if (c.group_id == ai.target_group_id && num < list.Length) {
					list[num++] = c;
				}
			}
			break;
		case TARGET_RANGE.ALL:
		case TARGET_RANGE.ALL_OMIT_SELF:
			foreach (BTL_CHARA_INFO c in side) {
				if (num < list.Length) {
					list[num++] = c;
				}
			}
			break;
		case TARGET_RANGE.TWO_RANDOM:
			foreach (BTL_CHARA_INFO c in side) {
				if (num < 2 && num < list.Length) {
					list[num++] = c;
				}
			}
			break;
		default:
			{
				BTL_CHARA_INFO target = null;
				foreach (BTL_CHARA_INFO c in all) {
					if (c.IsEnable() && !c.escape && c.group_id == ai.target_group_id && c.group_list_id == ai.target_group_list_id) {
						target = c;
					}
				}
				if (target != null && dir != TARGET_DIR.BOTH && (target.IsSide() == actor.IsSide()) != (dir == TARGET_DIR.SIDE)) {
					target = null;
				}
				if (target == null) {
					foreach (BTL_CHARA_INFO c in side) {
						if (target == null && c.group_id == ai.target_group_id) {
							target = c;
						}
					}
				}
				if (target == null && side.Count > 0) {
					target = side[0];
				}
				if (target != null) {
					list[num++] = target;
					if (range == TARGET_RANGE.TWO && num < list.Length) {
						list[num++] = target;
					}
				}
			}
			break;
		}
		return num;
	}
}
