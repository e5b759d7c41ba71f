using UnityEngine;

/// <summary>
/// A list window that, once a row is chosen, asks on whom to use it: the parts of the window
/// (what: the list, how: the choices of the row, who: the members to pick) slide in and out by
/// the view's tweens, the description and its buttons follow the row, and a
/// PartyPlayerTargetSelector picks the member.
/// </summary>
public class ListPartySelectWindowBase : ListWindowBase
{
	protected PartyPlayerTargetSelector partyPlayerTargetSelector;

	/// <summary>The view's tweens (windowPrefabTag.tweenList) that slide the parts; -1 for none.</summary>
	protected int whatTweenIndex = -1;
	protected int howTweenIndex = -1;
	protected int whoTweenIndex = -1;
	protected int whichTweenIndex = -1;
	/// <summary>The tween that slides the description's buttons.</summary>
	protected UITweener descButtonTweener;

	/// <summary>The description panel of the list shown.</summary>
	protected DescriptionTag descTag
	{
		get { return itemListItem.descTag; }
	}

	/// <summary>The description's text.</summary>
	protected UILabel descriptionText
	{
		get { return (descTag != null && descTag.textList.Length > 0) ? descTag.textList[0] : null; }
	}

	protected void CreatePartyPlayerTargetSelector()
	{
		partyPlayerTargetSelector = new PartyPlayerTargetSelector();
	}

	/// <summary>The label of the button that uses the row chosen.</summary>
	protected void SetActionButtonText(UILabel label, int msgId)
	{
		SetLabelText(label, msgId);
	}

	void PlayTween(int index, bool sw)
	{
		if (windowPrefabTag != null && 0 <= index && index < windowPrefabTag.tweenList.Length && windowPrefabTag.tweenList[index] != null) {
			windowPrefabTag.tweenList[index].Play(sw);
		}
	}

	/// <summary>The list.</summary>
	public void ShowWhat(bool sw)
	{
		PlayTween(whatTweenIndex, sw);
	}

	/// <summary>The choices of the row chosen.</summary>
	public void ShowHow(bool sw)
	{
		PlayTween(howTweenIndex, sw);
	}

	/// <summary>The members to use the row on.</summary>
	public void ShowWho(bool sw)
	{
		PlayTween(whoTweenIndex, sw);
		if (partyPlayerTargetSelector != null) {
			partyPlayerTargetSelector.EnableTargetButton(sw);
		}
	}

	/// <summary>The party window the members are picked from.</summary>
	public void ShowCharacterWindow(bool sw)
	{
		PlayTween(whichTweenIndex, sw);
	}

	public void ShowDescriptionWindow(bool sw)
	{
		if (descTag != null && descTag.tweenList.Length > 0 && descTag.tweenList[0] != null) {
			descTag.tweenList[0].Play(sw);
		}
	}

	public void ShowButtonsWindow(bool sw)
	{
		if (descButtonTweener != null) {
			descButtonTweener.Play(sw);
		}
	}

	protected override void ActiveItemItem()
	{
		base.ActiveItemItem();
		ShowDescriptionWindow(true);
		ShowButtonsWindow(true);
	}
}
