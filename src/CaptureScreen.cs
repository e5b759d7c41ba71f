/*
 * Captures rendered frames to PNG files under Application.dataPath plus outPath, each named by a
 * four-digit index such as 0007.png. StartCapture prepares buffers for the chosen mode.
 * OnPostRender then captures every captureInterval+1 frames while capturing is set, and once
 * captureNum frames are taken it calls StopAndOutput to write whatever is buffered. Mode 0
 * preallocates captureNum textures, mode 1 adds a new texture to a list per capture, mode 2 reuses
 * one texture and writes each PNG at once, and mode 3 hands each frame to
 * Application.CaptureScreenshot.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スクリーンキャプチャするコンポーネント
/// </summary>
public class CaptureScreen : MonoBehaviour
{
	/// <summary>出力枚数</summary>
	public int screenshotCount = 0;
	/// <summary>キャプチャリングフラグ</summary>
	private bool capturing = false;

	/// <summary>キャプチャ間隔初期値(0(キャプチャごと))</summary>	
	private int cntCapture = 0;

	/// <summary>
	/// Frames to skip between captures: 0 captures every frame and 2 captures every third.
	/// </summary>
	public int captureInterval;

    #region パラメータ


	//--キャプチャ関連
	/// <summary>出力するパス先(Path.Combine(Application.dataPath,outpath)の形で保存ディレクトリをセットすること)</summary>
	public string outPath = "../../Data/";

	/// <summary>開始と同時にキャプチャを開始するか</summary>
	public bool startOnActive = false;		//canvas側でonenableが呼ばれるほうが先になる

	/// <summary>キャプチャする枚数</summary>
	public int captureNum = -1;		//-1の場合、mode2,mode3が該当 キャプチャボタンを押して出た結果は取れないので注意

	#endregion

    #region キャプチャ方式

	/*	モード１
	 * 	ターゲットフレーム中はキャプチャが可能
	 * 	メモリ量はピクセル数×キャプチャ枚数*/
	private Texture2D [] textureArray;
	private Rect screenRect;

	/*	モード2 */
	private List<Texture2D> textureList = new List<Texture2D>();
	
	/*	モード3 */
	private string tempPath = string.Empty;

	/// <summary>
	/// Selects capture mode 0 to 3; any other value makes capture() do nothing.
	/// </summary>
	public int mode= 3;
	#endregion


	
	public void Start()
	{
		if( !startOnActive ) {
			capturing = false;
		}
	}

	/// <summary>
	/// OnPostRender
	/// </summary>
	void OnPostRender()
	{
		// OnPostRender is only invoked for components on a camera, so this component must sit on
		// the rendering camera.
		if( capturing == true )
		{
			//キャプチャ間隔に合わせて
			//cntCapture：キャプチャ間隔のカウンター
			if( cntCapture == 0 ) { capture(); }
			cntCapture++;
			// Trace with interval 2: the counter is 0 and captures, then becomes 1, then 2, then
			// 3, which resets it to 0, so the next capture comes three frames later.
			if( cntCapture > captureInterval ) { cntCapture = 0; }

			// With captureNum at or below 0 this never fires, and capture runs until StopCapture
			// or StopAndOutput is called from outside.
			if ( captureNum > 0 && screenshotCount >= captureNum )
			{
				switch( mode ) {
					case 0:
					case 1:
					case 2:
					case 3:
						StopAndOutput();
						break;
					default:
						StopCapture();
						break;
				}
			}
		}
	}
	
	void OnEnable()
	{
		if ( startOnActive == true ) {
			StartCapture();
		}
	}
	
	private void capture()
	{
		switch( mode )
		{
			case 0 :
				// screenshotCount indexes the preallocated array of exactly captureNum textures,
				// and the stop check in OnPostRender ends capture once that many are taken.
				textureArray[screenshotCount].ReadPixels( screenRect, 0, 0 ); 
				textureArray[screenshotCount].Apply();
				
				screenshotCount++;
				break;
			case 1: 
				Texture2D texture = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
				texture.ReadPixels( screenRect, 0, 0 );
				texture.Apply();
				
				textureList.Add( texture );
				screenshotCount++;
				
				break;
			case 2:
				textureArray[0].ReadPixels( screenRect, 0, 0 ); 
				textureArray[0].Apply();
				
				// Mode 2 writes the file right away, so its single texture is free to be reused on
				// the next capture.
				string newPath = tempPath + String.Format( "{0:D04}", screenshotCount ) + ".png";
				System.IO.File.WriteAllBytes( newPath, textureArray[0].EncodeToPNG() );											    
				
				screenshotCount++;
				break;
			case 3:
				Application.CaptureScreenshot( tempPath + String.Format( "{0:D04}", screenshotCount ) + ".png" );
				screenshotCount++;
				break;
			default: break;
		}
	}
	
	/// <summary>
	/// キャプチャ開始
	/// </summary>
	/// <returns>なし</returns>
	public void StartCapture()
	{
		capturing = true;
		screenshotCount = 0;
		// This camera's pixel rectangle sets the texture size for modes 0 and 2 and the region
		// ReadPixels reads.
		screenRect = App.cameraManager.eventCamera.pixelRect;
		
		//--スクリーンのキャプチャ方法
		switch( mode )
		{
			case 0:
				if( captureNum <= 0 )
				{
					// Mode 0 needs a fixed count to preallocate, so without one capture is
					// switched off again.
					Debug.Log( "Mode:0の場合はNum:1以上の値を設定してください" );
					capturing = false;
				}
				else
				{
					textureArray = new Texture2D[ captureNum ];
					for( int i = 0; i < captureNum; ++ i ) {
						textureArray[ i ] = new Texture2D( (int)( screenRect.width ), (int)( screenRect.height ), TextureFormat.RGB24, false );
					}
				}	    

				break;
			case 1:
				break;
			case 2:
				textureArray = new Texture2D[1];
				textureArray[0] = new Texture2D( (int)( screenRect.width ), (int)( screenRect.height ), TextureFormat.RGB24, false );
				tempPath = Application.dataPath + "/" + outPath;

				break;
			case 3:
				tempPath = Application.dataPath + "/" + outPath;
				break;
			default:break;
		}
	}

	/// <summary>
	/// キャプチャ中止
	/// </summary>
	/// <returns>なし</returns>
	public void StopCapture()
	{
		capturing = false;
	}

	/// <summary>
	/// キャプチャ中止＆保存
	/// </summary>
	/// <returns>なし</returns>
	public void StopAndOutput()
	//バッファにたまった分を出力する
	{
		StopCapture();
		
		//--スクリーンで取った分をファイルに書き出す処理
		switch( mode )
		{
			case 0:
				for( int i = 0; i < screenshotCount; i ++ )
				{
					string path = Application.dataPath + "/" + outPath + String.Format( "{0:D04}",i ) + ".png";

					System.IO.File.WriteAllBytes( path, textureArray[ i ].EncodeToPNG() );
				}
				
				// Resetting the count lets a later StartCapture refill from slot 0.
				screenshotCount = 0;

				break;
			case 1:
				for( int i = 0; i < textureList.Count; i ++ )
				{
					string path = Application.dataPath + "/" + outPath + String.Format( "{0:D04}",i ) + ".png";
					System.IO.File.WriteAllBytes( path, textureList[ i ].EncodeToPNG() );
					// Each list texture is destroyed after it is written, since mode 1 allocates a
					// new one per capture.
					Destroy( textureList[ i ] );
				}
				
				textureList.Clear();
				screenshotCount = 0;

				break;
			case 2:
			// Modes 2 and 3 already wrote their files during capture, so nothing is buffered here.
			case 3: //pngファイル
				break;
			default : break;
		}

		Debug.Log( "出力完了: " + Application.dataPath + "/" + outPath );
	}
	
	/// <summary>
	/// キャプチャしているか
	/// </summary>
	/// <returns>取得結果(bool)</returns>
	public bool IsCapturing()
	{
		return capturing;
	}
}
