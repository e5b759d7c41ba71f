using UnityEngine;

/// <summary>
/// デバック用クラス
/// </summary>
public static class NGUICalletiaDebug
{
	/// <summary>
	/// NGUIログフラグ
	/// </summary>
	public static bool InstantiateLog = false;

	/// <summary>
	/// DrawCallログソートフラグ
	/// </summary>
	public static bool RecreateDrawCallLog_SortByDepth;
	
	/// <summary>
	/// UITweenColorを使用しない
	/// </summary>
	public static bool TweenColorDisabled;
}
