using UnityEngine;

// モバイル端末のソフトウェアキーボード
public class MobileKeyboard
{
	/// <summary>
	/// Wraps TouchScreenKeyboard so that only one keyboard is held at a time.
	/// </summary>
	bool openEnd;
	TouchScreenKeyboard keyboard;

	// キーボードを開く
	public void Open( TouchScreenKeyboardType type )
	{
		openEnd = false;
		// A second Open while an active, unfinished keyboard is held is ignored, including the type change, but
		// openEnd is still reset.
		if( keyboard == null || keyboard.done || !keyboard.active ) {
			keyboard = TouchScreenKeyboard.Open( "Test Keyboard", type );
			Debug.Log( "MobileKeyboard : Open" );
		}
	}

	// キーボードを閉じる
	public void Close()
	{
		if( keyboard != null ) {
			keyboard.active = false;
			keyboard = null;
			Debug.Log( "MobileKeyboard : Close" );
		}
	}

	public bool IsOpen()
	{
		// Reports the global keyboard visibility, not whether this instance owns it.
		return TouchScreenKeyboard.visible;
	}

	// 開き終わった最初の一回だけtrue
	public bool OpenIsEnd()
	{
		// Returns true once per Open, on the first call after the keyboard becomes visible.
		if( !openEnd && IsOpen() ) {
			openEnd = true;
			return true;
		}
		return false;
	}

	public string GetInputResult()
	{
		if( keyboard == null ) {
			// Returns a message in place of text when there is no keyboard or it is inactive, so
			// the caller always gets a displayable string.
			return "キーボードがnull";
		}
		if( !keyboard.active ) {
			return "キーボードが無効";
		}
		return keyboard.text;
	}

	public bool IsDone()
	{
		if( keyboard != null && keyboard.done ) {
			Debug.Log( "MobileKeyboard : Done" );
			return true;
		}
		return false;
	}

	// 入力欄の表示・非表示
	public void HideInput( bool sw )
	{
		TouchScreenKeyboard.hideInput = sw;
	}
}
