/// <summary>
/// The states of the church flow (ChurchUI). None (the default) is no state: the treatment
/// controller returns it while it keeps running.
/// </summary>
public enum eChurchUIStatus
{
	None = 0,
	Init,
	Load,
	Create,
	InitTopMenu,
	UpdateTopMenu,
	TermTopMenu,
	InitTreat,
	UpdateTreat,
	InitPray,
	UpdatePray,
	TermPray,
	InitLeaveChurchMessage,
	UpdateLeaveChurchMessage,
	Close,
	Destroy,
	Term,
}
