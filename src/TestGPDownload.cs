/*
 * Gates entry to the DebugMain scene. Without OBB expansion files it loads DebugMain at once;
 * otherwise it shows the expansion paths, offers a button to fetch missing OBBs from Google Play,
 * polls for the end of the download, mounts the OBB and then loads DebugMain. mLoading stops
 * further work once the scene load is requested, mGPDownloading hides the fetch button after a
 * started request, and mGPDownloaded triggers the scene load on the next OnGUI call.
 */
using System.IO;
using UnityEngine;

public class TestGPDownload : MonoBehaviour
{
	private bool mUseObb;
	private bool mLoading;
	private bool mGPDownloading;
	private bool mGPDownloaded;

	// Use this for initialization
	void Start ()
	{
		bool skip = false;

		// Android では、OBBを使用する時以外は何もしない
		mUseObb = GooglePlayDownloader.IsUseObb();
		// skip is a local set to false, so here only mUseObb decides.
		if (!mUseObb || skip )
		{
			mLoading = true;
			// すぐにゲームメインを開く
			Application.LoadLevel( "DebugMain" );
		}
	}

	//オブジェクトGUI表示
	void OnGUI()
	{
		if (mLoading == true)
		{
			GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "Loading...");
			return;
		}

		if( !mUseObb || mGPDownloaded )
		{
			// OBBを使用しないかGoogle Playによるダウンロードは完了している
			mLoading = true;
			Application.LoadLevel( "DebugMain" );			// ゲームのメイン画面に遷移する
			return;
		}

		// Androidであるかチェック
		if( !GooglePlayDownloader.RunningOnAndroid() )
		{
			GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "Use GooglePlayDownloader only on Android device!");
			return;
		}

		// SDカードが使用可能かチェック
		string expPath = GooglePlayDownloader.GetExpansionFilePath();
		if( expPath == null )
		{
			GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "External storage is not available!");
		}
		else
		{
			// OBBのパスを取得して表示する
			string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);
			GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "Path = ..." + expPath);
			// Shows each path after the expansion directory prefix, or NOT AVAILABLE when the path
			// is null.
			GUI.Label(new Rect(10, 25, Screen.width - 10, 20), "Main = ..." + (mainPath == null ? " NOT AVAILABLE" : mainPath.Substring(expPath.Length)));
			GUI.Label(new Rect(10, 40, Screen.width - 10, 20), "Patch = ..." + (patchPath == null ? " NOT AVAILABLE" : patchPath.Substring(expPath.Length)));
			GUI.Label(new Rect(10, 55, Screen.width - 10, 20), "dataPath = ..." + Application.dataPath);
			GUI.Label(new Rect(10, 70, Screen.width - 10, 20), "streamingAssetsPath = ..." + Application.streamingAssetsPath);

			// Google Play からのダウンロードを開始する
			if (((mainPath == null) || (patchPath == null)) && !mGPDownloading) 
			{
				if (GUI.Button(new Rect(10, 100, 100, 100), "Fetch OBBs"))
				{
					// Google Play にダウンロードを開始リクエストする
					mGPDownloading = GooglePlayDownloader.FetchOBB();
				}
			} 
			else if (!mGPDownloaded) 
			{
				// ダウンロードの終了をチェックし終了していたら次へ
				if( GooglePlayDownloader.IsEnd() )
				{
					// OBBを指定に読み込む
					GooglePlayDownloader.MountObb();
					mGPDownloaded = true;
				}
			}
		}

		// ダウンロードの状況をGoogle Playから取得して表示する
		GUI.Label (new Rect (10, 300, Screen.width - 10, 20), "DOWNLOAD " + GooglePlayDownloader.GetProgress().ToString() + " / " + GooglePlayDownloader.GetTotal().ToString());
	}
}
