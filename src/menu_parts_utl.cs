/// <summary>
/// Helpers and tables of the menu parts.
/// </summary>
public static class menu_parts_utl
{
	/// <summary>A team monster and the number of its face picture (the team menu's icon list).</summary>
	public class MONSTER_FACETEX_INFO
	{
		public int mos_id;
		public int pic_id;

		public MONSTER_FACETEX_INFO(int mos_id, int pic_id)
		{
			this.mos_id = mos_id;
			this.pic_id = pic_id;
		}
	}

	/// <summary>The face picture of each monster that can join a monster team.</summary>
	static readonly MONSTER_FACETEX_INFO[] monster_facetex_table = new MONSTER_FACETEX_INFO[]
	{
		new MONSTER_FACETEX_INFO(501, 0),
		new MONSTER_FACETEX_INFO(502, 1),
		new MONSTER_FACETEX_INFO(503, 40),
		new MONSTER_FACETEX_INFO(504, 19),
	};

	public static MONSTER_FACETEX_INFO[] GetMonsterFaceTextureTable()
	{
		return monster_facetex_table;
	}

	// ---- The party's status as the menu shows it ----

	static int[] s_save_hp = new int[CUserData.PARTY_NUM];
	static int[] s_save_mp = new int[CUserData.PARTY_NUM];
	static bool[] s_status_updated = new bool[CUserData.PARTY_NUM];

	/// <summary>Notes the party's HP and MP as the menu shows them now (before an item or a spell acts).</summary>
	public static void InitSaveStatusUpdateInfo()
	{
		CUserData user = dq_main.SaveData.UserData;
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			s_save_hp[i] = user.GetHp(i, GETUSER_PARAM.GETUSER_PARAM_NOW);
			s_save_mp[i] = user.GetMp(i, GETUSER_PARAM.GETUSER_PARAM_NOW);
			s_status_updated[i] = false;
		}
	}

	/// <summary>
	/// Compares the party's battle characters (what the action did) with the noted status and
	/// marks the members whose HP or MP changed (mode 0: every member), so their status is shown
	/// anew; the noted values follow.
	/// </summary>
	public static void CompStatusUpdateInfo(int mode)
	{
		for (int i = 0; i < CUserData.PARTY_NUM; i++) {
			BTL_CHARA_INFO info = dq_battle.btlChrMan.GetCharaInfoPtrScene(i);
			if (info == null || !info.IsEnable()) {
				continue;
			}
			if (info.GetHp() != s_save_hp[i] || info.GetMp() != s_save_mp[i]) {
				s_status_updated[i] = true;
				s_save_hp[i] = info.GetHp();
				s_save_mp[i] = info.GetMp();
			}
		}
	}

	// ---- The ability list of the spell category ----

	static user_param.DQ_AI_PARAM s_ability_list = new user_param.DQ_AI_PARAM();
	static int s_ability_unit = -1;

	/// <summary>Makes the list of what member unit_id can do on the field (spells, skills, items it carries).</summary>
	public static void UpdateAbilityList(int unit_id, int mode)
	{
		s_ability_unit = unit_id;
		user_param.GetPlayerAiActionParam(unit_id, s_ability_list, -1, false);
	}
}
