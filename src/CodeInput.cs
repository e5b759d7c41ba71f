using UnityEngine;

/// <summary>
/// Entry of a campaign (serial) code: CODE_LENGTH letters and digits, shown a group of
/// GROUP_LENGTH characters on each of four labels. The text comes from an input field (SetInput,
/// the alphabet keyboard's) or, when none is set, from the device's keyboard that Open opens. The
/// code is committed by the submit key (the field's or the keyboard's Done); GetCodeText gives the
/// committed code.
/// </summary>
public class CodeInput
{
	public const int CODE_LENGTH = 16;
	public const int GROUP_LENGTH = 4;
	const char EMPTY_CHAR = '-';

	UIInput				m_input;
	TouchScreenKeyboard	m_keyboard;
	UILabel[]			m_labels = new UILabel[CODE_LENGTH / GROUP_LENGTH];
	bool				m_isCommit;
	string				m_commitCode = string.Empty;

	/// <summary>Takes the text from this field; its submit key commits the code.</summary>
	public void SetInput( UIInput input )
	{
		m_input = input;
		m_input.onSubmit = PressSubmitKey;
	}

	public void SetLabel( UILabel label0, UILabel label1, UILabel label2, UILabel label3 )
	{
		m_labels[0] = label0;
		m_labels[1] = label1;
		m_labels[2] = label2;
		m_labels[3] = label3;
	}

	/// <summary>Starts the entry: the field takes the typing, or the device keyboard opens.</summary>
	public void Open()
	{
		if( m_input != null ) {
			m_input.selected = true;
		} else {
			m_keyboard = TouchScreenKeyboard.Open( GetNowText(), TouchScreenKeyboardType.ASCIICapable );
		}
	}

	public void Close()
	{
		if( m_input != null ) {
			m_input.selected = false;
		}
		if( m_keyboard != null ) {
			m_keyboard.active = false;
			m_keyboard = null;
		}
	}

	/// <summary>The code typed so far: letters (upper case) and digits, at most CODE_LENGTH.</summary>
	public string GetNowText()
	{
		string text = string.Empty;
		if( m_input != null ) {
			text = m_input.text;
		} else if( m_keyboard != null ) {
			text = m_keyboard.text;
		}
		return Normalize( text );
	}

	static string Normalize( string text )
	{
		System.Text.StringBuilder code = new System.Text.StringBuilder();
		foreach( char c in text.ToUpperInvariant() ) {
			if( code.Length < CODE_LENGTH && ( ( c >= 'A' && c <= 'Z' ) || ( c >= '0' && c <= '9' ) ) ) {
				code.Append( c );
			}
		}
		return code.ToString();
	}

	public bool IsFillCode()
	{
		return GetNowText().Length == CODE_LENGTH;
	}

	/// <summary>The submit key: the text becomes the committed code.</summary>
	public void PressSubmitKey( string text )
	{
		m_commitCode = Normalize( text );
		m_isCommit = true;
	}

	public bool IsCommit()
	{
		return m_isCommit;
	}

	public string GetCodeText()
	{
		return m_commitCode;
	}

	public void ResetCommitedCode()
	{
		m_isCommit = false;
		m_commitCode = string.Empty;
	}

	/// <summary>Clears the text typed and the labels.</summary>
	public void ResetDisplayCode()
	{
		if( m_input != null ) {
			m_input.text = string.Empty;
		}
		if( m_keyboard != null ) {
			m_keyboard.text = string.Empty;
		}
		UpdateLabel();
	}

	/// <summary>Shows the typed code on the labels (a group each); the device keyboard's Done commits it.</summary>
	public void UpdateLabel()
	{
		if( m_keyboard != null && m_keyboard.done && !m_isCommit ) {
			PressSubmitKey( m_keyboard.text );
		}
		string text = GetNowText().PadRight( CODE_LENGTH, EMPTY_CHAR );
		for( int i = 0 ; i < m_labels.Length ; i++ ) {
			if( m_labels[i] != null ) {
				m_labels[i].text = text.Substring( i * GROUP_LENGTH, GROUP_LENGTH );
			}
		}
	}
}
