using UnityEngine;

/// <summary>
/// リソースのアンロード処理を提供します。
/// <para>アンロード処理はシーン切り替え時、任意の指定したタイミングで行う事が出来ます。</para>
/// </summary>
public static class ResourceUnloader
{
	private static AsyncOperation sAsyncOp = null;
	private static bool sRequest = false;
	private static float sCallTimer = 0;
	
	/// <summary>
	/// アンロードを即時呼び出す
	/// </summary>
	/// <returns>
	/// アンロード処理中でなければ呼び出してtrue、
	/// 処理中の場合はfalseを返す
	/// </returns>
    public static bool CallDirect()
	{
		if( sAsyncOp == null ){
			sAsyncOp = Resources.UnloadUnusedAssets();
			sCallTimer = 0;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// アンロード処理のリクエストをセットする
	/// </summary>
    public static void CallRequest()
	{
		sRequest = true;
	}

	/// <summary>
	/// 指定されたアセットでアンロードを即時呼び出す
	/// </summary>
	/// <param name='obj'>
	/// アンロードするアセット
	/// </param>
    public static void Call(Object obj) {
        Resources.UnloadAsset(obj);
    }

	/// <summary>
	/// アンロード処理が呼ばれているかを確認する
	/// </summary>
	public static void Exec()
	{
		if(sRequest){
			sRequest = false;
			CallDirect();
		}
		
		// 終了チェック
		if( sAsyncOp == null ) { return; }
		
		// アンロード処理中断チェック(高負荷時進行が非常に遅い時があるらしい)
		#if UNITY_IOS
		if(sAsyncOp.progress == 0 && sCallTimer >= 60.0f){
			// アンロード処理中断　再度呼び出し
			sAsyncOp = null;
			sRequest = true;
			return;
		}
		#endif
		
		// アンロード完了
		if( sAsyncOp.isDone ){ sAsyncOp = null; }
	}
	
	/// <summary>
	/// アンロード処理中かを返します
	/// </summary>
    public static bool IsActive()
	{
		if( sAsyncOp == null ){ return false; }
		return true;
	}

	/// <summary>
	/// タイマーを更新します
	/// </summary>
	public static void UpdateTimer()
	{
		sCallTimer += GameDeltaFrame.GetDeltaTime();
		if( sCallTimer >= 60.0f ){ CallRequest(); }
	}
}
