using UnityEngine;

/// <summary>
/// A tween group of a view that plays forward (in) and in reverse (out) as one.
/// </summary>
public class TweenPlayBase : MonoBehaviour
{
	/// <summary>Set true to play the group forward at the end of the frame; the flag then drops.</summary>
	public bool goPlay;

	void LateUpdate()
	{
		if (goPlay) {
			goPlay = false;
			PlayForward();
		}
	}

	public virtual void PlayForward()
	{
	}

	public virtual void PlayReverse()
	{
	}
}
