/// <summary>
/// The best damage record of a save: the monster it was dealt to and the amount (0 = none yet).
/// </summary>
[System.Serializable]
public class DMG_PERFORMANCE
{
	public int id;
	public int max;

	public void Init()
	{
		id = 0;
		max = 0;
	}

	public void CopyTo(DMG_PERFORMANCE other)
	{
		other.id = id;
		other.max = max;
	}
}
