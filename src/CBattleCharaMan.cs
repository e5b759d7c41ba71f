/// <summary>
/// The characters of a battle (dq_battle.btlChrMan): a fixed table of BTL_CHARA_INFO slots, the
/// queries by scene, unit, group and side, and the making of a monster from its parameters.
/// Party members take scene ids 0 to 3, monsters 128 up and guests 160 up.
/// </summary>
public class CBattleCharaMan : CppClass
{
	public const int CHARA_INFO_MAX		= 32;
	public const int SCENE_ID_MONSTER	= 128;
	public const int SCENE_ID_MONSTER_MAX	= 16;
	public const int SCENE_ID_NPC		= 160;
	public const int SCENE_ID_NPC_MAX	= 6;

	private BTL_CHARA_INFO[] m_info = mg_memory.NEW_TABLE<BTL_CHARA_INFO>(null, CHARA_INFO_MAX);

	/// <summary>How many monster groups the encounter started with.</summary>
	public int initial_group_num;

	/// <summary>Frees every slot.</summary>
	public void Initialize()
	{
		for (int i = 0; i < m_info.Length; i++) {
			m_info[i].Clear();
		}
		initial_group_num = 0;
	}

	public BTL_CHARA_INFO[] GetCharaInfoPtr()
	{
		return m_info;
	}

	public int GetCharaInfoNum()
	{
		return m_info.Length;
	}

	/// <summary>A free slot, cleared; null when the table is full.</summary>
	public BTL_CHARA_INFO GetFreeCharaInfo()
	{
		for (int i = 0; i < m_info.Length; i++) {
			if (!m_info[i].IsEnable()) {
				m_info[i].Clear();
				return m_info[i];
			}
		}
		return null;
	}

	/// <summary>Takes a character out of the battle: its slot is free again, the character itself is kept as it is.</summary>
	public void DeleteCharaInfo(BTL_CHARA_INFO info)
	{
		for (int i = 0; i < m_info.Length; i++) {
			if (m_info[i] == info) {
				m_info[i] = new BTL_CHARA_INFO();
				return;
			}
		}
	}

	/// <summary>Puts a character taken out (DeleteCharaInfo) back into a free slot; false when the table is full.</summary>
	public bool RegistCharaInfo(BTL_CHARA_INFO info)
	{
		for (int i = 0; i < m_info.Length; i++) {
			if (!m_info[i].IsEnable()) {
				m_info[i] = info;
				return true;
			}
		}
		return false;
	}

	/// <summary>The character at a scene id, null when there is none.</summary>
	public BTL_CHARA_INFO GetCharaInfoPtrScene(int scene_id)
	{
		for (int i = 0; i < m_info.Length; i++) {
			if (m_info[i].IsEnable() && m_info[i].scene_id == scene_id) {
				return m_info[i];
			}
		}
		return null;
	}

	/// <summary>The first character (in table order) of a unit id, null when there is none.</summary>
	public BTL_CHARA_INFO SearchFirstUnit(int unit_id)
	{
		for (int i = 0; i < m_info.Length; i++) {
			if (m_info[i].IsEnable() && m_info[i].unit_id == unit_id) {
				return m_info[i];
			}
		}
		return null;
	}

	/// <summary>The flag bits (charadata_bit) of the character at a scene id; 0 when there is none.</summary>
	public int GetCharaDataBit(int scene_id)
	{
		BTL_CHARA_INFO info = GetCharaInfoPtrScene(scene_id);
		return (info != null) ? info.charadata_bit : 0;
	}

	/// <summary>Turns flag bits of the character at a scene id on or off.</summary>
	public void SetCharaDataBit(int scene_id, int bit, bool on)
	{
		BTL_CHARA_INFO info = GetCharaInfoPtrScene(scene_id);
		if (info == null) {
			return;
		}
		if (on) {
			info.charadata_bit |= bit;
		} else {
			info.charadata_bit &= ~bit;
		}
	}

	/// <summary>
	/// Gathers the characters of a group into list (when given) and returns how many there are.
	/// only_alive takes the living ones, only_active the fallen ones (both: all of them); escaped
	/// characters and except_scene_id never count. more_index_order walks the table from its end.
	/// With limit_when_confuse the count stops at max; without it, characters past max are
	/// counted but not stored.
	/// </summary>
	public int ChooseGroup(GROUP_ID group_id, BTL_CHARA_INFO[] list, int max, bool only_alive, bool only_active, bool more_index_order, int except_scene_id, bool limit_when_confuse)
	{
		return Choose(true, group_id, GROUP_ABSID.PLAYER, list, max, only_alive, only_active, more_index_order, except_scene_id, limit_when_confuse);
	}

	/// <summary>As ChooseGroup, over a whole side.</summary>
	public int ChooseSide(GROUP_ABSID side, BTL_CHARA_INFO[] list, int max, bool only_alive, bool only_active, bool more_index_order, int except_scene_id, bool limit_when_confuse)
	{
		return Choose(false, GROUP_ID.NONE, side, list, max, only_alive, only_active, more_index_order, except_scene_id, limit_when_confuse);
	}

