/*
 * Wires the panel button to OnButtonClick, which moves Localization to the next language in list
 * order.
 */
using UnityEngine;

public class LocalizationTest : MonoBehaviour
{
	void Awake()
	{
		string panelPath = "UI Root (2D)/Camera/Anchor/Panel";
		UIButtonInvoke button = TestCommon.FindComponent<UIButtonInvoke>( panelPath + "/Button", "UIButtonInvoke" );
		UIButtonInvoke.SetInvokeParameter( button, this, "OnButtonClick", 0.0f );
	}

	// ボタンが押されたら次の言語に切り替える
	void OnButtonClick()
	{
		Localization lzn = Localization.instance;
		int index = System.Array.FindIndex( lzn.languages, txt => txt.name == lzn.currentLanguage );
		// Wraps to the start: with three languages, index 2 becomes 0. A current language not in
		// the list gives -1, which also becomes 0.
		index = ( index + 1 ) % lzn.languages.Length;
		lzn.currentLanguage = lzn.languages[ index ].name;
	}
}
