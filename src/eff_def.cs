/// <summary>
/// Holds the effect data size and alignment, both sixteen.
/// </summary>
public static class eff_def
{
	public const int effDATA_SIZE = 16;
	public const int effDATA_ALIGN = 16;
}
