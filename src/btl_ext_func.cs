// Plain stand-in for the battle's presentation helpers (motions, effects, placement and lights of the original renderer): they keep the characters' battle poses, base motions and the effects' states; nothing is drawn.
using UnityEngine;

/// <summary>
/// The battle's presentation helpers: where the characters stand, which motion they rest in, the
/// effect models the battle builds and their states, and the unit-id mapping of the party's motion
/// data.
/// </summary>
public static class btl_ext_func
{
	/// <summary>Distance of each side's line from the battle's centre, and the gap between members (game units).</summary>
	const float SIDE_DIST = 180f;
	const float MEMBER_GAP = 60f;
	const float PC_WIDTH = 24f;

	/// <summary>The battle's hit effect (the spark shown on a hit): the frames it has left.</summary>
	public class CDqHitEffect
	{
		public int frame;
		public Texture2D texture;

		public void Start(int frames)
		{
			frame = frames;
		}

		public void Step()
		{
			if (frame > 0) {
				frame--;
			}
		}

		public void Draw()
		{
		}
	}

	public static CDqHitEffect DqHitEffect = null;

	static Vector3 s_center = Vector3.zero;
	static Vector3[] s_basePos = new Vector3[dqCScene.CHARA_NUM];
	static bool[] s_idling = new bool[dqCScene.CHARA_NUM];
	static int[] s_idlingWait = new int[dqCScene.CHARA_NUM];
	static bool s_idlingOn;
	static bool s_lightShamsheer;
	static CCharacter2[] s_spellEffect = new CCharacter2[8];
	static int s_spellEffectNum;

	/// <summary>The battle's motion names of a unit's motions.</summary>
	static readonly string[] s_motName = { "戦闘立ち", "ダメージ", "死亡", "笑う", "踊る", "ダウン", "ダウン2" };

	/// <summary>
	/// The id the motion data of a party member is kept under: 10 * (member + 1) plus the dress it
	/// wears (member 2 in dress 1 is 31). Members are 0..3 or their unit ids 1000..1003; other ids
	/// are monsters' and stay as they are.
	/// </summary>
	public static int CheckPCUnitID(int unit_id)
	{
		int pc = -1;
		if (0 <= unit_id && unit_id < 4) {
			pc = unit_id;
		} else if (1000 <= unit_id && unit_id < 1004) {
			pc = unit_id - 1000;
		}
		if (pc < 0) {
			return unit_id;
		}
		return 10 * (pc + 1) + dq_mainchara.CheckDressChange(pc);
	}

	public static string GetBtlMotName(int unit_id, BTL_MOT_NAME mot)
	{
		return s_motName[(int)mot];
	}

	/// <summary>The motion parameters of the unit in a scene slot; null when it has none.</summary>
	public static BTL_MOTION_PARAM GetBtlMotionParam(int scene_id)
	{
		BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(scene_id);
		if (inf == null) {
			return null;
		}
		return dq_battle_data.btlActParam.GetBattleActionParam(inf.unit_id);
	}

	/// <summary>Width of a battle character: a monster's from its model data, a party member's fixed.</summary>
	public static float GetBtlChrWidth(dqCScene scene, int scene_id)
	{
		BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(scene_id);
		if (inf == null || inf.unit_id >= 1000) {
			return PC_WIDTH;
		}
		return dq_battle_data.btlMonsterID.GetWidth(inf.unit_id);
	}

	public static float GetBtlChrLength(dqCScene scene, int scene_id)
	{
		BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(scene_id);
		if (inf == null || inf.unit_id >= 1000) {
			return PC_WIDTH;
		}
		return dq_battle_data.btlMonsterID.GetLength(inf.unit_id);
	}

	// ---- Placement ----

	/// <summary>The battle's centre in the field (the party's place when it met the monsters).</summary>
	public static void SetBattleCenter(Vector3 center)
	{
		s_center = center;
	}

	/// <summary>A point of the battle's own space (party at -z, monsters at +z) in the field.</summary>
	public static Vector3 BattleToField(Vector3 local)
	{
		Vector3 p;
		mg_calc.mgApplyMatrixW1(out p, dq_battle.btlMainInfo.field_trans, local);
		return s_center + p;
	}

