using UnityEngine;

/// <summary>
/// One button of a radio list (UIAreaItemPanelRadioButton) or of a tab row: its number (Data),
/// its check mark, the colour tween that blinks while it is selected (with the colour pairs for a
/// usable and an unusable button), and the sound of its double tap.
/// </summary>
public class UIRadioButton : MonoBehaviour
{
	/// <summary>The two ends of a colour tween.</summary>
	[System.Serializable]
	public class TweenColorSet
	{
		public Color from = Color.white;
		public Color to = Color.white;
	}

	/// <summary>The number the button stands for (a tab's character order, a row's index).</summary>
	public int Data;
	/// <summary>The mark shown while the button is selected.</summary>
	public UIWidget checkSprite;
	public TweenColor targetTweenColor;
	public TweenColorSet trueColor = new TweenColorSet();
	public TweenColorSet falseColor = new TweenColorSet();
	public SystemSeCall.SystemSeId soundOnTwiceTap = SystemSeCall.SystemSeId.DUMMY;

	private bool isChecked;

	public bool IsChecked
	{
		get { return isChecked; }
	}

	/// <summary>The button's selected state; setting it selects or clears the button (SetChecked).</summary>
	public bool Value
	{
		get { return isChecked; }
		set { SetChecked(value); }
	}

	/// <summary>Selects or clears the button: the mark shows and the colour tween blinks while selected.</summary>
	public void SetChecked(bool sw)
	{
		isChecked = sw;
		if (checkSprite != null)
		{
			checkSprite.enabled = sw;
		}
		if (targetTweenColor != null)
		{
			if (sw)
			{
				targetTweenColor.Reset();
				targetTweenColor.Play(true);
			}
			else
			{
				targetTweenColor.SetEnable(false);
				targetTweenColor.color = targetTweenColor.from;
			}
		}
	}

	/// <summary>Tints every widget of the button.</summary>
	public void SetColor(Color c)
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
		{
			w.color = c;
		}
	}

	/// <summary>The double-tap sound: the first when the double tap is usable, the second when not.</summary>
	public void SetSeTwiceTap(bool enable, SystemSeCall.SystemSeId enableSe, SystemSeCall.SystemSeId disableSe)
	{
		soundOnTwiceTap = enable ? enableSe : disableSe;
	}
}
