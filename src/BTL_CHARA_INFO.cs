/// <summary>
/// One character of a battle (a party member, a guest or a monster): who it is, where it stands,
/// its numbers (sts_param) and what it is about to do (ai_params). A slot of CBattleCharaMan is
/// free while unit_id is below 0.
/// </summary>
public class BTL_CHARA_INFO : CppClass
{
	/// <summary>The highest tension level (super high tension).</summary>
	public const int TAME_LEVEL_LIMIT = 4;

	/// <summary>The states that keep a character from doing anything at all.</summary>
	public const long STATE_CANT_MOVE = (long)(STATE_E.STATE_DEATH | STATE_E.STATE_ASTRON | STATE_E.STATE_PARALYSIS | STATE_E.STATE_SLEEP | STATE_E.STATE_SKIPTURN | STATE_E.STATE_KOORITSUKI);

	public int					unit_id			= -1;
	public int					first_unit_id	= -1;
	public int					begin_unit_id	= -1;
	public short				scene_id		= -1;
	public GROUP_ID				group_id		= GROUP_ID.NONE;
	public short				group_list_id;
	public int					monster_sub_id;
	public int					charadata_bit;
	public bool					alive;
	public bool					escape;
	public int					kaishin_count;
	public INTELLIGENCE			intelligence	= INTELLIGENCE.GOD;
	public BTL_MOTION_PARAM		act_param;
	public BTL_STS_PARAM		sts_param		= new BTL_STS_PARAM();
	public BTL_AI_PARAM			ai_params		= new BTL_AI_PARAM();

	public static implicit operator bool(BTL_CHARA_INFO info)
	{
		return info != null;
	}

	/// <summary>Makes the slot free again.</summary>
	public void Clear()
	{
		unit_id = -1;
		first_unit_id = -1;
		begin_unit_id = -1;
		scene_id = -1;
		group_id = GROUP_ID.NONE;
		group_list_id = 0;
		monster_sub_id = 0;
		charadata_bit = 0;
		alive = false;
		escape = false;
		kaishin_count = 0;
		intelligence = INTELLIGENCE.GOD;
		act_param = null;
		sts_param = new BTL_STS_PARAM();
		ai_params = new BTL_AI_PARAM();
	}

	public bool IsEnable()
	{
		return unit_id >= 0;
	}

	/// <summary>Heroes and guests fight on the player's side, every other group on the monsters'.</summary>
	public GROUP_ABSID IsSide()
	{
		return (group_id == GROUP_ID.HEROES || group_id == GROUP_ID.NPC) ? GROUP_ABSID.PLAYER : GROUP_ABSID.MONSTER;
	}

	public bool IsAlive()
	{
		return alive;
	}

	public int GetHp()
	{
		return sts_param.hp[1];
	}

	public int GetHpMax()
	{
		return sts_param.hp[0];
	}

	public int GetMp()
	{
		return sts_param.mp[1];
	}

	public int GetMpMax()
	{
		return sts_param.mp[0];
	}

	/// <summary>
	/// The MP an action of cost used_mp takes from this character: a party member's as the save's
	/// rule gives it, anyone else's as the table has it (255 being all the MP left).
	/// </summary>
	public int GetUseMp(int used_mp)
	{
		if (group_id == GROUP_ID.HEROES) {
			return dq_main.SaveData.UserData.GetUseMp(scene_id, used_mp, 1, GetMp());
		}
		return (used_mp == 255) ? GetMp() : used_mp;
	}

	public long GetState()
	{
		return sts_param.state;
	}

	public void SetState(long state)
	{
		sts_param.state = state;
	}

	/// <summary>True when any of the given state bits is on.</summary>
	public bool CheckState(long state)
	{
		return (sts_param.state & state) != 0;
	}

	public bool CanAction()
	{
		return CanAction(true, true);
	}

	/// <summary>
	/// Whether the character can act: it must be alive and not escaped, and (with_stop) in no state
	/// that stops it or (with_confuse) not confused.
	/// </summary>
	public bool CanAction(bool with_confuse, bool with_stop)
	{
		if (!IsEnable() || escape || !IsAlive()) {
			return false;
		}
		if (with_stop && CheckState(STATE_CANT_MOVE)) {
			return false;
		}
		if (with_confuse && CheckState((long)STATE_E.STATE_CONFUSE)) {
			return false;
		}
		return true;
	}

	/// <summary>The resistance level (0 none to 3 immune).</summary>
	public int GetSpellDefence(SPELL_DEFENCE id)
	{
		return sts_param.spell_defence[(int)id];
	}

	public int GetTameLevel()
	{
		return sts_param.tame_level;
	}

	public int GetTameLevelLimit()
	{
		return sts_param.tame_limit;
	}