	/// <summary>The position a character rests at between actions.</summary>
	public static void SetBasePos(int scene_id, Vector3 pos)
	{
		s_basePos[scene_id] = pos;
	}

	public static Vector3 GetBasePos(int scene_id)
	{
		return s_basePos[scene_id];
	}

	/// <summary>
	/// Lines the party up facing the monsters: the members in party order side by side (x_rate
	/// scales the gap) at z_rate of the side distance behind the centre.
	/// </summary>
	public static void SetPartyCharaStartPosition(dqCScene scene, float x_rate, float z_rate)
	{
		int num = user_param.CheckNowPartyExistNum();
		for (int i = 0; i < num; i++) {
			int cid = user_param.GetPartyCharaID(i, 0);
			CCharacter2 chr = scene.GetCharacter(cid);
			if (chr == null) {
				continue;
			}
			Vector3 local = new Vector3((i - (num - 1) * 0.5f) * MEMBER_GAP * x_rate, 0f, -SIDE_DIST * z_rate);
			Vector3 pos = BattleToField(local);
			chr.SetPosition(pos);
			chr.SetRotation(0f, dq_battle.btlMainInfo.field_angle, 0f);
			s_basePos[cid] = pos;
		}
	}

	/// <summary>Puts the party where the entry sequence starts (the line, further back).</summary>
	public static void PutPlayerBtlIn()
	{
		SetPartyCharaStartPosition(mloop.GetMainScene(), 0.8f, 1.0f);
	}

	/// <summary>True when the character stands within dist (relative to its width) of its resting place.</summary>
	public static bool CheckBasePosNear(dqCScene scene, int scene_id, float dist)
	{
		CCharacter2 chr = scene.GetCharacter(scene_id);
		if (chr == null) {
			return false;
		}
		return (chr.GetPosition() - s_basePos[scene_id]).magnitude <= dist * GetBtlChrWidth(scene, scene_id);
	}

	public static void SetActivePlayerAll(dqCScene scene, bool flag)
	{
		for (int i = 0; i < 4; i++) {
			BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
			if (inf == null) {
				continue;
			}
			if (flag) {
				scene.SetActive(SCNID.CHARA, i);
			} else {
				scene.ResetActive(SCNID.CHARA, i);
			}
		}
	}

	/// <summary>The map part of that name on the battle's maps; null when none has it.</summary>
	public static CMapParts SearchBtlMapParts(dqCScene scene, string name)
	{
		CMap[] maps = new CMap[28];
		int num = scene.GetActiveMap(maps, maps.Length);
		for (int i = 0; i < num; i++) {
			CMapParts parts = maps[i].SearchParts(name);
			if (parts != null) {
				return parts;
			}
		}
		return null;
	}

	// ---- Motions ----

	public static void BattleChangeMotion(dqCScene scene, int scene_id, string name, MTN flag)
	{
		CCharacter2 chr = scene.GetCharacter(scene_id);
		if (chr != null) {
			chr.SetMotion(name, flag);
		}
	}

	public static void BattleChangeMotion(dqCScene scene, int scene_id, BTL_MOT_NAME mot, MTN flag)
	{
		BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(scene_id);
		BattleChangeMotion(scene, scene_id, GetBtlMotName(inf != null ? inf.unit_id : -1, mot), flag);
	}

	public static void BattleResetMotion(dqCScene scene, int scene_id)
	{
		CCharacter2 chr = scene.GetCharacter(scene_id);
		if (chr != null) {
			chr.SetStep(1f);
		}
	}

	public static void BattleCharaMotionStep(dqCScene scene, int scene_id, float rate)
	{
		CCharacter2 chr = scene.GetCharacter(scene_id);
		if (chr != null) {
			chr.Step(rate);
		}
	}

