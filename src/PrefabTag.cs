using UnityEngine;

/// <summary>
/// A tag with the labels of one part of a view.
/// </summary>
public class PrefabTag : TagBase
{
	public UILabel[]		textList = new UILabel[0];
}
