using UnityEngine;

/// <summary>
/// The on-screen keyboard of code entry (view Title/AlphabetInput): a key for each letter and
/// digit, a delete key and Done. Keys type into the view's input field (InputData), which shows on
/// four edit labels; Done, when enabled, calls the submit delegate. The view shows from
/// MoveWindow(true) until MoveWindow(false) has slid it out.
/// </summary>
public class AlphabetInputWindow : GUIDelayWindow
{
	const string PREFAB = "Title/AlphabetInput";
	/// <summary>The characters of the keys, in the order of the view's keys.</summary>
	const string KEY_CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

	enum eText
	{
		Edit0 = 0,
		Edit1,
		Edit2,
		Edit3,
	}

	enum eInvoke
	{
		Delete = 0,
		Done,
	}

	enum eChild
	{
		Keys = 0,
	}

	UIInput				inputData;
	System.Action		submitDelegate;

	/// <summary>The field the keys type into.</summary>
	public UIInput InputData
	{
		get { return inputData; }
	}

	protected override void Awake()
	{
		if( string.IsNullOrEmpty( windowPrefabFilename ) ) {
			windowPrefabFilename = PREFAB;
		}
		base.Awake();
	}

	protected override void PostCreate()
	{
		base.PostCreate();
		inputData = windowInstance.GetComponentInChildren<UIInput>( true );
		// The keys send PressKey to this window.
		foreach( UIButtonMessage key in windowInstance.GetComponentsInChildren<UIButtonMessage>( true ) ) {
			key.target = gameObject;
			key.functionName = "PressKey";
		}
		windowInstance.SetActive( false );
	}

	public UILabel GetEditLabel( int index )
	{
		return windowPrefabTag.textList[(int)eText.Edit0 + index];
	}

	/// <summary>The keyboard as it first shows: each key with its character, Done off.</summary>
	public void SetDefaultDisplayKeyboard()
	{
		UILabel[] keys = windowPrefabTag.prefabChildList[(int)eChild.Keys].textList;
		for( int i = 0 ; i < keys.Length ; i++ ) {
			keys[i].text = KEY_CHARS.Substring( i, 1 );
		}
		SetEnableDoneButton( false );
	}

	public void SetSubmitDelegate( System.Action submit )
	{
		submitDelegate = submit;
	}

	public void SetEnableDoneButton( bool enable )
	{
		EnableObject( windowPrefabTag.setInvokeList[(int)eInvoke.Done].gameObject, enable );
	}

	/// <summary>Shows the view and slides it in, or slides it out and then hides it.</summary>
	public override void MoveWindow( bool sw )
	{
		if( sw ) {
			windowInstance.SetActive( true );
		}
		SetPrefabTagTweenWhinished( 0, gameObject, "MoveFinished" );
		base.MoveWindow( sw );
	}

	void MoveFinished( UITweener tween )
	{
		if( tween.direction == AnimationOrTween.Direction.Reverse ) {
			windowInstance.SetActive( false );
		}
	}

	/// <summary>A key: its character is added to the field.</summary>
	void PressKey( GameObject key )
	{
		string c = key.GetComponentInChildren<UILabel>().text;
		if( inputData.maxChars <= 0 || inputData.text.Length < inputData.maxChars ) {
			inputData.text = inputData.text + c;
		}
	}

	void PressDeleteBtn()
	{
		if( inputData.text.Length > 0 ) {
			inputData.text = inputData.text.Substring( 0, inputData.text.Length - 1 );
		}
	}

	void PressDoneBtn()
	{
		if( submitDelegate != null ) {
			submitDelegate();
		}
	}
}