	/// <summary>
	/// Puts a character back into the motion it rests in: standing while it is alive, dead
	/// otherwise (its info's base motion type follows).
	/// </summary>
	public static void SetBaseMotion(dqCScene scene, int scene_id, MTN flag)
	{
		BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(scene_id);
		CCharacter2 chr = scene.GetCharacter(scene_id);
		if (inf == null || chr == null) {
			return;
		}
		BTL_MOT_NAME mot = inf.IsAlive() ? BTL_MOT_NAME.STAND : BTL_MOT_NAME.DEAD;
		inf.base_motion_type = inf.IsAlive() ? BTLBASE_MOT_TYPE.BTLBASE_MOT_STAND : BTLBASE_MOT_TYPE.BTLBASE_MOT_DEAD;
		chr.SetMotion(GetBtlMotName(inf.unit_id, mot), flag);
	}

	public static void SetBaseMotionAll(dqCScene scene, MTN flag)
	{
		BTL_CHARA_INFO[] infs = dq_battle.btlChrMan.GetCharaInfoPtr();
		for (int i = 0; i < infs.Length; i++) {
			if (infs[i].IsEnable()) {
				SetBaseMotion(scene, infs[i].scene_id, flag);
			}
		}
	}

	/// <summary>Starts a monster's motion at a random point, so a group does not move in step.</summary>
	public static void SetRandomMotionStep(CCharacter2 chr)
	{
		chr.Step(mg_calc.mgRnd() * CCharacter2.MOTION_FRAMES);
	}

	/// <summary>Ends the guard pose of the monsters that guarded last round.</summary>
	public static void ResetMonsterGuardMotion(dqCScene scene)
	{
		for (int mid = 128; mid < 144; mid++) {
			BTL_CHARA_INFO inf = dq_battle.btlChrMan.GetCharaInfoPtrScene(mid);
			if (inf != null && scene.IsActive(SCNID.CHARA, mid)) {
				SetBaseMotion(scene, mid, MTN.NO_INT);
			}
		}
	}

	/// <summary>Gives every character its base sound again (sequences may shift it).</summary>
	public static void ResetSeIdOffsetAll(dqCScene scene)
	{
		if (btl_playseq.btlPlaySeq != null) {
			btl_playseq.btlPlaySeq.se_id_offset = 0;
		}
	}

	/// <summary>Shows each character's status: the base motion it rests in for its state.</summary>
	public static void CheckNowStatus(dqCScene scene, int scene_id, long status_flag, ACTION_SUBSTATUS_E substatus)
	{
		SetBaseMotion(scene, scene_id, MTN.NO_INT);
		if (dq_battle.StatusInfoEffectMan != null) {
			dq_battle.StatusInfoEffectMan.SetStatusEffectScene(scene_id, status_flag);
		}
	}

	public static void CheckNowStatusAll(dqCScene scene)
	{
		BTL_CHARA_INFO[] infs = dq_battle.btlChrMan.GetCharaInfoPtr();
		for (int i = 0; i < infs.Length; i++) {
			if (infs[i].IsEnable() && scene.GetCharacter(infs[i].scene_id) != null) {
				CheckNowStatus(scene, infs[i].scene_id, infs[i].GetState(), ACTION_SUBSTATUS_E.NULL);
			}
		}
	}

	public static void CheckNowStatusRoundStart(dqCScene scene)
	{
		CheckNowStatusAll(scene);
	}

	// ---- Idling motions (monsters shifting while the party chooses) ----

	public static void InitBattleIdlingMotion()
	{
		s_idlingOn = false;
		System.Array.Clear(s_idling, 0, s_idling.Length);
	}

	/// <summary>Every monster standing in the battle idles.</summary>
	public static void SetInfoBattleIdlingMotion(dqCScene scene)
	{
		for (int mid = 128; mid < 144; mid++) {
			s_idling[mid] = scene.IsActive(SCNID.CHARA, mid);
			s_idlingWait[mid] = (int)(mg_calc.mgRnd() * 90f) + 30;
		}
		s_idlingOn = true;
	}

	/// <summary>While commands are chosen, an idling monster restarts its stand motion now and then.</summary>
	public static void StepBattleIdlingMotion(dqCScene scene)
	{
		if (!s_idlingOn || !dq_battle.btlMainInfo.idoling) {
			return;
		}
		for (int mid = 128; mid < 144; mid++) {
			if (!s_idling[mid] || !scene.IsActive(SCNID.CHARA, mid)) {
				continue;
			}
			if (--s_idlingWait[mid] <= 0) {
				SetBaseMotion(scene, mid, MTN.NO_INT);
				s_idlingWait[mid] = (int)(mg_calc.mgRnd() * 90f) + 30;
			}
		}
	}

