using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dims or brightens widgets by a rate of their own colour. The colour a widget had when this
/// changer first touched it is kept, so rates do not add up and Revert puts it back.
/// </summary>
public class ColorChanger
{
	Dictionary<UIWidget, Color> originalColors = new Dictionary<UIWidget, Color>();

	/// <summary>Sets each widget to rate times its kept colour; isAlpha scales the alpha too.</summary>
	public void ChangeBrightness(UIWidget[] widgets, float rate, bool isAlpha = false)
	{
		if (widgets == null) {
			return;
		}
		foreach (UIWidget widget in widgets) {
			ChangeBrightness(widget, rate, isAlpha);
		}
	}

	public void ChangeBrightness(UIWidget widget, float rate, bool isAlpha = false)
	{
		if (widget == null) {
			return;
		}
		Color original;
		if (!originalColors.TryGetValue(widget, out original)) {
			original = widget.color;
			originalColors.Add(widget, original);
		}
		widget.color = new Color(original.r * rate, original.g * rate, original.b * rate, isAlpha ? original.a * rate : original.a);
	}

	/// <summary>Sets every widget shown on the screen, and every widget changed before, to rate.</summary>
	public void ChangeBrightnessAutoSearch(float rate)
	{
		List<UIWidget> widgets = new List<UIWidget>(originalColors.Keys);
		foreach (Object o in Object.FindObjectsOfType(typeof(UIWidget))) {
			UIWidget widget = (UIWidget)o;
			if (widget.gameObject.activeInHierarchy && !originalColors.ContainsKey(widget)) {
				widgets.Add(widget);
			}
		}
		foreach (UIWidget widget in widgets) {
			ChangeBrightness(widget, rate);
		}
	}

	/// <summary>Puts every widget changed by this changer back to its kept colour.</summary>
	public void Revert()
	{
		foreach (KeyValuePair<UIWidget, Color> pair in originalColors) {
			if (pair.Key != null) {
				pair.Key.color = pair.Value;
			}
		}
		originalColors.Clear();
	}
}
