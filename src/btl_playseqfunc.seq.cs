// Plain stand-in for the battle's play-sequence handlers (the original renderer's action presentation): they run an action's motion script code by code, play the motions, show the hits and let the turn end when the frames have run; nothing is drawn.
using System;
using UnityEngine;

/// <summary>
/// The play-sequence handlers, indexed by BTL_PLAY_SEQ_ID, and the motion-script codes BPS_CTRL
/// runs. A code is an id and its arguments (BIC_ARG type 0: i32, 1: float, 2: text):
/// <list type="bullet">
/// <item>BIC_CODE_MOTION (1) text motion: the actor plays the motion; the code ends with it.</item>
/// <item>BIC_CODE_WAIT (2) i32 frames: waits that many 30 fps frames.</item>
/// <item>BIC_CODE_IMPACT (3): the hit on the targets (numbers, flashes, reactions, deaths) and
/// the messages of the targets' results.</item>
/// <item>BIC_CODE_CAMERA (4) i32 script: runs a battle camera script.</item>
/// <item>BIC_CODE_MESNEXT (5): turns the message page.</item>
/// </list>
/// When the codes are done the sequence hands over to BPS_END, which ends the turn once the
/// action's messages and numbers are shown.
/// </summary>
public static partial class btl_playseqfunc
{
	public delegate int BTL_PLAY_SEQ_FUNC(dqCScene scene, BTL_PLAY_SEQ seq);
	public delegate int BTL_PLAY_SEQ_RUN(dqCScene scene, BTL_PLAY_SEQ seq);

	public const int BIC_CODE_MOTION = 1;
	public const int BIC_CODE_WAIT = 2;
	public const int BIC_CODE_IMPACT = 3;
	public const int BIC_CODE_CAMERA = 4;
	public const int BIC_CODE_MESNEXT = 5;

	public const int BIC_ARG_INT = 0;
	public const int BIC_ARG_FLOAT = 1;
	public const int BIC_ARG_STRING = 2;

	/// <summary>The party's victory motion.</summary>
	const string MOT_WIN = "勝利";

	/// <summary>The unit id of the motion scripts common to all (effects with no actor of their own).</summary>
	const int COMMON_UNIT_ID = 10000;

	static btl_playseqfunc()
	{
		btl_play_seq_run = new BTL_PLAY_SEQ_RUN[(int)BTL_PLAY_SEQ_ID.BPS_MAX];
		btl_play_seq_start = new BTL_PLAY_SEQ_FUNC[(int)BTL_PLAY_SEQ_ID.BPS_MAX];
		btl_play_seq_run[(int)BTL_PLAY_SEQ_ID.BPS_NONE] = BPS_NONE_RUN;
		btl_play_seq_run[(int)BTL_PLAY_SEQ_ID.BPS_CTRL] = BPS_CTRL_RUN;
		btl_play_seq_run[(int)BTL_PLAY_SEQ_ID.BPS_END] = BPS_END_RUN;
		btl_play_seq_run[(int)BTL_PLAY_SEQ_ID.BPS_SKIP] = BPS_SKIP_RUN;
		btl_play_seq_run[(int)BTL_PLAY_SEQ_ID.BPS_DEAD] = BPS_DEAD_RUN;
		btl_play_seq_run[(int)BTL_PLAY_SEQ_ID.BPS_CHARA_FADE_IN] = BPS_CHARA_FADE_RUN;
		btl_play_seq_run[(int)BTL_PLAY_SEQ_ID.BPS_REACTION] = BPS_REACTION_RUN;
		btl_play_seq_start[(int)BTL_PLAY_SEQ_ID.BPS_CTRL] = BPS_CTRL_START_FUNC;
		btl_play_seq_start[(int)BTL_PLAY_SEQ_ID.BPS_DEAD] = BPS_MOTION_START_FUNC;
		btl_play_seq_start[(int)BTL_PLAY_SEQ_ID.BPS_REACTION] = BPS_MOTION_START_FUNC;
	}

	/// <summary>A new action: no hit has landed yet.</summary>
	public static void InitImpactCnt()
	{
		gImpactCounter = 0;
	}