	private int Choose(bool by_group, GROUP_ID group_id, GROUP_ABSID side, BTL_CHARA_INFO[] list, int max, bool only_alive, bool only_active, bool more_index_order, int except_scene_id, bool limit_when_confuse)
	{
		int num = 0;
		for (int n = 0; n < m_info.Length; n++) {
			BTL_CHARA_INFO info = m_info[more_index_order ? m_info.Length - 1 - n : n];
			if (!info.IsEnable() || info.escape || info.scene_id == except_scene_id) {
				continue;
			}
			if (by_group ? info.group_id != group_id : info.IsSide() != side) {
				continue;
			}
			if (info.IsAlive() ? !only_alive : !only_active) {
				continue;
			}
			if (num >= max && limit_when_confuse) {
				break;
			}
			if (list != null && num < max && num < list.Length) {
				list[num] = info;
			}
			num++;
		}
		return num;
	}

	/// <summary>
	/// Makes a monster (or a guest, in group NPC) from its battle parameters into a free slot. Its
	/// sub id counts the characters of the same unit already in the battle (1 for the first).
	/// Null when the table or the scene ids are full, or the unit has no parameters.
	/// </summary>
	public BTL_CHARA_INFO MakeCharaInfoForMonster(int unit_id, GROUP_ID group_id, int group_list_id)
	{
		BTL_MONSTER_PARAM param = dq_battle_data.btlMonsterParam.GetMonsterParam(unit_id);
		if (param == null) {
			return null;
		}
		int scene_top = (group_id == GROUP_ID.NPC) ? SCENE_ID_NPC : SCENE_ID_MONSTER;
		int scene_max = (group_id == GROUP_ID.NPC) ? SCENE_ID_NPC_MAX : SCENE_ID_MONSTER_MAX;
		int scene_id = -1;
		for (int s = scene_top; s < scene_top + scene_max; s++) {
			if (GetCharaInfoPtrScene(s) == null) {
				scene_id = s;
				break;
			}
		}
		if (scene_id < 0) {
			return null;
		}
		int same_num = 0;
		for (int i = 0; i < m_info.Length; i++) {
			if (m_info[i].IsEnable() && m_info[i].unit_id == unit_id) {
				same_num++;
			}
		}
		BTL_CHARA_INFO info = GetFreeCharaInfo();
		if (info == null) {
			return null;
		}
		info.unit_id = unit_id;
		info.first_unit_id = unit_id;
		info.begin_unit_id = unit_id;
		info.scene_id = (short)scene_id;
		info.group_id = group_id;
		info.group_list_id = (short)group_list_id;
		info.monster_sub_id = same_num + 1;
		info.alive = true;
		info.intelligence = (INTELLIGENCE)param.intelligence;
		info.act_param = dq_battle_data.btlActParam.GetBattleActionParam(unit_id);
		info.ai_params.Copy(dq_monster_ai.zeroAIParam);

		BTL_STS_PARAM sts = info.sts_param;
		sts.level = param.level;
		sts.hp[0] = sts.hp[1] = param.maxHP;
		sts.mp[0] = sts.mp[1] = (short)param.maxMP;
		sts.tikara[0] = sts.tikara[1] = param.power;
		sts.agility[0] = sts.agility[1] = (short)param.agility;
		sts.stamina[0] = sts.stamina[1] = (short)param.defence;
		sts.tame_defence = param.aTensionDefence;
		// Four 2-bit resistance levels are packed into each byte, lowest bits first.
		for (int d = 0; d < sts.spell_defence.Length; d++) {
			int b = d / 4;
			sts.spell_defence[d] = (b < param.aSpellDefence.Length) ? (byte)((param.aSpellDefence[b] >> ((d % 4) * 2)) & 3) : (byte)0;
		}
		info.CalcHpMax();
		info.CalcMpMax();
		info.CalcPower();
		info.CalcAgility();
		info.CalcDefence();
		return info;
	}

	// ---- The battle loop's round steps and the characters' placement (dq_battle) ----

	UnityEngine.Matrix4x4 m_field_trans = UnityEngine.Matrix4x4.identity;
	UnityEngine.Matrix4x4 m_world_trans = UnityEngine.Matrix4x4.identity;
	bool[] m_draw_side_opposite = new bool[2];

