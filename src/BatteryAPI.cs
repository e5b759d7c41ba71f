using UnityEngine;

/// <summary>
/// The game's battery wrapper for the field screen's battery mark: between Init and Term it
/// reports the device's charge in percent (read from SystemInfo.batteryLevel).
/// </summary>
public static class BatteryAPI
{
	static bool s_initialized;

	public static void InitBatteryAPI()
	{
		s_initialized = true;
	}

	public static void TermBatteryAPI()
	{
		s_initialized = false;
	}

	/// <summary>The charge from 0 to 100, or -1 outside Init and Term.</summary>
	public static int GetBatteryLevel()
	{
		if (!s_initialized) {
			return -1;
		}
		return Mathf.RoundToInt(Mathf.Clamp01(SystemInfo.batteryLevel) * 100.0f);
	}
}
