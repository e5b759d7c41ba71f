using System.Collections.Generic;

/// <summary>
/// Works out what an action would do without doing it (the player AI's forecast): for each
/// character the action reaches, its numbers before and after and the result of the action's
/// effect, into a brsCActionResult. The characters themselves are not changed. The formulas are
/// the plainest reading of the action table's values (ACTION_DATA's general parameters):
/// <list type="bullet">
/// <item>weapon damage (NORMAL): attack power times [0] percent, less half the target's defence;</item>
/// <item>spell damage (SPELL), heal and MP: a roll from [0] to [1], damage lessened by a third per
/// resistance level ([3]);</item>
/// <item>either damage multiplied by the actor's tension (btl_calc) when the action takes tension,
/// and halved on a target on guard (STATE_GUARD);</item>
/// <item>death and status: chance [2] percent, lessened by a third per resistance level;</item>
/// <item>raise and lower of defence: the percent btl_act gives, of the target's base defence;</item>
/// <item>revival: the chance and HP rate of CActionData.GetRevivalActionParam;</item>
/// <item>tension: one level up to the actor's limit.</item>
/// </list>
/// A chance comes true in the forecast as the dice (SetRand) judge it.
/// </summary>
public class CBtlActionAnalyze
{
	private bcalcRand		m_rand;
	private CBattleCharaMan	m_chara_man;
	private CMonsterAI		m_param_man;
	private bool			m_in_ai;
	private bool			m_in_order;

	public void SetRand(bcalcRand rand)
	{
		m_rand = rand;
	}

	public void SetBattleCharaMan(CBattleCharaMan man)
	{
		m_chara_man = man;
	}

	public void SetActionParamMan(CMonsterAI man)
	{
		m_param_man = man;
	}

	/// <summary>Opens a forecast.</summary>
	public void StartAI()
	{
		m_in_ai = true;
	}

	public void EndAI()
	{
		m_in_ai = false;
	}

	/// <summary>Opens one action order, whose action entries come from man.</summary>
	public void StartOrder(CMonsterAI man)
	{
		m_param_man = man;
		m_in_order = true;
	}

	public void EndOrder()
	{
		m_in_order = false;
	}

	/// <summary>Makes the order of a character from what it is about to do (its ai_params).</summary>
	public void GetOrderAI(BTL_ORDER_INFO order, BTL_CHARA_INFO chara)
	{
		order.Clear();
		order.actor = chara;
		order.action_id = chara.ai_params.action_id;
		order.p_action_data = chara.ai_params.p_action_data;
		if (order.p_action_data == null && m_param_man != null) {
			order.p_action_data = m_param_man.getActionDataPtr(order.action_id);
		}
		order.target_num = btl_act.bactChooseTarget(m_chara_man, chara, chara.ai_params, order.p_action_data, order.target);
	}

	public void ClearResult(brsCActionResult result)
	{
		result.Clear();
	}