	/// <summary>A battle begins: nobody has run, no tension is raised, no critical hit counted.</summary>
	public void AdjustForBeginBattle()
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			if (!inf.IsEnable()) {
				continue;
			}
			inf.escape = false;
			inf.kaishin_count = 0;
			inf.sts_param.tame_level = 0;
			inf.sts_param.tame_before = 0;
		}
	}

	/// <summary>A round begins: the party chooses its actions anew.</summary>
	public void AdjustForBeginRound()
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			if (!inf.IsEnable()) {
				continue;
			}
			if (inf.IsSide() == GROUP_ABSID.PLAYER) {
				inf.ai_params.action_id = ACTION_LIST_E.NULL;
				inf.ai_params.p_action_data = null;
			}
		}
	}

	/// <summary>A round is over: the tension each had becomes the one before.</summary>
	public void ParamRoundInit()
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			if (inf.IsEnable()) {
				inf.sts_param.tame_before = inf.sts_param.tame_level;
			}
		}
	}

	/// <summary>
	/// Keeps the scene in step with the characters: a monster that has fallen is not shown, unless
	/// it falls in the round being shown (the round is worked out before it is shown; its death
	/// sequence hides it).
	/// </summary>
	public void CharaSyncObjSeqAll(dqCScene scene)
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			if (inf.IsEnable() && inf.IsSide() == GROUP_ABSID.MONSTER && !inf.IsAlive() && !FallsInShownRound(inf)) {
				scene.ResetActive(SCNID.CHARA, inf.scene_id);
			}
		}
	}

	/// <summary>Whether an action of the round still to be shown fells the character.</summary>
	static bool FallsInShownRound(BTL_CHARA_INFO inf)
	{
		for (int i = 0; ; i++) {
			VIS_COMMAND_OBJ vis = btl_playdata.DQActionTable.GetCurrentVisCOMMAND(i);
			if (vis == null) {
				return false;
			}
			for (int t = 0; t < vis.target_idnum; t++) {
				BTL_ACTION_TARGETINFO tgt = vis.target_info[t];
				if (tgt.p_chara_info == inf && (tgt.reaction == BTL_DMG_REACT.DEAD || tgt.reaction == BTL_DMG_REACT.DEAD2)) {
					return true;
				}
			}
		}
	}

	/// <summary>The facing a character rests at: the party toward the monsters, the monsters toward the party.</summary>
	float GetBaseRot(BTL_CHARA_INFO inf)
	{
		float angle = dq_battle.btlMainInfo.field_angle;
		return inf.IsSide() == GROUP_ABSID.MONSTER ? mg_calc.mgAngleLimit(angle + UnityEngine.Mathf.PI) : angle;
	}

	public void UpdateAngleAll(dqCScene scene)
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			if (inf.IsEnable()) {
				inf.pos_info.baserot = GetBaseRot(inf);
			}
		}
	}

	/// <summary>Turns a character back to its resting facing.</summary>
	public void ResetAngle(dqCScene scene, int scene_id)
	{
		BTL_CHARA_INFO inf = GetCharaInfoPtrScene(scene_id);
		CCharacter2 chr = scene.GetCharacter(scene_id);
		if (inf == null || chr == null) {
			return;
		}
		inf.pos_info.baserot = GetBaseRot(inf);
		chr.SetRotation(0f, inf.pos_info.baserot, 0f);
	}

	public void ResetAngleAll(dqCScene scene)
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			if (inf.IsEnable()) {
				ResetAngle(scene, inf.scene_id);
			}
		}
	}

	public void ResetBaseMotionAll(dqCScene scene)
	{
		btl_ext_func.SetBaseMotionAll(scene, MTN.NO_INT);
	}

	/// <summary>Every character back to its resting place.</summary>
	public void ResetBasePosCmdAll(dqCScene scene)
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			CCharacter2 chr = inf.IsEnable() ? scene.GetCharacter(inf.scene_id) : null;
			if (chr != null && inf.pos_info.basepos != UnityEngine.Vector3.zero) {
				chr.SetPosition(inf.pos_info.basepos);
			}
		}
	}

	/// <summary>Takes where each character stands now as its resting place.</summary>
	public void SaveBasePosAll()
	{
		dqCScene scene = mloop.GetMainScene();
		foreach (BTL_CHARA_INFO inf in m_info) {
			CCharacter2 chr = inf.IsEnable() ? scene.GetCharacter(inf.scene_id) : null;
			if (chr != null) {
				inf.pos_info.basepos = chr.GetPosition();
			}
		}
	}

	/// <summary>Every character's motion steps at its usual rate again.</summary>
	public void ResetSeqAll(dqCScene scene)
	{
		foreach (BTL_CHARA_INFO inf in m_info) {
			CCharacter2 chr = inf.IsEnable() ? scene.GetCharacter(inf.scene_id) : null;
			if (chr != null) {
				chr.SetStep(1f);
			}
		}
	}

	/// <summary>Whether a side is drawn turned away (opposite) or facing the camera.</summary>
	public void SetCharaDrawSide(dqCScene scene, GROUP_ABSID side, bool opposite)
	{
		m_draw_side_opposite[side == GROUP_ABSID.MONSTER ? 1 : 0] = opposite;
	}

	/// <summary>Takes the field's turn (and its inverse) the groups are placed by; every character's resting place follows its position.</summary>
	public void UpdateGroupPoseInfo(ref UnityEngine.Matrix4x4 field_trans, ref UnityEngine.Matrix4x4 world_trans)
	{
		m_field_trans = field_trans;
		m_world_trans = world_trans;
		UpdateAngleAll(mloop.GetMainScene());
	}
}
