/// <summary>
/// Lists UI states numbered from Init at zero, with None at -1.
/// </summary>
public enum eSelect3overUIStatus
{
	None = -1,
	Init,
	Load,
	Create,
	InitSelect,
	UpdateSelect,
	TermSelect,
	InitConfirm,
	UpdateConfirm,
	TermConfirm,
	Close,
	Destroy,
	Term
};
