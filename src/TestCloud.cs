/*
 * Runs a test screen for CloudWrapper: a CLOUD button adds the component, and then sign in, load,
 * save and sign out buttons start operations. Each start sets mWait, and later frames skip the
 * buttons until isBusy clears, then turn the result into the status text. RETURN destroys the
 * component and brings back the first button.
 */
using UnityEngine;

public class TestCloud : MonoBehaviour
{
	// 文字サイズ定数
	private const float FontSizeMult = 0.05f;

	private CloudWrapper	mCloudWrapper;
	private bool			mWait;
	
	private string mStatusText = "Ready.";

	// Use this for initialization
	void Start ()
	{
		mWait = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	//ボタン配置用メソッド
	void OnGUI ()
	{
		// Text scales with screen height, so on a screen 720 pixels tall the font size is 36.
		GUI.skin.button.fontSize = (int)(FontSizeMult*Screen.height);
		GUI.skin.label.fontSize = (int)(FontSizeMult*Screen.height);
		 GUI.Label(new Rect(20, 20, Screen.width, Screen.height * 0.25f), mStatusText);
		
		if( mCloudWrapper == null )
		{
			// インスタンスがなければ作る
			Rect rect = new Rect(W(1, 8), H(1, 3), W(6, 8), H(1, 3));
			if( GUI.Button(rect, "CLOUD") )
				mCloudWrapper = gameObject.AddComponent<CloudWrapper>();
			return;
		}
		
		if( mWait )
		{
			// While busy, OnGUI returns before drawing any buttons, so no second operation can
			// start.
			if( mCloudWrapper.isBusy )
				return;		// Wait
			
			mWait = false;
			
			// Results other than SUCCESS or ERROR leave the in-progress message as the status
			// text.
			switch( mCloudWrapper.result )
			{
			case CloudWrapper.eResult.SUCCESS:
				mStatusText = "Success";
				break;
			
			case CloudWrapper.eResult.ERROR:
				mStatusText = "Error";
				break;
			}
		}
		
		if( mCloudWrapper.authenticated )
		{
			Rect rect0 = new Rect(W(1, 8), H(1, 7), W(6, 8), H(1, 7));
			Rect rect1 = new Rect(W(1, 8), H(3, 7), W(6, 8), H(1, 7));
			Rect rect2 = new Rect(W(1, 8), H(5, 7), W(6, 8), H(1, 7));
			if( GUI.Button(rect0, "CLOUD LOAD") )
			{
				mCloudWrapper.Load();
				mStatusText = "Loading...";
				mWait = true;
			}
			else if( GUI.Button(rect1, "CLOUD SAVE") )
			{	
				mCloudWrapper.Save();
				mStatusText = "Saveing...";
				mWait = true;
			}
			else if( GUI.Button(rect2, "SIGN OUT") )
			{	
				mCloudWrapper.SignOut();
				mStatusText = "SignOut...";
				mWait = true;
			}
		}
		else
		{
			Rect rect0 = new Rect(W(1, 4), H(1, 5), W(2, 4), H(1, 5));
			Rect rect1 = new Rect(W(1, 4), H(3, 5), W(2, 4), H(1, 5));
			if( GUI.Button(rect0, "SIGN IN") )
			{
				mCloudWrapper.SignIn();
				mStatusText = "SignIn...";
				mWait = true;
			}
			else if( GUI.Button(rect1, "RETURN") )
			{
				Destroy(mCloudWrapper);
				mCloudWrapper = null;
			}
		}
	}

	/// <summary>
	/// Returns a/b of the screen height; H(1, 7) on a screen 700 pixels tall is 100.
	/// </summary>
	private float H( float a , float b )
	{
		return (a/b)*Screen.height;
	}
	
	private float W( float a , float b )
	{
		return (a/b)*Screen.width;
	}

}
