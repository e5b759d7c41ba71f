/// <summary>
/// A loaded sound bank as the sound manager hands it out (0: none).
/// </summary>
public enum SND_ID : uint
{
	NONE = 0
}
