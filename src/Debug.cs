using System;

/// <summary>
/// The game's own log and assertions; it shadows the engine's Debug in every file. A failed
/// assertion is logged and the game goes on.
/// </summary>
public static class Debug
{
	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		UnityEngine.Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}

	public static void Assert(bool condition)
	{
		if (!condition) {
			UnityEngine.Debug.LogError("Assertion failed");
		}
	}

	public static void AssertMsg(bool condition, string format, params object[] args)
	{
		if (!condition) {
			UnityEngine.Debug.LogError("Assertion failed: " + (args == null || args.Length == 0 ? format : string.Format(format, args)));
		}
	}

	/// <summary>Draws a debug line between two game-space points (nothing is drawn).</summary>
	public static void DQ8DrawLine(UnityEngine.Vector3 from, UnityEngine.Vector3 to, UnityEngine.Color color)
	{
		UnityEngine.Debug.DrawLine(Conversion.DQ8ToUnityPos(from), Conversion.DQ8ToUnityPos(to), color);
	}
}
