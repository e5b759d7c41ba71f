/*
 * Tests CodeInput through Open and Close buttons, and logs once when the code becomes fully
 * entered and once when it is committed.
 */
using UnityEngine;

public class UIInputTester : MonoBehaviour
{
	public UIInput input;
	public UILabel result01;
	public UILabel result02;
	public UILabel result03;
	public UILabel result04;

	CodeInput _codeInput;
	bool _isFill;
	bool _isCommit;

	void Start()
	{
		Debug.Log( "UIInputTester : Start" );
		_codeInput = new CodeInput();
		_codeInput.SetLabel( result01, result02, result03, result04 );
	}

	void OnGUI()
	{
		if( GUI.Button( new Rect( 0, 0, 200, 100 ), "開く" ) ) {
			Debug.Log( "UIInputTester : Open" );
			_codeInput.Open();
			// Opening resets both flags, so the next fill and the next commit each log.
			_isFill = false;
			_isCommit = false;
		}
		if( GUI.Button( new Rect( 200, 0, 200, 100 ), "閉じる" ) ) {
			Debug.Log( "UIInputTester : Close" );
			_codeInput.Close();
		}
	}

	void Update()
	{
		// The result labels are refreshed from CodeInput every frame.
		_codeInput.UpdateLabel();

		// コードが全部入力されたか
		if( !_isFill && _codeInput.IsFillCode() ) {
			Debug.Log( "UIInputTester : Code Is Fill" );
			_isFill = true;
		} else if( !_codeInput.IsFillCode() ) {
			_isCommit = false;
			_isFill = false;
		}

		// 確定されたか
		if( !_isCommit && _codeInput.IsCommit() ) {
			Debug.Log( "UIInputTester : Commit Code[ " + _codeInput.GetCodeText() + " ]" );
			_isCommit = true;
		}
	}
}
