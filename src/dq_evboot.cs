/// <summary>
/// Whether the field can do what a field command leaves for it when the menu closes (a warp, the
/// soul's return), and the booking of it (dq_menu.DQCmdArg.endact).
/// </summary>
public static class dq_evboot
{
	public const int BOOT_OK			= 0;
	public const int BOOT_NG_NOSCENE	= 1;	// no field to act on
	public const int BOOT_NG_NODEST		= 2;	// a warp without a destination
	public const int BOOT_NG_ALLDEAD	= 3;	// no member is standing

	/// <summary>
	/// True when act can be done on scene: there is a field, a member is standing and a warp has
	/// its destination (no, a warp number); code tells why not (BOOT_NG_*). With boot the act is
	/// booked for the field, with no as its value.
	/// </summary>
	public static bool CheckRoolaBoot(dqCScene scene, DQ_CMDENDACT act, int no, bool boot, out int code)
	{
		code = BOOT_OK;
		if (scene == null) {
			code = BOOT_NG_NOSCENE;
			return false;
		}
		CUserData user = dq_main.SaveData.UserData;
		if (user.GetHp(user_param.GetPartyLiveTop(), GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0) {
			code = BOOT_NG_ALLDEAD;
			return false;
		}
		if (act == DQ_CMDENDACT.DQ_CMDENDACT_RULA && no < 0) {
			code = BOOT_NG_NODEST;
			return false;
		}
		if (boot) {
			dq_menu.DQCmdArg.endact = act;
			dq_menu.DQCmdArg.endvol[0] = no;
		}
		return true;
	}
}
