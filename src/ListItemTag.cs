using UnityEngine;

/// <summary>
/// The tag of one line of a list: its labels and icons.
/// </summary>
public class ListItemTag : TagBase
{
	public UILabel[]		textList = new UILabel[0];
	public UISprite[]		spriteList = new UISprite[0];
}
