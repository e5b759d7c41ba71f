/// <summary>
/// What dq_menu.DQCommandKey returns: 0 while commands are being chosen, then how the command
/// input ended.
/// </summary>
public enum DQ_CMDLOOP
{
	DQ_CMDLOOP_NONE = 0,
	DQ_CMDLOOP_TURN_END,
	DQ_CMDLOOP_TURN_END_EVENT,
}
