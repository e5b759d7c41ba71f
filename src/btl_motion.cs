// Plain stand-in for the motion sequences that show an action without a motion script (the original renderer's "easy motion" sequences): they keep each sequence's step and frames, move the characters' motions and end when the frames have run; nothing is drawn.
using UnityEngine;

/// <summary>
/// Motion sequences of actions that have no motion script. A sequence of mode ACTION plays the
/// actor's motion and, halfway through, the hit on the targets (numbers, flashes, reactions and
/// deaths); the battle message steps with it. Modes: 1 action, 2 an action that could not be
/// done, 3 a death, 6 a threatened attack, 27 the fall of tension after acting, 37 a target's
/// reaction.
/// </summary>
public static class btl_motion
{
	public const int EZMOS_MODE_ACTION = 1;
	public const int EZMOS_MODE_ERR = 2;
	public const int EZMOS_MODE_DEAD = 3;
	public const int EZMOS_MODE_THREATEN = 6;
	public const int EZMOS_MODE_TAME_DOWN = 27;
	public const int EZMOS_MODE_REACT = 37;

	const string MOT_ATTACK = "攻撃";
	const string MOT_SPELL = "呪文";
	const string MOT_SKILL = "特技";

	public static EZMOS_SEQ[] ez_motion;

	static bool s_bouganOn;
	static int s_dressChangeID = -1;
	static int s_dressChangeFrame;

	/// <summary>Frames (30 fps) a dress change and a short sequence take.</summary>
	const int DRESS_CHANGE_FRAMES = 30;
	const int SHORT_FRAMES = 10;

	public static void EzMosInitAll()
	{
		for (int i = 0; i < ez_motion.Length; i++) {
			ez_motion[i].ZeroClear();
		}
	}

	/// <summary>A free sequence (it stays free until a sequence is set on it); null when all are running.</summary>
	public static EZMOS_SEQ EzMosGetSeq()
	{
		for (int i = 0; i < ez_motion.Length; i++) {
			if (!ez_motion[i].active) {
				return ez_motion[i];
			}
		}
		return null;
	}

	/// <summary>True while a sequence of that mode runs.</summary>
	public static bool EzMosSearchSeq(int mode)
	{
		for (int i = 0; i < ez_motion.Length; i++) {
			if (ez_motion[i].active && ez_motion[i].mode == mode) {
				return true;
			}
		}
		return false;
	}

	/// <summary>True when no sequence runs any more.</summary>
	public static bool EzMosSearchRunSeqAll()
	{
		for (int i = 0; i < ez_motion.Length; i++) {
			if (ez_motion[i].active) {
				return false;
			}
		}
		return true;
	}

	/// <summary>True when the action's own sequences (not the reactions and deaths they left) are over.</summary>
	public static bool EzMosCheckActFinish()
	{
		for (int i = 0; i < ez_motion.Length; i++) {
			EZMOS_SEQ s = ez_motion[i];
			if (s.active && (s.mode == EZMOS_MODE_ACTION || s.mode == EZMOS_MODE_ERR || s.mode == EZMOS_MODE_THREATEN)) {
				return false;
			}
		}
		return true;
	}

	/// <summary>Ends the reactions of the characters that act next, so they can start at once.</summary>
	public static void EzMosClearSkipSeq(int[] list, int num)
	{
		for (int i = 0; i < ez_motion.Length; i++) {
			EZMOS_SEQ s = ez_motion[i];
			if (!s.active || s.mode != EZMOS_MODE_REACT) {
				continue;
			}
			for (int j = 0; j < num; j++) {
				if (list[j] == s.scene_id) {
					EndSeq(mloop.GetMainScene(), s);
					break;
				}
			}
		}
	}

	static void StartSeq(EZMOS_SEQ seq, int mode, int scene_id, VIS_COMMAND_OBJ visobj)
	{
		seq.active = true;
		seq.mode = mode;
		seq.step = 0;
		seq.frame = 0;
		seq.scene_id = scene_id;
		if (visobj != null) {
			seq.visobj.Copy(visobj);
		} else {
			seq.visobj.Clear();
		}
	}

	static void EndSeq(dqCScene scene, EZMOS_SEQ seq)
	{
		if (seq.mode != EZMOS_MODE_DEAD && scene.GetCharacter(seq.scene_id) != null) {
			btl_ext_func.SetBaseMotion(scene, seq.scene_id, MTN.NO_INT);
		}
		seq.active = false;
	}

