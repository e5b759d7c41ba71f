using UnityEngine;

/// <summary>
/// Draws _text with GUI.Label, with GUI.Label and a GUIStyle, or through the object's GUIText,
/// depending on _means.
/// </summary>
public class UIFontTest : MonoBehaviour
{
	public enum Means
	{
		GUI_Label,
		GUI_Label_with_GUIStyle,
		GUIText,
	}

	public Means _means;
	public string _text;
	public GUIStyle _guiStyle;

	/// <summary>
	/// Starts as GUI_Label, the default enum value, so starting in GUIText mode enables the GUIText
	/// on the first Update.
	/// </summary>
	Means _lastMeans;

	void Update()
	{
		// 表示方法が変わったらGUITextの有効・無効を切り替える
		if( _means != _lastMeans ) {
			// _text is copied into the GUIText only on the switch, so later edits to _text do not
			// appear there until the next switch.
			if( _means == Means.GUIText ) {
				GetGUIText().enabled = true;
				GetGUIText().text = _text;
			} else if( _lastMeans == Means.GUIText ) {
				GetGUIText().enabled = false;
			}
			_lastMeans = _means;
		}
	}

	void OnGUI()
	{
		if( _means == Means.GUI_Label ) {
			GUI.Label( new Rect( 0, 0, Screen.width, Screen.height ), _text );
		} else if( _means == Means.GUI_Label_with_GUIStyle ) {
			GUI.Label( new Rect( 0, 0, Screen.width, Screen.height ), _text, _guiStyle );
		}
	}

	GUIText GetGUIText()
	{
		return gameObject.GetComponent<GUIText>();
	}
}
