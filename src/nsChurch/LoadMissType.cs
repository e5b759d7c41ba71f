namespace nsChurch
{
	/// <summary>Why a save slot shows no adventure: empty (NoUse) or damaged (Break).</summary>
	public enum LoadMissType
	{
		None,
		NoUse,
		Break,
	}
}
