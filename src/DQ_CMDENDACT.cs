/// <summary>
/// What a field command leaves behind for the field to do once the menu closes
/// (dq_menu.DQCmdArg.endact): nothing, a warp (the wing or the wind hat), the soul's return, or
/// a ride on the great cat.
/// </summary>
public enum DQ_CMDENDACT
{
	DQ_CMDENDACT_NONE = 0,
	DQ_CMDENDACT_RULA,
	DQ_CMDENDACT_TAMASHI,
	DQ_CMDENDACT_KILLER_PANTHER,
}
