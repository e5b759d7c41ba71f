/// <summary>
/// The monster team in battle (one BTL_MONSTERTEAM_INFO): a team of the party's stock monsters
/// (CMonsterTeamData) that a companion-calling skill calls into a battle, or the team of a
/// battle-load fight. While it fights, its standing members are battle characters of the NPC
/// group (scene ids from 160) with the team's combination bonuses (CMonsterTech.GetCombiBonus),
/// and the party is put aside: taken out of the battle's characters and kept in pc_inf until the
/// team leaves. The team fights its round count (CMonsterTech.GetRoundCount) and leaves when those
/// rounds have run out or all its members have fallen; its members' MP and fallen state go back
/// to the stock.
/// </summary>
public static class btl_monsterteam
{
	static BTL_MONSTERTEAM_INFO s_team = new BTL_MONSTERTEAM_INFO();
	static bool s_enable;

	/// <summary>A new battle: no team fights and no one is put aside.</summary>
	public static void InitMonsterTeamInfo()
	{
		s_enable = false;
		s_team.team_id = -1;
		s_team.unit_num = 0;
		s_team.pc_num = 0;
		s_team.player_deleted = false;
	}

	/// <summary>True while a monster team fights.</summary>
	public static bool IsMonsterTeamEnable()
	{
		return s_enable;
	}

	/// <summary>The team a character fights for: the team's id for one of its members, -1 for anyone else.</summary>
	public static int GetCharaTeamID(BTL_CHARA_INFO chara)
	{
		if (!s_enable || chara == null || chara.group_id != GROUP_ID.NPC) {
			return -1;
		}
		for (int i = 0; i < s_team.unit_num; i++) {
			if (s_team.scene_id[i] == chara.scene_id) {
				return s_team.team_id;
			}
		}
		return -1;
	}

	/// <summary>
	/// Takes a team of the save: its members who have not fallen (a fallen one stays behind), their
	/// stock records, and the team's combination bonuses, caption and round count as its members
	/// make them.
	/// </summary>
	public static void InitCallMonsterTeamInfo(int team_id, CMonsterTeamData team_data, CMonsterTeamInfoEx info_ex, CMonsterID monster_id)
	{
		user_monsteam.MONSTER_TEAM_MEMBER_INFO[] table = mg_memory.NEW_TABLE<user_monsteam.MONSTER_TEAM_MEMBER_INFO>(null, user_monsteam.DEF_MONSTEAM_PARTY_MEMNUM);
		team_data.GetPartyInfo(team_id, table);
		int num = 0;
		for (int i = 0; i < table.Length; i++) {
			if (!table[i].IsExist() || table[i].IsDead()) {
				continue;
			}
			table[i].CopyTo(s_team.mem_inf[num]);
			s_team.unique_id[num] = table[i].id;
			num++;
		}
		int[] ids = new int[mons_tech.TM_MEMBERS_NUM];
		System.Array.Copy(s_team.unique_id, ids, num);
		s_team.team_id = team_id;
		s_team.unit_num = num;
		mons_tech.MonsterTech.GetCombiBonus(ids, num, s_team.combi_bonus);
		s_team.team_caption = (num > 0) ? mons_tech.MonsterTech.GetTeamCaption(ids, num) : null;
		s_team.allowed_turn = (num > 0) ? mons_tech.MonsterTech.GetRoundCount(ids, num) : 0;
		// The rounds left after the one the team comes in.
		s_team.rest_turn = s_team.allowed_turn - 1;
	}

