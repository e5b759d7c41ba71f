/*
 * Writes the log line only when the UI load debug flag is on.
 */
using UnityEngine;


public static class NGUIResourceDebug
{
	public static void Log(string str)
	{
		if (DebugDefs.UI_LOAD_LOG_OUT) {
			Debug.Log(str);
		}
	}
}
