/// <summary>
/// States of the monster team menu (TeamOrganization). None (0) is the flow's "no status" and is
/// never a target; Top, Detail, Organize and FareWell are also the screens.
/// </summary>
public enum TeamOrganizationStatus
{
	None = 0,
	Idling,
	Init,
	Begin,
	WaitCommand,
	End,
	Finish,
	Exit,
	Top,
	Detail,
	Organize,
	FareWell,
}
