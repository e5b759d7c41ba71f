// Plain stand-in for the battle's screen effects (damage numbers, hit flashes, death effects, wings, sword trails and spell effects of the original renderer): it keeps each effect's state and the frames it has left; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's effects. Damage numbers and hit flashes run for a set number of frames (stepped by
/// SetCharaFlushStep); a monster's death effect runs until its frames are over (StepDeadHit).
/// </summary>
public static class dq_btleffect
{
	/// <summary>How many frames (30 fps) a damage number, a hit flash and a death effect last.</summary>
	public const int SCORE_FRAMES = 30;
	public const int FLUSH_FRAMES = 8;
	public const int DEAD_EFFECT_FRAMES = 20;

	/// <summary>A damage (or healing) number shown over a character.</summary>
	public class SCORE
	{
		public int scene_id;
		public int value;
		public bool heal;
		public int frame;
	}

	static List<SCORE> s_damageScore = new List<SCORE>();
	static List<SCORE> s_hitPointScore = new List<SCORE>();
	static int[] s_flush = new int[dqCScene.CHARA_NUM];
	static int[] s_deadEffect = new int[dqCScene.CHARA_NUM];
	static bool s_deadEffectReady;
	static bool s_deadHitReady;
	static int s_deadHit;
	static bool[] s_wing = new bool[dqCScene.CHARA_NUM];
	static int s_wingFrame;
	static Texture2D s_swordTexture;
	static int s_swordFrame;
	static bool s_spellReady;
	static bool s_spellOn;
	static int s_spellFrame;
	static bool s_statusEffect;

	// ---- Damage numbers ----

	public static void InitDamageScore(mgCStack stack)
	{
		s_damageScore.Clear();
	}

	public static void ResetDamageScore()
	{
		s_damageScore.Clear();
	}

	public static void InitHitPointScore()
	{
		s_hitPointScore.Clear();
	}

	/// <summary>Shows a number over a character: what an action took from (or gave to) its HP.</summary>
	public static void SetHitPointScore(int scene_id, int value, bool heal)
	{
		SCORE s = new SCORE();
		s.scene_id = scene_id;
		s.value = value;
		s.heal = heal;
		s.frame = GameDeltaFrame.TIMESPEED_ADJUSTRATE(SCORE_FRAMES);
		s_hitPointScore.Add(s);
		s_damageScore.Add(s);
	}

	/// <summary>True once no HP number is shown any more.</summary>
	public static bool DQHitPointScoreCheckEnd()
	{
		return s_hitPointScore.Count == 0;
	}

	// ---- Hit flashes ----

	public static void InitCharaFlushSeq()
	{
		System.Array.Clear(s_flush, 0, s_flush.Length);
	}

	/// <summary>Makes a character flash (it is hit).</summary>
	public static void SetCharaFlush(int scene_id)
	{
		s_flush[scene_id] = GameDeltaFrame.TIMESPEED_ADJUSTRATE(FLUSH_FRAMES);
	}

	/// <summary>Steps the hit flashes and the numbers shown over the characters by a frame.</summary>
	public static void SetCharaFlushStep()
	{
		for (int i = 0; i < s_flush.Length; i++) {
			if (s_flush[i] > 0) {
				s_flush[i]--;
			}
		}
		foreach (SCORE s in s_hitPointScore) {
			s.frame--;
		}
		s_hitPointScore.RemoveAll(s => s.frame <= 0);
		s_damageScore.RemoveAll(s => s.frame <= 0);
	}

	/// <summary>Lights a flashing character white (the light it is drawn with).</summary>
	public static void RefreshCharaFlush(int scene_id, ref mgLightInfo light)
	{
		if (light != null && scene_id >= 0 && scene_id < s_flush.Length && s_flush[scene_id] > 0) {
			light.ambient = new Vector4(1f, 1f, 1f, 1f);
		}
	}

	// ---- Death effects ----

	public static void InitBtlDeadEffect(bool init_flag)
	{
		System.Array.Clear(s_deadEffect, 0, s_deadEffect.Length);
		s_deadEffectReady = false;
	}

	public static void BuildDeadEffectSrc(FileBytePtr pack, mgCStack stack, int tex_block)
	{
		mglib.mgGetTextureManager().GetTexture("dead_src", tex_block);
	}

