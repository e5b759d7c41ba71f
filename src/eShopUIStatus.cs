/// <summary>
/// Lists shop screen states, with Init at zero and None at -1; the casino begin and exchange states
/// follow Term, so they take values above it rather than beside the buy and sell states.
/// </summary>
public enum eShopUIStatus
{
	None = -1,
	Init,
	Load,
	Create,
	InitBegin,
	InitTopMenu,
	CommandTopMenu,
	TermTopMenu,
	LoadBuy,
	CreateBuy,
	InitBuy,
	CommandBuy,
	TermBuy,
	LoadSell,
	CreateSell,
	InitSell,
	CommandSell,
	TermSell,
	MsgElse,
	InitFin,
	UpdateFin,
	TermFin,
	Close,
	Destroy,
	Term,
	InitCasinoBegin,
	UpdateCasinoBegin,
	UpdateCasinoBeginSecond,
	TermCasinoBegin,
	LoadCasinoExchange,
	CreateCasinoExchange,
	InitCasinoExchange,
	CommandCasinoExchange,
	TermCasinoExchange
}