	/// <summary>The motion an action is shown with: an attack, a spell, or a skill.</summary>
	static string GetActionMotion(ACTION_LIST_E act)
	{
		if (act == ACTION_LIST_E.ATTACK || act == ACTION_LIST_E.ATTACK_2 || act == ACTION_LIST_E.CONFUSE_P || act == ACTION_LIST_E.CONFUSE_M) {
			return MOT_ATTACK;
		}
		ACTION_DATA data = btl_act.bactGetActionData(act);
		if (data != null && data.usedMP > 0) {
			return MOT_SPELL;
		}
		return MOT_SKILL;
	}

	/// <summary>Starts the sequence of an action that was done; 0 when it started.</summary>
	public static int BTL_END_STAT_OK_ACTION(dqCScene scene, EZMOS_SEQ_ARG arg)
	{
		if (arg.seq == null) {
			return -1;
		}
		StartSeq(arg.seq, EZMOS_MODE_ACTION, arg.visobj.act_scene_id, arg.visobj);
		btl_ext_func.BattleChangeMotion(scene, arg.visobj.act_scene_id, GetActionMotion(arg.visobj.action_tagid), MTN.NO_LOOP | MTN.NO_INT);
		return 0;
	}

	/// <summary>Starts the sequence of an action that could not be done (the actor only stirs); 0 when it started.</summary>
	public static int EZMOS_ENDSTAT_ERR_ACTION(dqCScene scene, EZMOS_SEQ_ARG arg, BTL_END_STAT end_status)
	{
		if (arg.seq == null) {
			return -1;
		}
		StartSeq(arg.seq, EZMOS_MODE_ERR, arg.visobj.act_scene_id, arg.visobj);
		return 0;
	}

	/// <summary>Starts the attack a threatened character answers with (the action waits for it).</summary>
	public static void EZMOS_SET_THREATEN_ATTACK(dqCScene scene, EZMOS_SEQ_ARG arg)
	{
		if (arg.seq == null) {
			return;
		}
		StartSeq(arg.seq, EZMOS_MODE_THREATEN, arg.visobj.act_scene_id, arg.visobj);
		btl_ext_func.BattleChangeMotion(scene, arg.visobj.act_scene_id, MOT_ATTACK, MTN.NO_LOOP | MTN.NO_INT);
	}

	/// <summary>The actor's tension falls after it acted: a short sequence on the actor.</summary>
	public static void EZMOS_SET_TAME_DOWN(dqCScene scene, EZMOS_SEQ_ARG arg)
	{
		if (arg.seq == null || arg.visobj == null) {
			return;
		}
		StartSeq(arg.seq, EZMOS_MODE_TAME_DOWN, arg.visobj.act_scene_id, arg.visobj);
	}

	/// <summary>
	/// Shows what an action did to its targets: the numbers over them, a flash and a reaction on
	/// each one hit, and the death of those it killed.
	/// </summary>
	public static void ShowImpact(dqCScene scene, VIS_COMMAND_OBJ visobj)
	{
		for (int i = 0; i < visobj.target_idnum; i++) {
			BTL_ACTION_TARGETINFO tgt = visobj.target_info[i];
			int sid = tgt.target_scene_id;
			if (sid < 0 || scene.GetCharacter(sid) == null) {
				continue;
			}
			int point = tgt.GetTotalChngPoint();
			if (point > 0) {
				bool heal = tgt.msg_info.default_effect != ACTION_EFFECT_E.DAMAGE;
				dq_btleffect.SetHitPointScore(sid, point, heal);
				if (!heal) {
					dq_btleffect.SetCharaFlush(sid);
					if (btl_ext_func.DqHitEffect != null) {
						btl_ext_func.DqHitEffect.Start(8);
					}
				}
			}
			if (tgt.reaction == BTL_DMG_REACT.DEAD || tgt.reaction == BTL_DMG_REACT.DEAD2) {
				EZMOS_SEQ dead = EzMosGetSeq();
				if (dead != null) {
					StartSeq(dead, EZMOS_MODE_DEAD, sid, null);
					btl_ext_func.BattleChangeMotion(scene, sid, BTL_MOT_NAME.DEAD, MTN.NO_LOOP | MTN.NO_INT);
				}
			} else if (tgt.reaction == BTL_DMG_REACT.DMG || tgt.reaction == BTL_DMG_REACT.DMG2) {
				EZMOS_SEQ react = EzMosGetSeq();
				if (react != null) {
					StartSeq(react, EZMOS_MODE_REACT, sid, null);
					btl_ext_func.BattleChangeMotion(scene, sid, BTL_MOT_NAME.DAMAGE, MTN.NO_LOOP | MTN.NO_INT);
				}
			}
		}
	}

