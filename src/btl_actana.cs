/*
 * Debug helpers that send text to btl_rslt.brsPrintfCheck.
 */
using UnityEngine;

public static class btl_actana
{
	public static void TEST_PRINTF(string str)
	{
		btl_rslt.brsPrintfCheck(str);
	}

	public static void PRINT_DAMAGE(float old_, float new_, string str_)
	{
		if (old_ != new_)
		{
			// Logs only when the value changed. An old value of 0 reports a ratio of 1; going from
			// 40 to 60 prints 1.5.
			btl_actana.TEST_PRINTF(string.Format("{0} = {1} ({2})", str_, new_, (old_ != 0f) ? (new_ / old_) : 1f));
		}
	}
}
