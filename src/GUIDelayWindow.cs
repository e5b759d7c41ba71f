using System.Collections;
using UnityEngine;

/// <summary>
/// A window whose view is loaded and created only when its owner asks (Load, then CreateStart once
/// IsLoaded), rather than as soon as it starts.
/// </summary>
public class GUIDelayWindow : GUIWindow
{
	protected override IEnumerator Start()
	{
		yield break;
	}

	/// <summary>Slides the window with tweenList[0] and sends method to callTarget at the end.</summary>
	public void MoveWindowAndFinished(bool sw, GameObject callTarget, string callMethod)
	{
		SetPrefabTagTweenWhinished(0, callTarget, callMethod);
		windowPrefabTag.tweenList[0].Play(sw);
	}
}