	/// <summary>Steps every running sequence by a frame.</summary>
	public static void SuperEzMotionSeq(dqCScene scene)
	{
		for (int i = 0; i < ez_motion.Length; i++) {
			EZMOS_SEQ s = ez_motion[i];
			if (!s.active) {
				continue;
			}
			if (s.before_seq != null && s.before_seq.active) {
				continue;
			}
			CCharacter2 chr = scene.GetCharacter(s.scene_id);
			s.frame++;
			switch (s.mode) {
			case EZMOS_MODE_ACTION:
			case EZMOS_MODE_THREATEN:
				// The hit lands halfway through the actor's motion; the sequence ends with it once
				// the action's messages are shown.
				if (s.step == 0 && (chr == null || chr.GetNowMotionRate() >= 0.5f)) {
					ShowImpact(scene, s.visobj);
					s.step = 1;
				}
				if (s.step == 1 && StepActionMessage(s.visobj) && (chr == null || chr.CheckMotionEnd())) {
					EndSeq(scene, s);
				}
				break;
			case EZMOS_MODE_ERR:
				if (StepActionMessage(s.visobj) && s.frame >= GameDeltaFrame.TIMESPEED_ADJUSTRATE(SHORT_FRAMES)) {
					EndSeq(scene, s);
				}
				break;
			case EZMOS_MODE_DEAD:
				if (chr == null || chr.CheckMotionEnd()) {
					FinishDeath(scene, s.scene_id);
					s.active = false;
				}
				break;
			case EZMOS_MODE_REACT:
				if (chr == null || chr.CheckMotionEnd()) {
					EndSeq(scene, s);
				}
				break;
			default:
				if (s.frame >= GameDeltaFrame.TIMESPEED_ADJUSTRATE(SHORT_FRAMES)) {
					EndSeq(scene, s);
				}
				break;
			}
		}
	}

	/// <summary>Shows the action's messages one after another (the next once the one shown has ended); true when all are shown.</summary>
	static bool StepActionMessage(VIS_COMMAND_OBJ vis)
	{
		CBtlMessage mess = dq_battle.BtlMess;
		if (mess.CheckEnd(vis.unique_id)) {
			return true;
		}
		if (mess.CheckEnd() != 0) {
			mess.StepNext();
		}
		return false;
	}

	/// <summary>After its death motion a monster vanishes (its death effect starts); a party member lies in its coffin.</summary>
	public static void FinishDeath(dqCScene scene, int scene_id)
	{
		if (scene_id >= 4) {
			dq_btleffect.StartDeadEffect(scene_id);
			scene.ResetActive(SCNID.CHARA, scene_id);
		} else {
			btl_pcinfo.btlPCInfo[scene_id].SetCoffinState(0);
			btl_ext_func.SetBaseMotion(scene, scene_id, MTN.NO_INT);
		}
	}

	/// <summary>Turns a texture animation of a character (a face, a blink) on or off.</summary>
	public static void BattleTexAnimeCtrl(CCharacter2 chr, string name, bool is_on = true)
	{
		if (chr == null) {
			return;
		}
		if (is_on) {
			chr.TexAnimeOn(name);
		} else {
			chr.TexAnimeOff(name);
		}
	}

	/// <summary>Shows or hides the party's hat object.</summary>
	public static void BouganObjOnOff(dqCScene scene, bool is_on)
	{
		s_bouganOn = is_on;
	}

	public static void InitBtlTmpObj(dqCScene scene)
	{
		s_bouganOn = false;
	}

	public static void DeleteBtlTmpObj(dqCScene scene)
	{
		s_bouganOn = false;
	}

	/// <summary>Starts (or with -1 ends) the dress change of a member.</summary>
	public static void InitDressChangeBase(int scene_id)
	{
		s_dressChangeID = scene_id;
		s_dressChangeFrame = 0;
	}

	/// <summary>Steps the dress change (the member's look changes while it spins); true once its frames have run.</summary>
	public static bool LoopDressChangeBase(dqCScene scene)
	{
		if (s_dressChangeID < 0) {
			return true;
		}
		s_dressChangeFrame++;
		return s_dressChangeFrame >= GameDeltaFrame.TIMESPEED_ADJUSTRATE(DRESS_CHANGE_FRAMES);
	}
}
