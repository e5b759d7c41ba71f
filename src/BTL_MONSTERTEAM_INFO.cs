/// <summary>
/// Holds one battle monster team's state: counts, caption, turn counters, size and flags. It also
/// keeps per-member arrays sized by mons_tech.TM_MEMBERS_NUM (IDs, scene IDs, stacks, extended and
/// member info), a TM_COMBIBONUS_COUNT bonus array in the slot layout CMonsterTech.GetCombiBonus
/// fills, and four-slot player-character arrays.
/// </summary>
public class BTL_MONSTERTEAM_INFO : CppClass
{
	public int team_id;
	public int unit_num;
	public string team_caption;
	public int rest_turn;
	public int allowed_turn;
	public float team_width;
	public float team_height;
	public int pc_num;
	public bool player_deleted;

	public int[] unique_id = new int[mons_tech.TM_MEMBERS_NUM];
	public int[] scene_id = new int[mons_tech.TM_MEMBERS_NUM];
	public int[] scene_id_blur = new int[mons_tech.TM_MEMBERS_NUM];
	public mgCStack[] monster_stack = mg_memory.NEW_TABLE<mgCStack>(null, mons_tech.TM_MEMBERS_NUM);
	public int[] combi_bonus = new int[mons_tech.TM_COMBIBONUS_COUNT];
	public BTL_CHARA_INFO[] pc_inf = mg_memory.NEW_TABLE<BTL_CHARA_INFO>(null, 4);
	public int[] pc_scene_id = new int[4];
	public MONSTER_TEAM_INFO_EX[] ext_inf = mg_memory.NEW_TABLE<MONSTER_TEAM_INFO_EX>(null, mons_tech.TM_MEMBERS_NUM);
	public user_monsteam.MONSTER_TEAM_MEMBER_INFO[] mem_inf = mg_memory.NEW_TABLE<user_monsteam.MONSTER_TEAM_MEMBER_INFO>(null, mons_tech.TM_MEMBERS_NUM);
}
