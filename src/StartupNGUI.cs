/*
 * Pairs the setup and teardown of the game-main UI state: the cursor record buffer, the battery
 * API and the item info. onGameMainFlag makes a repeated Startup or Shutdown log a warning and do
 * nothing, so the two calls must alternate, starting with Startup.
 */
using UnityEngine;


//NGUIの一括起動と終了を管理
public class StartupNGUI
{
	static FieldMenuResidentCursorRecordBuffer residentCursorRecBuf = null;
	
	static bool onGameMainFlag = false;
	
	public static void StartupOnGameMain()
	{
		//2度呼ばれているか
		if (onGameMainFlag) {
			Debug.LogWarning("StartupOnGameMain()が終了せずに呼ばれています。ShutdownOnGameMain()を実行しているか確認してください。");
			return;
		}
		
		onGameMainFlag = true;
		
		UIDebug.Log("StartupOnGameMain()");
		
		//地上メニューのカーソル履歴用のバッファを作成
		residentCursorRecBuf = new FieldMenuResidentCursorRecordBuffer();
		residentCursorRecBuf.CreateBuffer();
		
		//Android用バッテリーAPI初期化
		BatteryAPI.InitBatteryAPI();
		
		//道具情報クラス初期化.
		nameShop.sItemInfo.Init();
	}
	
	public static void ShutdownOnGameMain()
	{
		if (!onGameMainFlag) {
			Debug.LogWarning("ShutdownOnGameMain()が多重に呼ばれています。");
			return;
		}
		
		// The buffer exists only between a matching pair of calls; the flag check above ensures
		// Startup created it before it is destroyed below.
		onGameMainFlag = false;
		
		UIDebug.Log("ShutdownOnGameMain()");
		
		//地上メニュー用のカーソル履歴破棄
		residentCursorRecBuf.DestroyBuffer();
		residentCursorRecBuf.Dispose();
		residentCursorRecBuf = null;
		
		BatteryAPI.TermBatteryAPI();
		
		//道具情報クラス終了.
		nameShop.sItemInfo.Term();
	}
}
