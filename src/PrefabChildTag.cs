using UnityEngine;

/// <summary>
/// The tag of a view or of one part of it: each list is indexed by the enums of the window that
/// uses it. The root of a window's view carries one; its prefabChildList holds the parts' tags.
/// </summary>
public class PrefabChildTag : PrefabTag
{
	public UISprite[]		spriteList = new UISprite[0];
	public UITweener[]		tweenList = new UITweener[0];
	public TweenPlayBase[]	tweenSpecialPlayList = new TweenPlayBase[0];
	public Transform[]		positionList = new Transform[0];
	public UIButtonInvoke[]	setInvokeList = new UIButtonInvoke[0];
	public PrefabChildTag[]	prefabChildList = new PrefabChildTag[0];
	public GameObject[]		otherGameObjectList = new GameObject[0];
	public DescriptionTag[]	descriptionList = new DescriptionTag[0];
	/// <summary>The radio-button panels of a list window (one a page).</summary>
	public UIAreaItemPanelRadioButton[]	areaItemPanelList = new UIAreaItemPanelRadioButton[0];
	/// <summary>The circular lists (paged parts) of the view.</summary>
	public NGUICircularListManager[]	circularList = new NGUICircularListManager[0];
}