	/// <summary>Forgets what the last battle's sequences left (motion names, the script being played).</summary>
	public static void ClearGlobalMembers()
	{
		gImpactCounter = 0;
		play_bic_com = null;
		bUsePreload = false;
		bPreload = false;
		for (int i = 0; i < g_chr_mot.Length; i++) {
			g_chr_mot[i] = null;
		}
	}

	/// <summary>Takes a free slot, gives it a kind and the actor, and calls the kind's start; null when none is free.</summary>
	static BTL_PLAY_SEQ StartSeq(dqCScene scene, BTL_PLAY_SEQ_ID id, int scene_id)
	{
		BTL_PLAY_SEQ seq = btl_playseq.btlPlaySeq.GetSeq();
		if (seq == null) {
			return null;
		}
		seq.Init();
		seq.seq_id = id;
		seq.act_scene_id = scene_id;
		seq.chara = scene.GetCharacter(scene_id);
		seq.obj_typ = BTL_PLAY_SEQ.BPS_OBJ_CHARA;
		BTL_PLAY_SEQ_FUNC start = btl_play_seq_start[(int)id];
		if (start != null) {
			start(scene, seq);
		}
		return seq;
	}

	/// <summary>
	/// Starts the motion script of an action (that unit_id has for act_id; 10000: the common
	/// ones) acted by scene_id, as the action being shown (dq_battle.btlMainInfo.vis_com_obj).
	/// Without a script the sequence ends at once, and the turn with it.
	/// </summary>
	public static void BPS_CTRL_START(int unit_id, int scene_id, ACTION_LIST_E act_id)
	{
		dqCScene scene = mloop.GetMainScene();
		BIC_COMMAND com = null;
		if (btl_motinfo.btlMotInfoMan != null) {
			com = btl_motinfo.btlMotInfoMan.SearchActID(unit_id == COMMON_UNIT_ID ? COMMON_UNIT_ID : unit_id, act_id);
		}
		play_bic_com = com;
		BTL_PLAY_SEQ seq = StartSeq(scene, BTL_PLAY_SEQ_ID.BPS_CTRL, scene_id);
		if (seq == null) {
			return;
		}
		VIS_COMMAND_OBJ vis = dq_battle.btlMainInfo.vis_com_obj;
		if (vis != null) {
			seq.vis_com_obj.Copy(vis);
		}
		seq.vis_com_obj.action_tagid = act_id;
		if (com != null) {
			seq.bic_com.Copy(com);
		} else {
			seq.bic_com.Clear();
		}
		seq.code_step = 0;
		seq.step = 0;
		if (DebugDefs.BATTLE_PLAYSEQ_LOG_OUT) {
			BattleDebug.Log(string.Format("BPS_CTRL_START unit {0} scene {1} {2}: {3} codes", unit_id, scene_id, act_id, seq.bic_com.code_num));
		}
	}

	static int BPS_CTRL_START_FUNC(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		seq.cnt = 0;
		return BPS_RET_true;
	}

	static int BPS_MOTION_START_FUNC(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		seq.cnt = 0;
		return BPS_RET_true;
	}

	static int BPS_NONE_RUN(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		return BPS_RET_EXIT;
	}

	/// <summary>A code's argument as an i32 (0 when it is missing).</summary>
	static int ArgInt(BIC_CODE code, int index)
	{
		if (code.arg == null || index >= code.arg_num || code.arg[index].dat == null || code.arg[index].dat.isNull) {
			return 0;
		}
		BytePtr p = new BytePtr(code.arg[index].dat.bytes, code.arg[index].dat.pos);
		return code.arg[index].type == BIC_ARG_FLOAT ? (int)p.GetFloat() : p.GetInt32();
	}

	/// <summary>A code's argument as text (empty when it is missing).</summary>
	static string ArgString(BIC_CODE code, int index)
	{
		if (code.arg == null || index >= code.arg_num || code.arg[index].dat == null || code.arg[index].dat.isNull) {
			return string.Empty;
		}
		BytePtr p = new BytePtr(code.arg[index].dat.bytes, code.arg[index].dat.pos);
		return p.GetString(code.arg[index].offset - 4, true);
	}

