using UnityEngine;

/// <summary>
/// Screen sizes: the fixed layout the interface is made for, and the real screen.
/// </summary>
public static class ConstDef
{
	const int FIXED_SCREEN_WIDTH = 960;
	const int FIXED_SCREEN_HEIGHT = 640;

	public static int GetFixedScreenWidth()
	{
		return FIXED_SCREEN_WIDTH;
	}

	public static int GetFixedScreenHeight()
	{
		return FIXED_SCREEN_HEIGHT;
	}

	public static int GetScreenWidth()
	{
		return Screen.width;
	}

	public static int GetScreenHeight()
	{
		return Screen.height;
	}
}
