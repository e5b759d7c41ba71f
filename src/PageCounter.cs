using UnityEngine;

/// <summary>
/// Shows which page of a list is up: a mark a page (the one shown lit), or "page/pages" in a
/// label, and the arrows that turn the page. It is shown only when there is more than one page.
/// </summary>
public class PageCounter : MonoBehaviour, IUICommonSpecification09
{
	/// <summary>Marks (Default), marks while they are enough and the label past that (Auto), or the label (Text).</summary>
	public enum PageNumberDisp
	{
		Default,
		Auto,
		Text,
	}

	/// <summary>Told whether the counter shows (sw), with the page count and the page shown.</summary>
	public delegate void ControlOtherDelegate(bool sw, int totalIndex, int currentIndex);
	/// <summary>Decides whether the counter shows for a page count.</summary>
	public delegate bool IsEnableDispDelegate(int totalIndex);
	/// <summary>Told which page's mark is lit.</summary>
	public delegate void PageCounterActiveObjectDelegate(GameObject activeObject, int currentIndex);

	public UILabel pageLabel;
	public UISprite[] pageMarks = new UISprite[0];
	public string markOnSprite = string.Empty;
	public string markOffSprite = string.Empty;
	/// <summary>The arrows: 0 turns forward, 1 back; each may carry a tween played when it turns.</summary>
	public GameObject[] pageChanger = new GameObject[0];

	int totalPage;
	int currentPage;
	bool isDisp;
	bool isPause;
	PageNumberDisp dispType;
	ControlOtherDelegate controlOther;
	PageCounterActiveObjectDelegate activeObject;

	public void InitPageCounter(int totalPage, ControlOtherDelegate dfunc, PageNumberDisp dispType, IsEnableDispDelegate iedfunc, PageCounterActiveObjectDelegate pcaodFunc)
	{
		this.totalPage = totalPage;
		this.dispType = dispType;
		controlOther = dfunc;
		activeObject = pcaodFunc;
		isDisp = (iedfunc != null) ? iedfunc(totalPage) : totalPage > 1;
		SetPageCurrentIndex(0);
	}

	/// <summary>True when the page count is shown in the label rather than by marks.</summary>
	bool IsTextDisp()
	{
		switch (dispType) {
		case PageNumberDisp.Text:
			return true;
		case PageNumberDisp.Auto:
			return totalPage > pageMarks.Length;
		}
		return false;
	}

	public void SetPageCurrentIndex(int index)
	{
		currentPage = index;
		bool text = IsTextDisp();
		if (pageLabel != null) {
			pageLabel.enabled = isDisp && text;
			pageLabel.text = (currentPage + 1) + "/" + totalPage;
		}
		for (int i = 0; i < pageMarks.Length; i++) {
			if (pageMarks[i] == null) {
				continue;
			}
			pageMarks[i].enabled = isDisp && !text && i < totalPage;
			pageMarks[i].spriteName = (i == currentPage) ? markOnSprite : markOffSprite;
			if (i == currentPage && activeObject != null) {
				activeObject(pageMarks[i].gameObject, currentPage);
			}
		}
		foreach (GameObject changer in pageChanger) {
			if (changer != null) {
				changer.SetActive(isDisp);
			}
		}
		if (controlOther != null) {
			controlOther(isDisp, totalPage, currentPage);
		}
	}

	/// <summary>While paused the arrows take no press.</summary>
	public void EnablePausePageChanger(bool sw)
	{
		isPause = sw;
		foreach (GameObject changer in pageChanger) {
			if (changer != null) {
				GUIUtility3.SetEnableCollider(changer, !sw);
			}
		}
	}

	/// <summary>Plays the turn of arrow changerIndex (0 forward, 1 back); mode 0 plays it forward.</summary>
	public void ActPageChanger(int changerIndex, int mode)
	{
		if (isPause || changerIndex < 0 || pageChanger.Length <= changerIndex || pageChanger[changerIndex] == null) {
			return;
		}
		UITweener tween = pageChanger[changerIndex].GetComponent<UITweener>();
		if (tween != null) {
			tween.Reset();
			tween.Play(mode == 0);
		}
	}
}
