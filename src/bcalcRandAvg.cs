/// <summary>
/// The dice of a dry run (the player AI's forecasts): every range gives its middle, and a chance
/// passes when it is at least one half.
/// </summary>
public class bcalcRandAvg : bcalcRand
{
	public bcalcRandAvg(int seed) : base(seed)
	{
	}

	public override int GetValue(int min, int max)
	{
		return (min + max) / 2;
	}

	public override bool Judge(float prob)
	{
		return prob >= 0.5f;
	}
}
