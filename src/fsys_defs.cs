/// <summary>
/// Numbers six stream handles, 0 to 5, with STRM_HDL_ID_MAX as their count; the role names alias
/// those slots, and NONE, at -1, marks no handle.
/// </summary>
public enum eSTRMHDL_ID
{
	STRM_HDL_ID_0 = 0,
	STRM_HDL_ID_1,
	STRM_HDL_ID_2,
	STRM_HDL_ID_3,
	STRM_HDL_ID_4,
	STRM_HDL_ID_5,
	STRM_HDL_ID_MAX,
	STRM_HDL_ID_BGM = STRM_HDL_ID_0,
	STRM_HDL_ID_BTLBGM = STRM_HDL_ID_1,
	STRM_HDL_ID_SYS1 = STRM_HDL_ID_2,
	STRM_HDL_ID_SYS2 = STRM_HDL_ID_3,
	STRM_HDL_ID_SYS3 = STRM_HDL_ID_4,
	STRM_HDL_ID_EVENT1 = STRM_HDL_ID_5,
	/// <summary>
	/// ME reuses slot 2 through SYS1.
	/// </summary>
	STRM_HDL_ID_ME = STRM_HDL_ID_SYS1,
	STRM_HDL_ID_NONE = -1,
}

public enum eSTRM_CREATEMODE
{
	STRM_CREATE_BGM = 0,
	STRM_CREATE_VOICE,
}

public enum eSTRM_SYNC_MODE
{
	STRM_SYNC_IDLE = 0,		/* strm sysytem is idle     */
	STRM_SYNC_WAIT,		/* wait sync                */
}
