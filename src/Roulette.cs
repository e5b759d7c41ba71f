using UnityEngine;

/// <summary>
/// The roulette's own interface parts. Its tag: tweenList[6] and [7] are the tweens of the start
/// animation, tweenSpecialPlayList[0] plays that animation, otherGameObjectList[1] marks the
/// winning cell, and textList holds the labels SetLocalizeSet fills. The king slime tag holds the
/// start sign (spriteList[0]); the start button carries the button images.
/// </summary>
public class Roulette : MonoBehaviour
{
	public PrefabChildTag _prefabTag;
	public PrefabChildTag _tagKingSlime;
	public PrefabTag _tagBtnStart;

	LabelMsgDictionary _labelMsgDic = new LabelMsgDictionary();

	public PrefabChildTag GetTagKingSlime()
	{
		return _tagKingSlime;
	}

	public PrefabTag GetTagBtnStart()
	{
		return _tagBtnStart;
	}

	/// <summary>Shows in each label of the roulette the message it names, in the language in use.</summary>
	public void SetLocalizeSet()
	{
		foreach (UILabel label in _prefabTag.textList) {
			_labelMsgDic.AddLabel(label);
		}
		_labelMsgDic.SetTextAuto();
	}
}