	/// <summary>
	/// Runs the action's script: each frame the code at code_step runs until it is done (step 1:
	/// waiting on it), then the next; after the last code the sequence hands over to BPS_END.
	/// </summary>
	static int BPS_CTRL_RUN(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		if (seq.turn_end) {
			seq.End();
			return BPS_RET_EXIT;
		}
		CBtlPlaySeq man = btl_playseq.btlPlaySeq;
		if (btl_script2.btlCamera2.mess_step_flg) {
			// The action's own message shows as its sequence starts.
			btl_script2.btlCamera2.mess_step_flg = false;
			man.MesNext();
		}
		if (seq.code_step >= seq.bic_com.code_num) {
			BTL_PLAY_SEQ end = man.GetSeq();
			if (end != null) {
				seq.Succee(end);
				end.seq_id = BTL_PLAY_SEQ_ID.BPS_END;
				end.chara = seq.chara;
				end.act_scene_id = seq.act_scene_id;
			}
			if (seq.chara != null && seq.act_scene_id >= 0) {
				btl_ext_func.SetBaseMotion(scene, seq.act_scene_id, MTN.NO_INT);
			}
			seq.End();
			return BPS_RET_EXIT;
		}
		BIC_CODE code = seq.bic_com.code[seq.code_step];
		bool done = true;
		switch (code.code) {
		case BIC_CODE_MOTION:
			if (seq.step == 0) {
				string name = ArgString(code, 0);
				if (seq.chara != null) {
					seq.chara.SetMotion(name, MTN.NO_LOOP | MTN.NO_INT);
				}
				if (seq.act_scene_id >= 0 && seq.act_scene_id < g_chr_mot.Length) {
					g_chr_mot[seq.act_scene_id] = name;
				}
				seq.step = 1;
			}
			done = seq.chara == null || seq.chara.CheckMotionEnd();
			break;
		case BIC_CODE_WAIT:
			if (seq.step == 0) {
				seq.wait_step = GameDeltaFrame.TIMESPEED_ADJUSTRATE(ArgInt(code, 0));
				seq.step = 1;
			}
			done = --seq.wait_step <= 0;
			break;
		case BIC_CODE_IMPACT:
			Impact(scene, seq);
			break;
		case BIC_CODE_CAMERA:
			if (man.camera_flg) {
				btl_script2.btlCamera2.RunScript(scene, ArgInt(code, 0));
			}
			break;
		case BIC_CODE_MESNEXT:
			man.MesNext();
			break;
		default:
			BattleDebug.LogWarning("BPS_CTRL: unknown code " + code.code);
			break;
		}
		if (done) {
			seq.code_step++;
			seq.step = 0;
		}
		return BPS_RET_true;
	}

	/// <summary>
	/// The hit: numbers and flashes on the targets, a reaction (or death) sequence for each one
	/// hit, and a message page for each target's result.
	/// </summary>
	static void Impact(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		gImpactCounter++;
		VIS_COMMAND_OBJ vis = seq.vis_com_obj;
		CBtlPlaySeq man = btl_playseq.btlPlaySeq;
		for (int i = 0; i < vis.target_idnum; i++) {
			BTL_ACTION_TARGETINFO tgt = vis.target_info[i];
			int sid = tgt.target_scene_id;
			if (sid < 0 || scene.GetCharacter(sid) == null) {
				continue;
			}
			int point = tgt.GetTotalChngPoint();
			bool damage = tgt.msg_info.default_effect == ACTION_EFFECT_E.DAMAGE;
			if (point > 0 && man.damage_popup_flg) {
				dq_btleffect.SetHitPointScore(sid, point, !damage);
			}
			if (damage && point > 0) {
				dq_btleffect.SetCharaFlush(sid);
			}
			if (tgt.reaction == BTL_DMG_REACT.DEAD || tgt.reaction == BTL_DMG_REACT.DEAD2) {
				BTL_PLAY_SEQ dead = StartSeq(scene, BTL_PLAY_SEQ_ID.BPS_DEAD, sid);
				if (dead != null) {
					btl_ext_func.BattleChangeMotion(scene, sid, BTL_MOT_NAME.DEAD, MTN.NO_LOOP | MTN.NO_INT);
				}
			} else if (tgt.reaction == BTL_DMG_REACT.DMG || tgt.reaction == BTL_DMG_REACT.DMG2) {
				BTL_PLAY_SEQ react = StartSeq(scene, BTL_PLAY_SEQ_ID.BPS_REACTION, sid);
				if (react != null) {
					btl_ext_func.BattleChangeMotion(scene, sid, BTL_MOT_NAME.DAMAGE, MTN.NO_LOOP | MTN.NO_INT);
				}
			}
		}
	}