	/// <summary>
	/// Makes the members battle characters on the party's side: their strength is the monster's
	/// with the team's bonuses (GetMonsterTeamUnitParam), their HP full and their MP the share of
	/// it their stock record keeps (MONSTER_TEAM_MP_FULL is all of it).
	/// </summary>
	public static void SetMonsterTeamBattleCharaInfo(CBattleCharaMan man, CMonsterID monster_id, CMonsterParam monster_param)
	{
		int num = 0;
		for (int i = 0; i < s_team.unit_num; i++) {
			BTL_CHARA_INFO inf = man.MakeCharaInfoForMonster(s_team.unique_id[i], GROUP_ID.NPC, i);
			if (inf == null) {
				break;
			}
			// Each member is the only one of its id: it is named without a letter.
			inf.monster_sub_id = 0;
			BTL_MONSTER_BASIC_STS basic = GetMonsterTeamUnitParam(s_team.unique_id[i], s_team.combi_bonus, TEAM_MONS_TYPE_E.TEAM_MONS_TYPE_FRIEND);
			BTL_STS_PARAM sts = inf.sts_param;
			sts.hp[0] = sts.hp[1] = basic.hp;
			sts.mp[0] = (short)basic.mp;
			sts.mp[1] = (short)(basic.mp * s_team.mem_inf[i].mp / user_monsteam.MONSTER_TEAM_MP_FULL);
			sts.tikara[0] = sts.tikara[1] = basic.power;
			sts.stamina[0] = sts.stamina[1] = (short)basic.defence;
			sts.agility[0] = sts.agility[1] = (short)basic.agility;
			inf.CalcHpMax();
			inf.CalcMpMax();
			inf.CalcPower();
			inf.CalcAgility();
			inf.CalcDefence();
			s_team.scene_id[i] = inf.scene_id;
			num++;
		}
		s_team.unit_num = num;
		s_enable = num > 0;
	}

	/// <summary>The members (standing only, with only_alive) in the team's order into list; returns how many.</summary>
	public static int GetMonsterTeamMemberList(CBattleCharaMan man, BTL_CHARA_INFO[] list, bool only_alive)
	{
		int num = 0;
		if (!s_enable) {
			return 0;
		}
		for (int i = 0; i < s_team.unit_num; i++) {
			BTL_CHARA_INFO inf = man.GetCharaInfoPtrScene(s_team.scene_id[i]);
			if (inf == null || (only_alive && !inf.IsAlive())) {
				continue;
			}
			list[num++] = inf;
		}
		return num;
	}