	/// <summary>Works out the order's action on each of its targets into result.</summary>
	public void ActionAnalyze(brsCActionResult result, BTL_ORDER_INFO order, ActionEtcResult etc)
	{
		etc.Initialize();
		if (!m_in_ai || !m_in_order || order.actor == null || order.p_action_data == null) {
			return;
		}
		CActionData act = new CActionData();
		act.SetActionData(order.action_id);
		if (act.GetActionData() == null) {
			return;
		}
		BTL_TARGET_INFO actor_info = new BTL_TARGET_INFO();
		actor_info.SetCharaInfo(order.actor);
		BTL_EXTRA_INFO extra = new BTL_EXTRA_INFO();
		extra.SetUsedMP(order.actor.GetUseMp(act.GetUseMP()));

		// Distinct targets in the order they come; a target hit twice keeps its place and its
		// numbers carry on from the first hit.
		List<BTL_CHARA_INFO> distinct = new List<BTL_CHARA_INFO>();
		Dictionary<BTL_CHARA_INFO, brsCTargetInfo> now = new Dictionary<BTL_CHARA_INFO, brsCTargetInfo>();
		for (int i = 0; i < order.target_num; i++) {
			if (!distinct.Contains(order.target[i])) {
				distinct.Add(order.target[i]);
			}
		}
		extra.SetGroupNum(distinct.Count);
		extra.SetGroupActNum(order.target_num);
		etc.m_ActionFlag = true;

		for (int i = 0; i < order.target_num; i++) {
			BTL_CHARA_INFO target = order.target[i];
			BTL_TARGET_INFO target_info = new BTL_TARGET_INFO();
			target_info.SetCharaInfo(target);
			ActCalcInfo calc = new ActCalcInfo();
			calc.SetInfo(actor_info, target_info, extra);
			calc.SetGenRnd(m_rand);
			extra.SetGroupOffset(distinct.IndexOf(target));
			extra.SetGroupActCnt(i);
			NEW_ACTION_INFO info = new NEW_ACTION_INFO();
			info.SetInfo(act, calc);

			brsCAction one = new brsCAction(order.action_id, order.actor, target, extra.GetTargetGroupOffset());
			brsCTargetInfo last;
			if (now.TryGetValue(target, out last)) {
				one.GetBeforeInfo().Copy(last);
				one.GetAfterInfo().Copy(last);
			}
			if (AnalyzeEffect(info, one)) {
				extra.AddEffectiveCnt(1);
			}
			now[target] = one.GetAfterInfo();
			result.Add(one);
		}
		etc.m_EffectiveAction = extra.GetEffectiveActionCnt();
	}

	/// <summary>A rate from a resistance level: a third less per level (level 3 stops it).</summary>
	static float ResistRate(BTL_CHARA_INFO target, CActionData act)
	{
		int resist = act.GetGeneralParameter(3);
		if (resist <= 0) {
			return 1.0f;
		}
		return (3 - target.GetSpellDefence((SPELL_DEFENCE)(resist - 1))) / 3.0f;
	}

	/// <summary>A chance in percent ([2]; 0 read as a sure thing), lessened by the resistance.</summary>
	static float Chance(BTL_CHARA_INFO target, CActionData act)
	{
		int percent = act.GetGeneralParameter(2);
		if (percent <= 0) {
			percent = 100;
		}
		return percent / 100.0f * ResistRate(target, act);
	}