	public static void BuildDeadEffect(mgCStack stack)
	{
		s_deadEffectReady = true;
	}

	/// <summary>Starts a monster's death effect (it fades away).</summary>
	public static void StartDeadEffect(int scene_id)
	{
		s_deadEffect[scene_id] = GameDeltaFrame.TIMESPEED_ADJUSTRATE(DEAD_EFFECT_FRAMES);
		SetDeadHit();
	}

	/// <summary>How many death effects are running.</summary>
	public static int IsDrawDeadEffect()
	{
		int n = 0;
		for (int i = 0; i < s_deadEffect.Length; i++) {
			if (s_deadEffect[i] > 0) {
				n++;
			}
		}
		return n;
	}

	public static void DrawBtlDeadEffect()
	{
	}

	public static void InitDeadHitEffect(bool init_flag)
	{
		s_deadHit = 0;
		s_deadHitReady = false;
	}

	public static void BuildDeadHitEffect(FileBytePtr pack, mgCStack stack, int tex_block)
	{
		mglib.mgGetTextureManager().GetTexture("dead_hit", tex_block);
		s_deadHitReady = true;
	}

	static void SetDeadHit()
	{
		s_deadHit = GameDeltaFrame.TIMESPEED_ADJUSTRATE(FLUSH_FRAMES);
	}

	/// <summary>Steps the death effects and the flash of the last blow by a frame.</summary>
	public static void StepDeadHit()
	{
		if (s_deadHit > 0) {
			s_deadHit--;
		}
		for (int i = 0; i < s_deadEffect.Length; i++) {
			if (s_deadEffect[i] > 0) {
				s_deadEffect[i]--;
			}
		}
	}

	public static void DrawDeadHit()
	{
	}

	public static void InitStatusEffect()
	{
		s_statusEffect = false;
	}

	// ---- Wings (monsters that fly flap) ----

	public static void InitCharaWing()
	{
		System.Array.Clear(s_wing, 0, s_wing.Length);
	}

	/// <summary>Every monster that flies (it has a flying height) flaps its wings.</summary>
	public static void EnterCharaWingInfo(dqCScene scene, BTL_CHARA_INFO[] infos, int num)
	{
		for (int i = 0; i < num && i < infos.Length; i++) {
			BTL_CHARA_INFO inf = infos[i];
			if (inf.IsEnable() && inf.IsSide() == GROUP_ABSID.MONSTER && inf.scene_id >= 0) {
				s_wing[inf.scene_id] = dq_battle_data.btlMonsterID.GetFly(inf.unit_id) > 0;
			}
		}
	}

	public static void StepCharaWing(dqCScene scene)
	{
		s_wingFrame++;
	}

	/// <summary>The point light of a unit (no unit of this battle gives one off).</summary>
	public static DQ_CHARA_POINT_LIGHT_INFO SearchBtlCharaPLightInfo(int unit_id)
	{
		return new DQ_CHARA_POINT_LIGHT_INFO();
	}

	// ---- Sword trail ----

	public static void InitializeSwordEffect()
	{
		s_swordTexture = null;
		s_swordFrame = 0;
	}

	public static void AssignSwordEffect(CCharacter2 chara, Texture2D texture)
	{
		s_swordTexture = texture;
	}

	public static void StepSwordEffect()
	{
		if (s_swordFrame > 0) {
			s_swordFrame--;
		}
	}

	public static void DrawSwordEffect()
	{
	}

	// ---- Spell effects ----

	public static void BattleSpellEffectInit(bool init)
	{
		s_spellReady = false;
		s_spellOn = false;
		s_spellFrame = 0;
	}

	public static void BattleSpellBuild(mgCStack stack, int tex_block, FileBytePtr pack)
	{
		mglib.mgGetTextureManager().GetTexture("btlspell", tex_block);
		s_spellReady = true;
	}

	public static void BattleSpellEffectSetFlag(dqCScene scene, bool set)
	{
		s_spellOn = set;
	}

	public static void BattleSpellEffectStep()
	{
		if (s_spellOn) {
			s_spellFrame++;
		}
	}

	public static void BattleSpellEffcetDraw()
	{
	}
}