	/// <summary>Queues the reads of the members' models.</summary>
	public static void LoadMonsterTeam(mgCStack stack, CMonsterID monster_id)
	{
		for (int i = 0; i < s_team.unit_num; i++) {
			MONSTER_DATA data = monster_id.GetData(s_team.unique_id[i]);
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
		for (int i = 0; i < s_team.unit_num; i++) {
			MONSTER_DATA data = monster_id.GetData(s_team.unique_id[i]);
			BG_READ_INFO read = data != null ? @file.GetReadBGFile(btl_file.ConvCharacterFilePath(data.szCHRFileName)) : null;
			scene.LoadChara(s_team.scene_id[i], read != null ? read.GetFileBytePtr() : (FileBytePtr)BytePtr.Null, mloop._chara_build_cfgname, stack);
		}
	}

	/// <summary>The members' extra parameters (how much each adds to the team's round count).</summary>
	public static void BuildMonsterTeamUnitInfoEx(CMonsterTeamInfoEx info_ex)
	{
		for (int i = 0; i < s_team.unit_num; i++) {
			s_team.ext_inf[i] = info_ex.GetBattleMonsterTeamInfoEx(s_team.unique_id[i]);
		}
	}

	/// <summary>Puts the members where the party stands.</summary>
	public static void PutMT(dqCScene scene)
	{
		int num = s_team.unit_num;
		for (int i = 0; i < num; i++) {
			CCharacter2 chr = scene.GetCharacter(s_team.scene_id[i]);
			if (chr == null) {
				continue;
			}
			UnityEngine.Vector3 pos = btl_ext_func.BattleToField(new UnityEngine.Vector3((i - (num - 1) * 0.5f) * 60f, 0f, -180f));
			chr.SetPosition(pos);
			chr.SetRotation(0f, dq_battle.btlMainInfo.field_angle, 0f);
			btl_ext_func.SetBasePos(s_team.scene_id[i], pos);
		}
	}

	/// <summary>A round of the team is over; the rounds it has left (below 0: it leaves).</summary>
	public static int MonsterTeamStep()
	{
		return --s_team.rest_turn;
	}

	/// <summary>True when the team on the field is to leave: its rounds have run out or none of its members stands.</summary>
	public static bool IsMonsterTeamEnd(CBattleCharaMan man)
	{
		if (!s_enable) {
			return false;
		}
		BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[mons_tech.TM_MEMBERS_NUM];
		return s_team.rest_turn < 0 || GetMonsterTeamMemberList(man, list, true) == 0;
	}

	/// <summary>
	/// Writes the members back to their stock records: the share of their MP left (out of
	/// MONSTER_TEAM_MP_FULL), and a member who fell is marked fallen.
	/// </summary>
	public static void SaveMonsterTeamMemberInfoDirectAll(CBattleCharaMan man)
	{
		CMonsterTeamData team = dq_main.SaveData.MonsterTeam;
		for (int i = 0; i < s_team.unit_num; i++) {
			BTL_CHARA_INFO inf = man.GetCharaInfoPtrScene(s_team.scene_id[i]);
			user_monsteam.MONSTER_TEAM_MEMBER_INFO mate = team.GetTeamMateInfo(s_team.unique_id[i]);
			if (inf == null || mate == null || inf.unit_id != s_team.unique_id[i]) {
				continue;
			}
			if (inf.GetMpMax() > 0) {
				mate.mp = inf.GetMp() * user_monsteam.MONSTER_TEAM_MP_FULL / inf.GetMpMax();
			}
			if (!inf.IsAlive()) {
				mate.Dead();
			}
			mate.CopyTo(s_team.mem_inf[i]);
			BattleDebug.Log(string.Format("monster team {0}: {1} back to the stock, MP {2}/{3}{4}", s_team.team_id, mate.id, mate.mp, user_monsteam.MONSTER_TEAM_MP_FULL, mate.IsDead() ? ", fallen" : string.Empty));
		}
	}

	/// <summary>
	/// Puts the party aside while the team fights in its place: the members are taken out of the
	/// battle's characters as they are (is_save_hppcmc: with their HP, MP and state) and kept until
	/// DeleteMonsterTeam_Re_RegistPlayersInfo.
	/// </summary>
	public static void SavePlayersInfoToMonsterTeamInfo(CBattleCharaMan man, bool is_save_hppcmc)
	{
		int num = 0;
		for (int pc = 0; pc < s_team.pc_inf.Length; pc++) {
			BTL_CHARA_INFO inf = man.GetCharaInfoPtrScene(pc);
			if (inf == null) {
				continue;
			}
			man.DeleteCharaInfo(inf);
			s_team.pc_inf[num] = inf;
			s_team.pc_scene_id[num] = pc;
			num++;
		}
		s_team.pc_num = num;
		s_team.player_deleted = num > 0;
	}

	/// <summary>A member of the party put aside while the team fights (null for anyone else).</summary>
	public static BTL_CHARA_INFO GetPlayersInfo(int scene_id)
	{
		if (!s_team.player_deleted) {
			return null;
		}
		for (int i = 0; i < s_team.pc_num; i++) {
			if (s_team.pc_scene_id[i] == scene_id) {
				return s_team.pc_inf[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The team leaves: its members go back to the stock (SaveMonsterTeamMemberInfoDirectAll) and
	/// their characters and battle entries go.
	/// </summary>
	public static void DeleteMonsterTeam(dqCScene scene, CBattleCharaMan man)
	{
		if (!s_enable) {
			return;
		}
		SaveMonsterTeamMemberInfoDirectAll(man);
		for (int i = 0; i < s_team.unit_num; i++) {
			scene.DeleteChara(s_team.scene_id[i]);
			BTL_CHARA_INFO inf = man.GetCharaInfoPtrScene(s_team.scene_id[i]);
			if (inf != null && inf.unit_id == s_team.unique_id[i]) {
				inf.Clear();
			}
		}
		s_team.unit_num = 0;
		s_enable = false;
	}

	/// <summary>The party takes the battle back as it was put aside.</summary>
	public static void DeleteMonsterTeam_Re_RegistPlayersInfo(CBattleCharaMan man)
	{
		if (!s_team.player_deleted) {
			return;
		}
		for (int i = 0; i < s_team.pc_num; i++) {
			man.RegistCharaInfo(s_team.pc_inf[i]);
		}
		s_team.pc_num = 0;
		s_team.player_deleted = false;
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
