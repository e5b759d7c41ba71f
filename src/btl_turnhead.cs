/// <summary>
/// The party members' head turning in battle: each looks at the monster it will act on.
/// </summary>
public static class btl_turnhead
{
	public static CBtlTurnHead[] btl_turn_head = { new CBtlTurnHead(), new CBtlTurnHead(), new CBtlTurnHead(), new CBtlTurnHead() };

	/// <summary>
	/// Points each member's head at a monster still standing (the first of the monsters in the
	/// battle) once the commands are chosen.
	/// </summary>
	public static void CheckSetDefTarget()
	{
		BTL_CHARA_INFO[] list = new BTL_CHARA_INFO[CBattleCharaMan.CHARA_INFO_MAX];
		int num = dq_battle.btlChrMan.ChooseSide(GROUP_ABSID.MONSTER, list, list.Length, true, false, false, -1, false);
		int target = num > 0 ? list[0].scene_id : -1;
		for (int i = 0; i < btl_turn_head.Length; i++) {
			btl_turn_head[i].turn_head.SetTarget(target);
		}
	}
}
