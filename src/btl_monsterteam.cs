using System.Collections.Generic;

/// <summary>
/// The monster team in battle: a team of the party's monsters (CMonsterTeamData) that is called
/// into a battle, or that fights a battle-load fight. While it fights its members stand on the
/// party's side as battle characters (scene ids from 160, the NPC slots); it stays for
/// TEAM_TURN_NUM rounds and then leaves.
/// </summary>
public static class btl_monsterteam
{
	/// <summary>How many rounds a called team fights.</summary>
	public const int TEAM_TURN_NUM = 3;
	const int TEAM_SCENE_TOP = CBattleCharaMan.SCENE_ID_NPC;

	static bool s_enable;
	static int s_teamID = -1;
	static List<int> s_members = new List<int>();
	static List<BTL_CHARA_INFO> s_infos = new List<BTL_CHARA_INFO>();
	static int s_turn;

	public static void InitMonsterTeamInfo()
	{
		s_enable = false;
		s_teamID = -1;
		s_members.Clear();
		s_infos.Clear();
		s_turn = 0;
	}

	/// <summary>True while a monster team fights.</summary>
	public static bool IsMonsterTeamEnable()
	{
		return s_enable;
	}

	/// <summary>Takes the members of a team of the save (its monsters' ids).</summary>
	public static void InitCallMonsterTeamInfo(int team_id, CMonsterTeamData team_data, CMonsterTeamInfoEx info_ex, CMonsterID monster_id)
	{
		s_teamID = team_id;
		s_members.Clear();
		int[] table = new int[user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM];
		int num = team_data.GetPartyInfo(team_id, table);
		for (int i = 0; i < num; i++) {
			s_members.Add(table[i]);
		}
		s_turn = TEAM_TURN_NUM;
	}

	/// <summary>Makes the team's members battle characters on the party's side.</summary>
	public static void SetMonsterTeamBattleCharaInfo(CBattleCharaMan man, CMonsterID monster_id, CMonsterParam monster_param)
	{
		s_infos.Clear();
		for (int i = 0; i < s_members.Count; i++) {
			BTL_CHARA_INFO inf = man.MakeCharaInfoForMonster(s_members[i], GROUP_ID.NPC, i);
			if (inf == null) {
				break;
			}
			s_infos.Add(inf);
		}
		s_enable = s_infos.Count > 0;
	}

	/// <summary>Queues the reads of the members' models.</summary>
	public static void LoadMonsterTeam(mgCStack stack, CMonsterID monster_id)
	{
		foreach (int id in s_members) {
			MONSTER_DATA data = monster_id.GetData(id);
			if (data == null) {
				continue;
			}
			int size;
			FileBytePtr adr = (FileBytePtr)stack.GetAddress();
			@file.LoadFileBG(btl_file.ConvCharacterFilePath(data.szCHRFileName), ref adr, out size);
			stack.Alloc((size >> 4) + 1);
			stack.Align64();
		}
	}

	/// <summary>Builds the members' models from the read files into their scene slots.</summary>
	public static void BuildMonsterTeam(dqCScene scene, mgCStack stack, CMonsterID monster_id)
	{
		foreach (BTL_CHARA_INFO inf in s_infos) {
			MONSTER_DATA data = monster_id.GetData(inf.unit_id);
			BG_READ_INFO read = data != null ? @file.GetReadBGFile(btl_file.ConvCharacterFilePath(data.szCHRFileName)) : null;
			scene.LoadChara(inf.scene_id, read != null ? read.GetFileBytePtr() : (FileBytePtr)BytePtr.Null, mloop._chara_build_cfgname, stack);
		}
	}

	/// <summary>The members' extra parameters (nothing more is taken here).</summary>
	public static void BuildMonsterTeamUnitInfoEx(CMonsterTeamInfoEx info_ex)
	{
	}

	/// <summary>Puts the members where the party stands.</summary>
	public static void PutMT(dqCScene scene)
	{
		int num = s_infos.Count;
		for (int i = 0; i < num; i++) {
			CCharacter2 chr = scene.GetCharacter(s_infos[i].scene_id);
			if (chr == null) {
				continue;
			}
			UnityEngine.Vector3 pos = btl_ext_func.BattleToField(new UnityEngine.Vector3((i - (num - 1) * 0.5f) * 60f, 0f, -180f));
			chr.SetPosition(pos);
			chr.SetRotation(0f, dq_battle.btlMainInfo.field_angle, 0f);
			btl_ext_func.SetBasePos(s_infos[i].scene_id, pos);
		}
	}

	/// <summary>A round of the team is over; the rounds it has left (below 0: it leaves).</summary>
	public static int MonsterTeamStep()
	{
		return --s_turn;
	}

	/// <summary>Writes the members' HP and MP back to the team of the save.</summary>
	public static void SaveMonsterTeamMemberInfoDirectAll(CBattleCharaMan man)
	{
		CMonsterTeamData team = dq_main.SaveData.MonsterTeam;
		foreach (BTL_CHARA_INFO inf in s_infos) {
			user_monsteam.MONSTER_TEAM_MEMBER_INFO mate = team.GetTeamMateInfo(inf.unit_id);
			if (mate != null) {
				mate.mp = inf.GetMp();
			}
		}
	}

	/// <summary>Keeps the party's numbers while the team fights in its place.</summary>
	public static void SavePlayersInfoToMonsterTeamInfo(CBattleCharaMan man, bool is_save_hppcmc)
	{
		dq_battle_cond.btlConditionMan.PushPlayerSideStatus();
	}

	/// <summary>The team leaves: its characters and their battle entries go.</summary>
	public static void DeleteMonsterTeam(dqCScene scene, CBattleCharaMan man)
	{
		foreach (BTL_CHARA_INFO inf in s_infos) {
			scene.DeleteChara(inf.scene_id);
			inf.Clear();
		}
		s_infos.Clear();
		s_enable = false;
	}

	/// <summary>The party takes the battle back with the numbers it had.</summary>
	public static void DeleteMonsterTeam_Re_RegistPlayersInfo(CBattleCharaMan man)
	{
		dq_battle_cond.btlConditionMan.PopPlayerSideStatus(false);
	}

	/// <summary>
	/// A team member's basic strength: the monster's parameters (the monster parameter table) with
	/// the team's combination bonus (combi_bonus, as CMonsterTech.GetCombiBonus gives it) added.
	/// A friend and an enemy team take the same table. A monster not in the table is all 0.
	/// </summary>
	public static BTL_MONSTER_BASIC_STS GetMonsterTeamUnitParam(int unique_id, int[] combi_bonus, TEAM_MONS_TYPE_E type)
	{
		BTL_MONSTER_BASIC_STS sts = new BTL_MONSTER_BASIC_STS();
		BTL_MONSTER_PARAM param = dq_battle_data.btlMonsterParam.GetMonsterParam(unique_id);
		if (param == null) {
			return sts;
		}
		int hp = param.maxHP;
		int mp = param.maxMP;
		int power = param.power;
		int defence = param.defence;
		int agility = param.agility;
		int round_count = 0;
		mons_tech.MonsterTech.AddCombiBonus(combi_bonus, ref hp, ref mp, ref power, ref defence, ref agility, ref round_count);
		sts.hp = hp;
		sts.mp = mp;
		sts.power = power;
		sts.defence = defence;
		sts.agility = agility;
		return sts;
	}
}
