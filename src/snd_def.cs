/// <summary>
/// Sound definitions: SND_ERROR is the bank id of no bank.
/// </summary>
public static class snd_def
{
	public const SND_ID SND_ERROR = SND_ID.NONE;
}
