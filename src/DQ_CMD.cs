/// <summary>
/// The command menus dq_menu.DQCommandInit sets up.
/// </summary>
public enum DQ_CMD
{
	DQ_CMD_FIELD,
	DQ_CMD_BATTLE,
	DQ_CMD_CASINO_SHOP,
}
