/// <summary>Shared data definitions of the battle and field commands.</summary>
public static class dq_dat_def
{
	/// <summary>What a reserved (menu-chosen) action came to.</summary>
	public enum RESERVED_RESULT_E
	{
		RESERVED_RESULT_UNKNOWN	= 0,
		RESERVED_RESULT_SUCCESS	= 1,
		RESERVED_RESULT_FAILURE	= 2,
	}
}
