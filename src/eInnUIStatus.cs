/// <summary>
/// The states of the inn flow (iInnUI), in the order it runs them; Close, Destroy and Term come
/// last, as the quit check compares against Close.
/// </summary>
public enum eInnUIStatus
{
	Init = 0,
	Load,
	Create,
	InitBegin,
	UpdateBegin,
	TermBegin,
	InitTopMenu,
	UpdateTopMenu,
	TermTopMenu,
	InitCheckMoney,
	UpdateCheckMoney,
	TermCheckMoney,
	InitStay,
	UpdateStay,
	TermStay,
	InitRest,
	UpdateRest,
	TermRest,
	InitMePlay,
	UpdateMePlay,
	TermMePlay,
	InitFadeIn,
	UpdateFadeIn,
	TermFadeIn,
	InitFin,
	UpdateFin,
	TermFin,
	Close,
	Destroy,
	Term,
}
