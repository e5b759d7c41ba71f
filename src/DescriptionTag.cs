using UnityEngine;

/// <summary>
/// The tag of a description panel: its text and the tweens that slide it in and out.
/// </summary>
public class DescriptionTag : TagBase
{
	public UILabel[]		textList = new UILabel[0];
	public UITweener[]		tweenList = new UITweener[0];
	/// <summary>The buttons of the panel (the action a described entry leads to).</summary>
	public UIButtonInvoke[]	setInvokeList = new UIButtonInvoke[0];
}
