/// <summary>
/// The casino: which game is open, and the request to close it.
/// </summary>
public static class casino
{
	public enum CSL
	{
		SLOT,
		ROULETTE,
		BINGO
	}

	/// <summary>Set by a casino game to ask for the casino to close.</summary>
	public static bool Close;
}
