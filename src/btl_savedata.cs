/// <summary>
/// The battle flags of the save (CSaveBattleData.btl_save_flag): values numbered by a kind and a
/// number, kept in three tables (normal, dummy and touch flags). The battle record reads the ones
/// taken at the ending: kind 0 numbers 10 (play time), 12 (encounters), 13 (distance walked),
/// 14 (kills); dummy kind 4 numbers 2 (monsters driven off), 4 (gold), 7 and 8 (best damage and
/// its monster); touch number 1 (critical hits). A number out of range reads 0.
/// </summary>
public static class btl_savedata
{
	static BTL_SAVE_FLAG GetFlagData()
	{
		return dq_main.SaveData.BattleData.btl_save_flag;
	}

	static int GetValue(int[] table, int kind, int no)
	{
		if (kind < 0 || BTL_SAVE_FLAG.KIND_NUM <= kind || no < 0 || BTL_SAVE_FLAG.FLAG_NUM <= no) {
			return 0;
		}
		return table[kind * BTL_SAVE_FLAG.FLAG_NUM + no];
	}

	public static int GetBtlFlag(int kind, int no)
	{
		return GetValue(GetFlagData().btl_flag, kind, no);
	}

	public static int GetDummyBtlFlag(int kind, int no)
	{
		return GetValue(GetFlagData().dummy_btl_flag, kind, no);
	}

	public static int GetTouchBtlFlag(int no)
	{
		return GetValue(GetFlagData().touch_btl_flag, 0, no);
	}
}
