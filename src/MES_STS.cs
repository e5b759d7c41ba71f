/// <summary>
/// The states of a message window (CMessage.State()). Callers test them as plain numbers: 3 is
/// the last page drawn (the window may close), 5 a page drawn with more to come (waiting for the
/// page key).
/// </summary>
public static class MES_STS
{
	public const int MES_STS_NONE		= 0;	// ウィンドウなし
	public const int MES_STS_TOP		= 1;	// 開いた直後
	public const int MES_STS_DRAW		= 2;	// 描画中
	public const int MES_STS_DRAW_END	= 3;	// 最終ページ描画終了
	public const int MES_STS_CLOSE		= 4;	// 閉じ中
	public const int MES_STS_WAIT		= 5;	// 改ページ待ち
}
