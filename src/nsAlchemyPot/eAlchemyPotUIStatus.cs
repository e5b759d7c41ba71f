namespace nsAlchemyPot
{
	/// <summary>
	/// States of the alchemy pot's screen (AlchemyPotUI). None (0) is the flow's "no status"; a
	/// menu controller returns None while it stays, or the state to go to (Close, LoadFreeAlchemy,
	/// LoadRecipeAlchemy).
	/// </summary>
	public enum eAlchemyPotUIStatus
	{
		None = 0,
		Init,
		Load,
		Create,
		Setup,
		InitTop,
		UpdateTop,
		LoadFreeAlchemy,
		InitFreeAlchemy,
		UpdateFreeAlchemy,
		LoadRecipeAlchemy,
		InitRecipeAlchemy,
		UpdateRecipeAlchemy,
		Close,
		Term,
	}
}
