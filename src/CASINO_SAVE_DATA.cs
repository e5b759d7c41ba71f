/// <summary>
/// Casino record of a save: the coins held.
/// </summary>
[System.Serializable]
public class CASINO_SAVE_DATA
{
	public int Coin;

	public void Initialize()
	{
		Coin = 0;
	}

	public void CopyTo(CASINO_SAVE_DATA other)
	{
		other.Coin = Coin;
	}
}
