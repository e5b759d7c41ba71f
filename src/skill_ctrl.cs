/// <summary>
/// The spreading of a member's bonus skill points from the field menu (the skill seed): the points
/// are given to the member, and the divide-up screen (StrategySkillDivideUp) spreads them.
/// </summary>
public static class skill_ctrl
{
	static int s_unit_id = -1;

	/// <summary>Gives member unit_id bonus_p more points to spread.</summary>
	public static void DQMenuPPCtrlInit(int unit_id, int bonus_p)
	{
		s_unit_id = unit_id;
		CUserData user = dq_main.SaveData.UserData;
		if (user.GetUnitParamCharaID(unit_id) == null) {
			return;
		}
		user.SetRemainSkillPoint(unit_id, user.GetRemainSkillPoint(unit_id) + bonus_p);
	}

	/// <summary>
	/// Nonzero once the spreading is over: the divide-up screen is closed (it no longer runs).
	/// The pad's key and stick states are not read (the screen is touched).
	/// </summary>
	public static int DQMenuPPCtrlKey(int key_stat, int pad_stat)
	{
		StrategySkillDivideUp tool = StateFlowBaseTemplate<StrategySkillDivideUp, StrategySkillDivideUpStatus>.Get();
		if (tool == null || !tool.updateStatus) {
			s_unit_id = -1;
			return 1;
		}
		return 0;
	}
}