	public static void TermBattleIdlingMotion()
	{
		s_idlingOn = false;
	}

	// ---- Effect models ----

	public static void InitMonsterSpellEffect(mgCStack stack)
	{
		s_spellEffectNum = 0;
		System.Array.Clear(s_spellEffect, 0, s_spellEffect.Length);
	}

	/// <summary>Builds the models of the monsters' spell effects from the read file.</summary>
	public static void BuildMonsterSpellEffect(dqCScene scene)
	{
		s_spellEffectNum = BuildEffectCharas(s_spellEffect, "effect/magic_enemy.chr");
	}

	public static void StepMonsterSpellEffect(dqCScene scene)
	{
		StepEffectCharas(s_spellEffect, s_spellEffectNum);
	}

	public static void DrawMonsterSpellEffect(dqCScene scene)
	{
	}

	public static void DeleteMonsterSpellEffect(dqCScene scene)
	{
		InitMonsterSpellEffect(null);
	}

	/// <summary>The spell-reflection effects (one per battle character that may reflect).</summary>
	public static void BuildEffMahokanta(dqCScene scene)
	{
		BuildEffectCharas(dq_battle.btlMainInfo.chr_mahokanta, "effect/eff_mahokan.chr");
	}

	public static void BuildEffBadstatus(dqCScene scene)
	{
		BuildEffectCharas(dq_battle.btlMainInfo.chr_badstatus, "effect/ts_btstatus.chr");
	}

	public static void BuildEffShtAura(dqCScene scene)
	{
		BuildEffectCharas(dq_battle.btlMainInfo.chr_shtaura, "effect/ts_super.chr");
	}

	public static void BuildHitEffect(dqCScene scene)
	{
		BuildEffectCharas(dq_battle.btlMainInfo.chr_hiteffect, "effect/ts_hit.chr");
	}

	public static void InitBtlHitEffect()
	{
		DqHitEffect = new CDqHitEffect();
	}

	public static void SetBtlHitTexture(FileBytePtr pack)
	{
		if (DqHitEffect != null) {
			DqHitEffect.texture = mglib.mgGetTextureManager().GetTexture("btlhit", 388);
		}
	}

	/// <summary>Fills the table with models built from a read effect file (disabled until used); how many were built.</summary>
	static int BuildEffectCharas(CCharacter2[] table, string fname)
	{
		BG_READ_INFO info = @file.GetReadBGFile(fname);
		if (info == null) {
			return 0;
		}
		for (int i = 0; i < table.Length; i++) {
			CCharacter2 chr = new CCharacter2();
			chr.LoadModel(info.GetFileBytePtr());
			chr.Disable();
			table[i] = chr;
		}
		return table.Length;
	}

	static void StepEffectCharas(CCharacter2[] table, int num)
	{
		for (int i = 0; i < num; i++) {
			if (table[i] != null && table[i].IsEnable()) {
				table[i].Step(GameDeltaFrame.MOTSPEED_ADJUSTRATE());
				if (table[i].CheckMotionEnd()) {
					table[i].Disable();
				}
			}
		}
	}

	// ---- Lights and skins ----

	/// <summary>Turns on or off the light the party's swords give off in battle.</summary>
	public static void SetLightShamsheer(dqCScene scene, bool enable)
	{
		s_lightShamsheer = enable;
	}

	public static bool IsLightShamsheer()
	{
		return s_lightShamsheer;
	}

	/// <summary>The skin file of a party member ("SKIN_NORMAL": the skin of the dress it wears).</summary>
	public static void GetSkinFileName(int pc, string skin, ref string filename)
	{
		string path = string.Empty;
		dq_mainchara.GetDressFileName(ref path, pc, skin == "SKIN_NORMAL" ? dq_mainchara.CheckDressChange(pc) : 0);
		filename = btl_file.ConvCharacterFilePath(path);
	}
}
