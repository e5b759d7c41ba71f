/// <summary>
/// Shared settings of ColorChanger.
/// </summary>
public static class ColorChangerSettings
{
	/// <summary>The brightness of a dimmed widget: half its own colour.</summary>
	public const float DEFAULT_DARKNESS_RATE = 0.5f;
}