	/// <summary>The tension level in force: the level, no higher than the character's limit.</summary>
	public int GetEffectiveTameLevel()
	{
		return System.Math.Min(sts_param.tame_level, sts_param.tame_limit);
	}

	public int GetTensionLevel()
	{
		return GetEffectiveTameLevel();
	}

	/// <summary>The item a party member has in an equipment slot (EQUIP_ITEM); -1 for anyone else.</summary>
	public int GetEquipItemNo(EQUIP_ITEM slot)
	{
		if (group_id != GROUP_ID.HEROES) {
			return -1;
		}
		return dq_main.SaveData.UserData.GetNowEquipNo(scene_id, (int)slot);
	}

	/// <summary>What a party member's equipment adds to a value (CharaParamType kind); 0 for anyone else.</summary>
	int GetEquipValue(int kind)
	{
		if (group_id != GROUP_ID.HEROES) {
			return 0;
		}
		CUserData user = dq_main.SaveData.UserData;
		return user.GetCharaParamOne(scene_id, kind, CharaParamType.ALL, -1) - user.GetCharaParamOne(scene_id, kind, CharaParamType.BATTLE, -1);
	}

	/// <summary>Keeps the HP within the maximum.</summary>
	public void CalcHpMax()
	{
		if (sts_param.hp[1] > sts_param.hp[0]) {
			sts_param.hp[1] = sts_param.hp[0];
		}
		sts_param.br_hp[0] = sts_param.hp[0];
		sts_param.br_hp[1] = sts_param.hp[1];
	}

	/// <summary>Keeps the MP within the maximum.</summary>
	public void CalcMpMax()
	{
		if (sts_param.mp[1] > sts_param.mp[0]) {
			sts_param.mp[1] = sts_param.mp[0];
		}
	}

	/// <summary>Attack power: the current strength and what the equipment adds.</summary>
	public void CalcPower()
	{
		sts_param.power[0] = sts_param.tikara[1] + GetEquipValue(CharaParamType.ATK);
		sts_param.power[1] = sts_param.power[0];
	}

	/// <summary>Agility: the base one changed by the battle's raises and lowers (percent).</summary>
	public void CalcAgility()
	{
		sts_param.agility[1] = (short)(sts_param.agility[0] * (100 + sts_param.agility_mod) / 100);
	}

	/// <summary>
	/// Defence: the current resilience and what the equipment adds, changed by the battle's raises
	/// and lowers (percent).
	/// </summary>
	public void CalcDefence()
	{
		sts_param.defence[0] = sts_param.stamina[1] + GetEquipValue(CharaParamType.DEF);
		sts_param.defence[1] = sts_param.defence[0] * (100 + sts_param.defence_mod) / 100;
	}

	/// <summary>
	/// What a party member's skills give in battle: the tension limit, for a member who can use the
	/// tension action (ACCMULATE) by level or skill points; a member who cannot has none.
	/// </summary>
	public void AnalyzeSkillEffect()
	{
		if (group_id != GROUP_ID.HEROES) {
			return;
		}
		user_param.DQ_AI_PARAM param = new user_param.DQ_AI_PARAM();
		user_param.GetPlayerAiActionParam(scene_id, param, -1, true);
		sts_param.tame_limit = 0;
		for (int i = 0; i < param.action_num; i++) {
			if (param.action_id[i] == (int)ACTION_LIST_E.ACCMULATE) {
				sts_param.tame_limit = TAME_LEVEL_LIMIT;
			}
		}
	}

	// ---- How the battle shows the character (dq_battle's drawing and placement) ----

	/// <summary>Where the character rests in battle: its place and facing (radians).</summary>
	public class POS_INFO
	{
		public UnityEngine.Vector3 basepos;
		public float baserot;
	}

	public POS_INFO				pos_info		= new POS_INFO();
	/// <summary>The motion it rests in between actions.</summary>
	public BTLBASE_MOT_TYPE		base_motion_type;
	/// <summary>A scale on its alpha (1: as faded by the camera).</summary>
	public float				alp_scl			= 1f;
	/// <summary>How far beyond its size the camera fades it, shrinking by clip_dec each frame.</summary>
	public float				clip_dist;
	public float				clip_dec;
	/// <summary>The frame it stands on (the bird map part), or null.</summary>
	public DQ8Transform			pfrm_on;
	public BTL_CHARA_LIGHT		chara_light		= BTL_CHARA_LIGHT.NONE;

	/// <summary>Whether it is drawn: in the battle and not run away (a fallen monster has vanished).</summary>
	public bool IsDraw()
	{
		return IsEnable() && !escape && (IsAlive() || IsSide() == GROUP_ABSID.PLAYER);
	}

	/// <summary>Sets the light the character gives off.</summary>
	public void SetCharaLight(dqCScene scene, BTL_CHARA_LIGHT light)
	{
		chara_light = light;
	}
}
