/// <summary>
/// The states of the bank flow (iBankUI). None (the default) is no state: the keypad controller
/// returns it while it keeps running.
/// </summary>
public enum eBankUIStatus
{
	None = 0,
	Init,
	Load,
	Create,
	InitTopMenu,
	UpdateTopMenu,
	TermTopMenu,
	InitColculator,
	UpdateColculator,
	InitFin,
	UpdateFin,
	Close,
	Destroy,
	Term,
}
