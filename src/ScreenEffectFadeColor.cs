using UnityEngine;

/// <summary>
/// The colour the whole screen is faded to, drawn over everything (alpha 0 leaves the screen
/// as it is). The screen fades set it.
/// </summary>
public static class ScreenEffectFadeColor
{
	public static Color Color = new Color(0f, 0f, 0f, 0f);

	/// <summary>The loading icon is shown while the fade covers the whole screen.</summary>
	public static bool IsLoadingIconDisplay()
	{
		return Color.a >= 1f;
	}
}
