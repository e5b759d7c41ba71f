/*
 * Repeats a button's invoke while it is held. After the first interval, each firing calls
 * PlayInvoke on the UIButtonInvoke component and plays an optional sound, and each gap shrinks by
 * the acceleration factor.
 */
using ValraLix;
using UnityEngine;

public class UIRepeatButton : MonoBehaviour
{
	public float interval = 0.5f;
	public float acceleration = 0.1f;

	private bool mIsPressed;
	private float mNextClick;

	public delegate bool IsPlayCountSeDelegate();

	public IsPlayCountSeDelegate IsPlayCountSeFunc { get; set; }
	//============================================================

	public SystemSeCall.SystemSeId countSe = SystemSeCall.SystemSeId.DUMMY;

	//============================================================
	private float actual_interval;

	void OnPress(bool isPressed)
	{
		mIsPressed = isPressed;
		// Any unpressed frame in Update resets actual_interval to interval, so the first repeat
		// waits the full interval.
		mNextClick = Time.realtimeSinceStartup + actual_interval;
	}

	void Update()
	{
		if (mIsPressed)
		{
			if (Time.realtimeSinceStartup > mNextClick)
			{
				// Example: interval 0.5 and acceleration 0.1 give gaps of 0.5, then 0.45, 0.405
				// and 0.3645 seconds.
				actual_interval *= 1 - acceleration;
				mNextClick = Time.realtimeSinceStartup + actual_interval;
				transform.gameObject.GetComponent<UIButtonInvoke>().PlayInvoke();
				PlayCountSe();
			}
		}
		else
		{
			actual_interval = interval;
		}
	}


	private void PlayCountSe()
	{
		if (countSe != SystemSeCall.SystemSeId.DUMMY)
		{
			// A null predicate lets the sound play; otherwise it plays only when the predicate
			// returns true.
			if (IsPlayCountSeFunc == null
			    || IsPlayCountSeFunc())
			{
				SystemSeCall.Play(countSe);
			}
		}
	}
}
