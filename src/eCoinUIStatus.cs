/// <summary>
/// The states of the coin exchange (iCoinUI), in the order they run. None is the "no status"
/// value of StateFlowBaseTemplate; every state from Close on is the closing of the window.
/// </summary>
public enum eCoinUIStatus
{
	None = -1,
	Init,
	Load,
	Create,
	InitBegin,
	UpdateBegin,
	TermBegin,
	InitBuy,
	UpdateBuy,
	TermBuy,
	MsgFull,
	Close,
	Destroy,
	Term,
}
