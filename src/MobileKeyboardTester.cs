/*
 * Drives MobileKeyboard through IMGUI buttons that pick a keyboard type, open it, close it and
 * toggle the input field. Update logs the first frame the keyboard is visible. It copies the text
 * into Typing while the keyboard is open and into Result once it is done.
 */
using UnityEngine;

public class MobileKeyboardTester : MonoBehaviour
{
	public UILabel Result;
	public UILabel Typing;

	MobileKeyboard keyboard;
	TouchScreenKeyboardType type;
	bool hideInput;

	void Start()
	{
		Debug.Log( "MobileKeyboardTester : Start" );
		keyboard = new MobileKeyboard();
	}

	void OnGUI()
	{
		// キーボード種類の切り替え
		if( GUI.Button( new Rect( 0, 0, 300, 50 ), "キーボード種類：" + type.ToString() ) ) {
			// Steps the enum up to EmailAddress, then wraps back to Default.
			if( type < TouchScreenKeyboardType.EmailAddress ) {
				type++;
			} else {
				type = TouchScreenKeyboardType.Default;
			}
		}
		if( GUI.Button( new Rect( 0, 50, 100, 50 ), "開く" ) ) {
			keyboard.Open( type );
		}
		if( GUI.Button( new Rect( 100, 50, 100, 50 ), "閉じる" ) ) {
			keyboard.Close();
		}
		if( GUI.Button( new Rect( 200, 50, 200, 50 ), "入力欄表示・非表示" ) ) {
			hideInput = !hideInput;
			keyboard.HideInput( hideInput );
			Debug.Log( "HideInput is " + hideInput.ToString() );
		}
	}

	void Update()
	{
		if( keyboard.OpenIsEnd() ) {
			Debug.Log( "MobileKeyboardTester : Open is End" );
		}

		// IsDone is checked first, so a finished keyboard's text goes to Result rather than
		// Typing.
		if( keyboard.IsDone() ) {
			Result.text = keyboard.GetInputResult();
		} else if( keyboard.IsOpen() ) {
			Typing.text = keyboard.GetInputResult();
		}
	}
}
