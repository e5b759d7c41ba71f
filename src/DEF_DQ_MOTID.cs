/// <summary>
/// Ids of the motion sets a main character carries besides its own: the battle base motions, the
/// battle motions common to all, and the special motions of one action.
/// </summary>
public enum DEF_DQ_MOTID
{
	DQ_MOTID_BTLBASE = 1,
	DQ_MOTID_BTL_CMN,
	DQ_MOTID_BTL_SP,
}