	/// <summary>Fills one target's result; true when the action changes something on it.</summary>
	private bool AnalyzeEffect(NEW_ACTION_INFO info, brsCAction one)
	{
		CActionData act = info.ActionData();
		ActCalcInfo calc = info.CalcInfo();
		BTL_CHARA_INFO actor = calc.GetActor().GetCharaInfo();
		BTL_CHARA_INFO target = calc.GetTarget().GetCharaInfo();
		bcalcRand rnd = calc.GetGenRnd();
		brsCTargetInfo before = one.GetBeforeInfo();
		brsCTargetInfo after = one.GetAfterInfo();
		int low = act.GetGeneralParameter(0);
		int high = act.GetGeneralParameter(1);

		if (act.IsDamageAction()) {
			float value;
			if (act.GetDamageType() == ACTION_DAMAGE_E.SPELL) {
				value = rnd.GetValue(low, high) * ResistRate(target, act);
			} else {
				int percent = (low > 0) ? low : 100;
				value = actor.sts_param.power[1] * percent / 100.0f - before.GetDefensePts() / 2.0f;
			}
			if (act.GetTameEffect() == ACTION_TAME.EFFECTIVE) {
				value *= btl_calc.baclMonsterTameMulDamage(actor.GetEffectiveTameLevel(), calc.GetTarget().GetTameDefense());
			}
			if ((before.GetStatus() & (long)STATE_E.STATE_GUARD) != 0) {
				value /= 2;
			}
			int origin = (value > 0f) ? (int)value : 0;
			int dealt = System.Math.Min(origin, before.GetHP());
			one.damage = new brsCDamage(origin, dealt);
			after.SetHP(before.GetHP() - dealt);
			return dealt > 0;
		}
		if (act.IsHealAction()) {
			int lost = before.IsDead() ? 0 : before.GetMaxHP() - before.GetHP();
			int value = act.IsHealFullAction() ? lost : System.Math.Min(rnd.GetValue(low, high), lost);
			one.heal = new brsCHeal(value);
			after.SetHP(before.GetHP() + value);
			return value > 0;
		}
		if (act.IsMpHealAction() || act.GetEffectType() == ACTION_EFFECT_E.MAHOAGERU) {
			int value = System.Math.Min(rnd.GetValue(low, high), before.GetMaxMP() - before.GetMP());
			one.mp_heal = new brsCMpHeal(value);
			after.SetMP(before.GetMP() + value);
			return value > 0;
		}
		if (act.IsMpDamageAction()) {
			int value = System.Math.Min(rnd.GetValue(low, high), before.GetMP());
			one.mp_damage = new brsCMpDamage(value);
			after.SetMP(before.GetMP() - value);
			return value > 0;
		}
		if (act.IsDeathAction()) {
			float prob = Chance(target, act);
			one.death = new brsCDeath(prob, act.IsZibakuAction());
			if (!before.IsDead() && rnd.Judge(prob)) {
				after.SetHP(0);
				after.SetStatus(before.GetStatus() | (long)STATE_E.STATE_DEATH);
				return true;
			}
			return false;
		}
		if (act.IsRevivalAction()) {
			float prob, hp_rate;
			act.GetRevivalActionParam(out prob, out hp_rate);
			one.revival = new brsCRevival(hp_rate, !before.IsDead());
			if (before.IsDead() && rnd.Judge(prob)) {
				after.SetHP(System.Math.Max(1, (int)(before.GetMaxHP() * hp_rate)));
				after.SetStatus(before.GetStatus() & ~(long)STATE_E.STATE_DEATH);
				return true;
			}
			return false;
		}
		if (act.GetEffectType() == ACTION_EFFECT_E.TAME) {
			int level = System.Math.Min(before.GetTame() + 1, target.GetTameLevelLimit());
			if (level < before.GetTame()) {
				level = before.GetTame();
			}
			brsCTame.SUPER_HIGH_TENSION sht = (level >= BTL_CHARA_INFO.TAME_LEVEL_LIMIT) ? brsCTame.SUPER_HIGH_TENSION.ON : brsCTame.SUPER_HIGH_TENSION.OFF;
			one.tame = new brsCTame(level - before.GetTame(), sht);
			after.SetTame(level);
			return level > before.GetTame();
		}
		int stat_id = 0;
		long off = 0L;
		if (act.IsStatusOnAction(ref stat_id) || act.IsStatusOffAction(ref off)) {
			long on = (stat_id > 0) ? (1L << stat_id) : 0L;
			int chg_def = 0;
			int chg_agi = 0;
			int def_pts = 0;
			int agi_pts = 0;
			if (act.IsChangeParamAction(ref chg_def, ref chg_agi)) {
				def_pts = target.sts_param.defence[0] * chg_def / 100;
				agi_pts = target.sts_param.agility[0] * chg_agi / 100;
			}
			float prob = (on != 0L) ? Chance(target, act) : 1.0f;
			one.status_onoff = new brsCStatusOnOff(prob, on, off, def_pts, agi_pts, chg_def / 100.0f, chg_agi / 100.0f);
			if (!rnd.Judge(prob)) {
				return false;
			}
			after.SetStatus((before.GetStatus() | on) & ~off);
			after.SetDefensePts(before.GetDefensePts() + def_pts);
			return after.GetStatus() != before.GetStatus() || def_pts != 0 || agi_pts != 0;
		}
		return false;
	}
}
