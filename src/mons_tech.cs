/// <summary>
/// Shared team constants: three members, three technique uses, and six combo-bonus slots split into
/// five type-1 slots and one type-2 slot, with their codes. The static constructor creates the
/// single CMonsterTech instance.
/// </summary>
public static class mons_tech
{
	public const int TM_MEMBERS_NUM = 3;
	public const int TM_TECH_TIMES = 3;
	public const int TM_COMBIBONUS_T1_COUNT = 5;
	public const int TM_COMBIBONUS_T2_COUNT = 1;
	public const int TM_COMBIBONUS_COUNT = 6;
	/// <summary>
	/// GetCombiBonus compares these codes numerically, so their order decides which bonus wins a
	/// slot.
	/// </summary>
	public const int TM_COMBIBONUS_T1_NONE = 0;
	public const int TM_COMBIBONUS_T1_ADD_15 = 1;
	public const int TM_COMBIBONUS_T1_ADD_30 = 2;
	public const int TM_COMBIBONUS_T1_DOUBLEUP = 3;
	public const int TM_COMBIBONUS_T2_NONE = 0;
	public const int TM_COMBIBONUS_T2_ADD_1 = 1;

	public const int team_member_max = 3;
	public const int team_tech_times_max = 3;
	public static CMonsterTech MonsterTech;

	static mons_tech()
	{
		MonsterTech = new CMonsterTech();
	}
}
