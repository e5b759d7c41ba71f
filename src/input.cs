/// <summary>The game's input: its pad is the main pad of the game loop.</summary>
public static class input
{
	public static CPadControl GamePad
	{
		get { return mloop.GamePad; }
	}
}
