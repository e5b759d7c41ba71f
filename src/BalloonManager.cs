using UnityEngine;

/// <summary>
/// The field balloons: for each of the eight balloon slots its four windows (target[0] the active
/// talk window, [1] the normal talk window, [2] the other window, [3] the active other window),
/// wired to the balloon control on the same object, and which balloons are on the screen where
/// a touch anywhere may choose them.
/// </summary>
public class BalloonManager : MonoBehaviour
{
	[System.Serializable]
	public class TargetSet
	{
		public GameObject[] target = new GameObject[4];
	}

	public TargetSet[] targetSet = new TargetSet[cNaviWin.NAVIWIN_MAX];

	static BalloonManager instance;

	public static BalloonManager Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		TalkBalloonControl control = GetComponent<TalkBalloonControl>();
		foreach (TargetSet set in targetSet) {
			foreach (GameObject go in set.target) {
				go.GetComponent<TalkBalloonWindow>().invokeInf[0].target = control;
			}
		}
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>True when balloon index is shown, may be chosen by a touch anywhere, and lies inside the screen.</summary>
	public bool IsBalloonInScreenAnyTouch(int index)
	{
		TalkBalloonControl control = GetComponent<TalkBalloonControl>();
		if (!control.IsDisplay(index) || !control.IsAnyTouchOk(index)) {
			return false;
		}
		Vector3 pos = control.GetPosition(index);
		Rect screen = Utility.useScreenRect;
		return Mathf.Abs(pos.x) <= screen.width / 2f && Mathf.Abs(pos.y) <= screen.height / 2f;
	}

	/// <summary>How many balloons IsBalloonInScreenAnyTouch finds.</summary>
	public int GetBalloonInScreenNum()
	{
		int num = 0;
		for (int i = 0; i < targetSet.Length; i++) {
			if (IsBalloonInScreenAnyTouch(i)) {
				num++;
			}
		}
		return num;
	}
}
