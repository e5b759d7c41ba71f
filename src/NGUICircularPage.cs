/*
 * A page of a circular list that slides in or out by playing one of four TweenPosition entries,
 * indexed by PAGE_MOVE_MODE. StartTransition records the mode and, when deactivateAllOnDismiss is
 * set, reactivates the object for bring-in moves. PlayTween disables all four tweens, then plays
 * the chosen one, jumping straight to the end when tweenImmediate is set. TransitionCompleted
 * deactivates the object after a dismiss when the flag is set. CompareIndices orders pages by
 * index for list sorting.
 */
using UnityEngine;

// ------------------------
public enum PAGE_MOVE_MODE
{
	/// <summary>
	/// The declaration order matters because the mode cast to int (0 to 3) is the slot in
	/// tweenPageMove.
	/// </summary>
	BringInForward,
	BringInBack,
	DismissForward,
	DismissBack
};


// ------------------------
public class NGUICircularPage : MonoBehaviour {
	/// <summary>The index.</summary>
	public int index;
	
	/// <summary>The deactivate all on dismiss.</summary>
	public bool deactivateAllOnDismiss;

	/// <summary>トゥイーンを行わずに画面を切り替える</summary>
	public bool tweenImmediate;

	public GameObject[] pageContext = new GameObject[0];

	/// <summary>
	/// Needs one tween per mode, PAGE_MOVE_MODE_NUM (4) in all; PlayTween touches every slot.
	/// </summary>
	public TweenPosition[] tweenPageMove = new TweenPosition[PAGE_MOVE_MODE_NUM];

	private const int PAGE_MOVE_MODE_NUM = 4;
	
	private PAGE_MOVE_MODE lastMoveMode;
	
	private static NGUICircularPage Create(string name, Vector3 pos){
		return new NGUICircularPage();
	}
	
	// ------------------------
	void Start(){
		UIDebug.Log("I Get ChildCount=" + this.transform.childCount);
		// Replaces any assigned array with the direct children, in sibling order.
		pageContext = new GameObject[this.transform.childCount];
		// Objのキャッシュ
		// ページの参照は今のところ使わないけれども
		int index = 0;
		foreach(Transform child in transform) {
			pageContext[index] = child.gameObject;
			index++;
		}
	}

	/// <summary>正しい動きをしている</summary>
	public bool StartTransition(PAGE_MOVE_MODE moveMode)
	{
		bool returnValue = false;
		lastMoveMode = moveMode; // 再利用するかも
		
		switch(moveMode){
		case PAGE_MOVE_MODE.BringInForward:
			if (deactivateAllOnDismiss == true) {
				this.gameObject.SetActive(true);
			}
			returnValue = true;
			PlayTween(moveMode);
			break;
		case PAGE_MOVE_MODE.BringInBack:
			if (deactivateAllOnDismiss == true) {
				this.gameObject.SetActive(true);
			}
			returnValue = true;
			PlayTween(moveMode);
			break;
		case PAGE_MOVE_MODE.DismissForward:
			returnValue = true;
			PlayTween(moveMode);
			break;
		case PAGE_MOVE_MODE.DismissBack:
			returnValue = true;
			PlayTween(moveMode);
			break;
		default:
			break;
		}
 	
		return returnValue;
	}

	private void PlayTween(PAGE_MOVE_MODE moveMode) {
		tweenPageMove [(int)moveMode].Reset ();

		// Every tween is disabled, so only the one played below ends up running.
		for (int i = 0; i < this.tweenPageMove.Length; i++) {
			this.tweenPageMove[i].SetEnable (false);
						
		}
		if (this.tweenImmediate) {
			// The immediate path jumps to the end and then calls CallTweenWhenFinished explicitly,
			// so it also reaches the tween's finish handling.
			this.tweenPageMove [(int)moveMode].PlayImmediate (true);
			this.tweenPageMove [(int)moveMode].CallTweenWhenFinished ();
		} else {
			this.tweenPageMove [(int)moveMode].Play (true);
		}

	}


	private void FinishBringInForward(){
		TransitionCompleted();
	}
	private void FinishBringInBack(){
		TransitionCompleted();
	}
	private void FinishDismissForward()
	{
		TransitionCompleted();
	}
	private void FinishDismissBack()
	{
		TransitionCompleted();
	}
	public void TransitionCompleted()
	{
		if (deactivateAllOnDismiss == true)
		{
			// Bring-in moves reactivate the object in StartTransition, so only dismiss moves hide
			// it here.
			if (lastMoveMode == PAGE_MOVE_MODE.DismissForward ||
			    lastMoveMode == PAGE_MOVE_MODE.DismissBack)
			{
				this.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>Indexソート</summary>
	public static int CompareIndices(NGUICircularPage a, NGUICircularPage b){
		// Ascending by index: pages with index 3 and 5 give -2, so 3 sorts first.
		return a.index - b.index;
	}
	
}
