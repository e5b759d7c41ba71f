using UnityEngine;

/// <summary>
/// Log and time measurement for the interface code.
/// </summary>
public static class UIDebug
{
	const int MEASURE_MAX = 8;
	static float[] _measureStart = new float[MEASURE_MAX];

	public static void Log(string message)
	{
		Debug.Log("[UI] " + message);
	}

	/// <summary>The debug mode that measures interface memory leaks (off unless set).</summary>
	public static bool IsMeasuresMemoryLeak { get; set; }

	public static void LogWarning(string message)
	{
		Debug.LogWarning("[UI] " + message);
	}

	/// <summary>Warns when the condition does not hold.</summary>
	public static void LogWarning(bool condition, string message)
	{
		if (!condition) {
			LogWarning(message);
		}
	}

	public static void StartTimeMeasure(int no)
	{
		_measureStart[no] = Time.realtimeSinceStartup;
	}

	public static void EndTimeMeasure(string message, int no)
	{
		Log(message + (Time.realtimeSinceStartup - _measureStart[no]).ToString("F3") + "s");
	}
}
