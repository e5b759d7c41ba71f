/// <summary>
/// 入力ブロック
/// </summary>
public struct UIBlockInputCounter
{
	/// <summary>
	/// カウント
	/// </summary>
	private int mCount;

	/// <summary>
	/// ブロック中判定を返す
	/// </summary>
	public bool IsBlock { get { return mCount >= 1; } }

	/// <summary>
	/// カウントアップ
	/// </summary>
	public void Inc()
	{
		// Each nested blocker adds one; input stays blocked until every one has called Dec.
		++mCount;
	}

	/// <summary>
	/// カウントダウン
	/// </summary>
	public void Dec()
	{
		--mCount;
		// Clamped so an unmatched Dec cannot cancel a later Inc.
		if(mCount < 0)
		{
			mCount = 0;
		}
	}

	/// <summary>
	/// ブロック設定
	/// </summary>
	/// <param name="block">ブロック中判定</param>
	public void Block(bool block)
	{
		if(block)
		{
			Inc();
		}
		else
		{
			Dec();
		}
	}
}
