/// <summary>
/// Global tables of the game.
/// </summary>
public static class xglobal
{
	/// <summary>Three-letter names of the languages, indexed by eDQ_LANG_CODE.</summary>
	public static readonly string[] LANG_TRIGRAPH = { "---", "JPN", "EUR", "USA", "GER", "SPA", "FRA", "KAN", "HAN", "KOR" };
}