	/// <summary>
	/// Waits for the action's messages and numbers (turning a page whenever the message window is
	/// idle), then ends the turn.
	/// </summary>
	static int BPS_END_RUN(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		CBtlPlaySeq man = btl_playseq.btlPlaySeq;
		int uid = seq.vis_com_obj.unique_id;
		if (!dq_battle.BtlMess.CheckEnd(uid)) {
			if (!dq_battle.BtlMess.IsBusy() && man.mes_stack == 0) {
				man.MesNext();
			}
			return BPS_RET_WAIT;
		}
		if (!dq_btleffect.DQHitPointScoreCheckEnd()) {
			return BPS_RET_WAIT;
		}
		man.SetExitTurn(scene);
		return BPS_RET_EXIT;
	}

	static int BPS_SKIP_RUN(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		btl_playseq.btlPlaySeq.SetExitTurn(scene);
		return BPS_RET_EXIT;
	}

	/// <summary>A death: the death motion runs, then a monster vanishes and a party member lies in its coffin.</summary>
	static int BPS_DEAD_RUN(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		if (seq.chara != null && !seq.chara.CheckMotionEnd()) {
			return BPS_RET_WAIT;
		}
		btl_motion.FinishDeath(scene, seq.act_scene_id);
		seq.End();
		return BPS_RET_EXIT;
	}

	/// <summary>A reaction: when its motion has run the character goes back to its base motion.</summary>
	static int BPS_REACTION_RUN(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		if (seq.chara != null && !seq.chara.CheckMotionEnd()) {
			return BPS_RET_WAIT;
		}
		btl_ext_func.SetBaseMotion(scene, seq.act_scene_id, MTN.NO_INT);
		seq.End();
		return BPS_RET_EXIT;
	}

	/// <summary>
	/// Fades a character's alpha from from_alpha to to_alpha over frames 30 fps frames (is_force:
	/// even when the character is not shown).
	/// </summary>
	public static void SET_CHARA_FADE(dqCScene scene, int scene_id, float from_alpha, float to_alpha, int frames, bool is_force)
	{
		CCharacter2 chr = scene.GetCharacter(scene_id);
		if (chr == null || (!is_force && !scene.IsActive(SCNID.CHARA, scene_id))) {
			return;
		}
		BTL_PLAY_SEQ seq = StartSeq(scene, BTL_PLAY_SEQ_ID.BPS_CHARA_FADE_IN, scene_id);
		if (seq == null) {
			chr.SetCharaAlpha(to_alpha);
			return;
		}
		seq.fprm[0] = from_alpha;
		seq.fprm[1] = to_alpha;
		seq.iprm[0] = (short)Mathf.Max(1, GameDeltaFrame.TIMESPEED_ADJUSTRATE(frames));
		chr.SetCharaAlpha(from_alpha);
	}

	static int BPS_CHARA_FADE_RUN(dqCScene scene, BTL_PLAY_SEQ seq)
	{
		seq.cnt++;
		float rate = Mathf.Min(1f, (float)seq.cnt / seq.iprm[0]);
		if (seq.chara != null) {
			seq.chara.SetCharaAlpha(Mathf.Lerp(seq.fprm[0], seq.fprm[1], rate));
		}
		if (rate >= 1f) {
			seq.End();
			return BPS_RET_EXIT;
		}
		return BPS_RET_WAIT;
	}

	/// <summary>The party members still standing strike their victory motion.</summary>
	public static void SetWinMotion(dqCScene scene)
	{
		for (int i = 0; i < 4; i++) {
			BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
			if (inf != null && inf.IsAlive() && scene.GetCharacter(i) != null) {
				btl_ext_func.BattleChangeMotion(scene, i, MOT_WIN, MTN.NO_LOOP | MTN.NO_INT);
			}
		}
	}
}
