using UnityEngine;

/// <summary>
/// The use button of ListAndCharaSelectWindow (its Child04UseButton part): one button, or two side
/// by side (2L, 2R). The list shown sets its caption and makes it call the list; it takes a press
/// only while the row chosen can be used.
/// </summary>
public class BattleListButtons : MonoBehaviour
{
	PrefabChildTag useButtonTag;

	/// <summary>Keeps the use-button part of the window's view.</summary>
	public void Init(PrefabChildTag windowPrefabTag, PrefabChildTag[] childTags)
	{
		useButtonTag = childTags[(int)ListAndCharaSelectWindow.ListIndex.Child04UseButton];
	}

	UIButtonInvoke GetInvoke(ListAndCharaSelectWindow.Child04UseButtonIndex index)
	{
		return useButtonTag.setInvokeList[(int)index];
	}

	UILabel GetLabel(ListAndCharaSelectWindow.Child04UseButtonIndex index)
	{
		return useButtonTag.textList[(int)index];
	}

	/// <summary>
	/// One button (the pair hidden), captioned with message msgNo, that sends method to target
	/// (a list) when pressed.
	/// </summary>
	public void SetUseButton(MonoBehaviour target, string method, int msgNo)
	{
		UIButtonInvoke button = GetInvoke(ListAndCharaSelectWindow.Child04UseButtonIndex.BtnInvoke);
		UIButtonInvoke.SetInvokeParameter(button, target, method);
		button.gameObject.SetActive(true);
		GetInvoke(ListAndCharaSelectWindow.Child04UseButtonIndex.Btn2LInvoke).gameObject.SetActive(false);
		GetInvoke(ListAndCharaSelectWindow.Child04UseButtonIndex.Btn2RInvoke).gameObject.SetActive(false);
		LabelMsgDic.SetText(GetLabel(ListAndCharaSelectWindow.Child04UseButtonIndex.TextLabel), msgNo);
	}

	/// <summary>The use button takes a press (and shows bright) or not (dimmed).</summary>
	public void EnableUseButton(bool enable)
	{
		GUIUtility3.EnableObject(GetInvoke(ListAndCharaSelectWindow.Child04UseButtonIndex.BtnInvoke).gameObject, enable);
	}
}
