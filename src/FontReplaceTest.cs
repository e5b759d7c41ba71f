/*
 * A right click toggles a replacement font on the label's original UIFont, which swaps the font
 * the label draws with. OnDestroy clears the replacement so it does not stay set on the font after
 * this component is gone.
 */
using UnityEngine;

public class FontReplaceTest : MonoBehaviour
{
	public UIFont _replaceFont;

	UILabel _label;
	UIFont _originalFont;
	bool _useOriginalFont;

	void Start()
	{
		string panelPath = "UI Root (2D)/Camera/Anchor/Panel";
		_label = TestCommon.FindComponent<UILabel>( panelPath + "/Label", "UILabel" );
		_originalFont = _label.font;
		_useOriginalFont = true;
	}

	void Update()
	{
		// 右クリックでフォントを差し替え
		if( Input.GetMouseButtonUp( 1 ) ) {
			if( _useOriginalFont ) {
				_originalFont.replacement = _replaceFont;
			} else {
				_originalFont.replacement = null;
			}
			_useOriginalFont = !_useOriginalFont;
		}
	}

	void OnDestroy()
	{
		_originalFont.replacement = null;
	}
}
