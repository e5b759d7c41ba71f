using UnityEngine;

/// <summary>
/// Frame time for code written for a fixed frame rate.
/// </summary>
public static class GameDeltaFrame
{
	public static float GetDeltaTime()
	{
		return Time.deltaTime;
	}

	/// <summary>The frame rate the game runs at (30 when none is set).</summary>
	static int FrameRate()
	{
		return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
	}

	/// <summary>A count of 30 fps frames in frames of the running rate (15 at 60 fps gives 30).</summary>
	public static int TIMESPEED_ADJUSTRATE(int frames)
	{
		return frames * FrameRate() / 30;
	}

	/// <summary>How far a 30 fps motion moves in one frame of the running rate (0.5 at 60 fps).</summary>
	public static float MOTSPEED_ADJUSTRATE()
	{
		return 30.0f / FrameRate();
	}
}
