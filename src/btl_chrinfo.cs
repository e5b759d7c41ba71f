/// <summary>Battle character information helpers.</summary>
public static class btl_chrinfo
{
	public const int UNIT_ID_MONSTER_EX_TOP	= 500;	// 徘徊モンスターのユニットID
	public const int UNIT_ID_HERO_TOP		= 1000;	// 主人公たちのユニットID

	/// <summary>
	/// The kind of a unit id: 1000 and up the heroes (1000 + their party name's number), 500 to 999
	/// the wandering monsters (named in haikai_monster_name.txt), 1 to 499 the monsters; 0 or
	/// less none.
	/// </summary>
	/// <summary>
	/// Gives ai the action's entry, direction and range, and the target the action has when none
	/// is chosen: the actor's own side (the heroes) for an action on allies or on itself, place 0.
	/// </summary>
	public static void set_action_default_info(BTL_AI_PARAM ai, ACTION_DATA action)
	{
		ai.p_action_data = action;
		ai.direction = action.direction;
		ai.range = action.range;
		if (action.direction == TARGET_DIR.SIDE || action.direction == TARGET_DIR.ME) {
			ai.target_group_id = GROUP_ID.HEROES;
		} else {
			ai.target_group_id = GROUP_ID.NONE;
		}
		ai.target_group_list_id = 0;
	}

	public static UNIT_CATEGORY get_unit_category(int unit_id)
	{
		if (unit_id <= 0) {
			return UNIT_CATEGORY.NONE;
		}
		if (unit_id >= UNIT_ID_HERO_TOP) {
			return UNIT_CATEGORY.HERO;
		}
		if (unit_id >= UNIT_ID_MONSTER_EX_TOP) {
			return UNIT_CATEGORY.MONSTER_EX;
		}
		return UNIT_CATEGORY.MONSTER;
	}
}
