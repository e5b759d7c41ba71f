using UnityEngine;

/// <summary>
/// Drawing helpers of the original engine.
/// </summary>
public static class mg_draw
{
	/// <summary>
	/// The original field of view is the focal length over half the screen height; this gives the
	/// vertical angle in degrees, keeping the horizontal view on a wider screen.
	/// </summary>
	public static float FovChangeDeg(float fov, float aspectAdjust)
	{
		return 2.0f * Mathf.Atan(1.0f / (fov * aspectAdjust)) * Mathf.Rad2Deg;
	}
}
