/*
 * Long-press detector for a UI button. Presses come either from NGUI OnPress/OnDrag messages
 * against the collider area or, in no-collider mode, from polling GameInputManager each frame;
 * both set isDragPress once a touch lands inside the area. Update then drives a state machine:
 * Idling waits for that flag, WaitStart waits whenPressSec before the start call, and CountUp
 * fires count-up calls every intervalSec until countUpSec passes. A stop call then moves it to
 * End. Only EndPress returns it to Idling and clears the press flags.
 */
using UnityEngine;

public class UIButtonLongPress : MonoBehaviour {

	public GameInputEvent inputEvent;
    public bool noColliderMode;

	private float startTime;

	private BoxCollider longPressCollider;

	/// <summary>
	/// Set by SetArea; when true, UpdateOnPress uses the stored area as screen coordinates and
	/// skips the transform and screen conversions.
	/// </summary>
	private bool isDirectCoordMode = false;
    private bool isStartEnd = false;

	private bool isDragPress = false;
	private bool isPressStart = false;

	private LongPressState status = LongPressState.Idling;

	private Vector3 size;
	private Vector3 touchAreaOffset;

	private Vector2 noColliderModeFirstTouchPos;

	/// <summary>
	/// Seconds of holding before the start call fires.
	/// </summary>
	public float whenPressSec;

	/// <summary>
	/// Length of the count-up phase, measured from the start call.
	/// </summary>
	public float countUpSec;

	/// <summary>
	/// Minimum gap between count-up calls, measured from the previous firing.
	/// </summary>
	public float intervalSec;

	private float startSec;

	private float pressSec = 0.0f;
	private float prevCountUpTime = 0f;

	private Vector3 _posOffset = Vector3.zero;

	public SystemSeCall.SystemSeId countSe = SystemSeCall.SystemSeId.DUMMY;
    public float countSeInterval = 0.2f;

	/// <summary>
	/// The start call goes to this target and method; delay 0 sends it at once, any other delay
	/// goes through Invoke.
	/// </summary>
	public MonoBehaviour scriptWithMethodToInvoke;

	public string methodToInvoke;

	public float delay;


	/// <summary>
	/// The count-up and stop calls always go through Invoke with their own delays, unlike the start
	/// call.
	/// </summary>
	public MonoBehaviour countUpMono;

	public string countUpInvoke;

	public float countDelay;


	public MonoBehaviour countStopMono;

	public string countStopInvoke;

	public float countStopDelay;

    public float volume = 1.0f;
    /// <summary>
    /// Largest drag allowed on each axis before a held press is cancelled.
    /// </summary>
    public Vector2 threshold = new Vector2(1000, 1000);


	void Start () {
		longPressCollider = gameObject.GetComponent<BoxCollider>();
        // A collider is required unless no-collider mode is on. Its size and centre become the
        // default touch area, and in no-collider mode it is disabled so it no longer receives NGUI
        // presses.
        Debug.Assert(noColliderMode || longPressCollider != null);
		if(longPressCollider != null) {
			size = longPressCollider.size;
			touchAreaOffset = longPressCollider.center;

            if (noColliderMode) {
                longPressCollider.enabled = false;
            }
        }

        // Reported by IsStartEnd so callers can tell that the collider area has been captured.
        isStartEnd = true;
    }

    void Update() {
		// inputEventがnullなら再取得
		if(inputEvent == null) {
			inputEvent = GameInputManager.GetEvent();
		}

        // NoCollderModeなら入力判定
        if (noColliderMode) {
            UpdateNoColliderInput();
        }

        UpdateLongPress();
	}

    public bool IsStartEnd() {
        return isStartEnd;
    }

    /// <summary>
    /// rect supplies size and centre; without directCoord the centre is an offset from the
    /// transform.
    /// </summary>
    public void SetArea(Rect rect, bool directCoord = false) {
		size.x = rect.width;
		size.y = rect.height;

		touchAreaOffset.x = rect.center.x;
		touchAreaOffset.y = rect.center.y;

		isDirectCoordMode = directCoord;
	}
	public Rect GetArea() {
		return new Rect(touchAreaOffset.x - (size.x/2), touchAreaOffset.y - (size.y/2), size.x, size.y);
	}

    public void SetNoColliderMode(bool on) {
        noColliderMode = on;
        if (longPressCollider != null) {
            longPressCollider.enabled = !on;
        }
    }

	void UpdateLongPress() {
		//異常入力判定
		if(inputEvent == null) {
			inputEvent = GameInputManager.GetEvent();
		}

		switch (status) {
		case LongPressState.Idling:
            if (isDragPress) {
                startSec = Time.realtimeSinceStartup;
                status = LongPressState.WaitStart;
            }
            break;
		case LongPressState.WaitStart: {
			// The timer starts when Idling saw the press; a release before whenPressSec goes back
			// to Idling through EndPress, so nothing fires.
			float elapsTime = Time.realtimeSinceStartup - startSec;
			if(elapsTime > whenPressSec) {
				StartInvoke();
				pressSec = Time.realtimeSinceStartup;				
				prevCountUpTime = 0;
				status = LongPressState.CountUp;
			}
			break;
		}
		case LongPressState.CountUp: {
			float elapsTime = Time.realtimeSinceStartup - pressSec;
            if (elapsTime < countUpSec) {
				// Example: intervalSec 0.2 and countUpSec 1 fire near 0.2, 0.4, 0.6 and 0.8, each
				// measured from the previous actual firing so late frames push later calls back;
				// from 1 second on, the stop call runs instead.
				if(elapsTime >= prevCountUpTime + intervalSec) {
					prevCountUpTime = elapsTime;
					PlayCountSe();
					CountUpInvoke();
				}
			}
			else {
				PlayCountSe();
				CountStopInvoke();
				status = LongPressState.End;
			}
            // 短押し終了後または長押し開始時にキーオフ状態で来たら強制終了
            if (!noColliderMode && (longPressCollider != null) && (!longPressCollider.enabled)) {
                status = LongPressState.End;
            }
            break;
		}
		case LongPressState.End:
			break;
		}
	}
		
	/// <summary>
	/// Builds the touch area in real-screen coordinates and tests the point against it; both
	/// branches add _posOffset on X and Y only.
	/// </summary>
	private bool UpdateOnPress(Vector2 touchPos) {
		Rect realRect;
		if(isDirectCoordMode) {
			// Here the offset is the centre stored by SetArea, so the rect spans half the size
			// on each side of it.
			realRect = new Rect(touchAreaOffset.x - (size.x / 2) + _posOffset.x, touchAreaOffset.y - (size.y / 2) + _posOffset.y, size.x, size.y);							
		}
		else {
            Vector3 pos = new Vector3(
                transform.position.x + touchAreaOffset.x + _posOffset.x,
                transform.position.y + touchAreaOffset.y + _posOffset.y,
                transform.position.z + touchAreaOffset.z
            );


            realRect = new Rect(pos.x - (size.x / 2), pos.y - (size.y / 2), size.x, size.y); // 左下を基準とするが、NGUIはUnity座標系でおｋ

			// Ratio correction, axis flip and resolution scaling run in this order to reach the
			// space of the touch position.
			TouchInputEventBase.AdjustPos(ref realRect, true); // VIRTUAL基準に座標補正

			TouchInputEventBase.ConvertAxisGUIToUnity(ref realRect, realRect); // Unity座標系へ
			TouchInputEventBase.ConvertBaseToRealRect(ref realRect, realRect); // Real解像度基準に座標矩形変更
		}

        return realRect.Contains(touchPos);
     }

	private void EndPress() {
		status = LongPressState.Idling;
		isDragPress = false;
        isPressStart = false;
    }

	void OnDrag(Vector2 delta) {
		if(isPressStart) {
			// Cancels once the total drag since the press exceeds threshold on either axis, even
			// with the finger still inside the area.
			if (Mathf.Abs(UICamera.currentTouch.totalDelta.x) > threshold.x || Mathf.Abs(UICamera.currentTouch.totalDelta.y) > threshold.y) {
				EndPress(); // 絶対量で判定
				return;
			}	
			if(UpdateOnPress(UICamera.lastTouchPosition)) {
				isDragPress = true; //■判定基準用シーン可変するように
				isPressStart = true;
			} else	{
				EndPress();
			}
		}
	}

	/// <summary>
	/// A press outside the area or any release resets everything, including a running count.
	/// </summary>
	void OnPress(bool isPressed) {
		if(isPressed && UpdateOnPress(UICamera.lastTouchPosition)) {
			isDragPress = true; //■判定基準用シーン可変するように
			isPressStart = true;
	    }
		else {
			EndPress();
		}
	}

    // ColliderなしモードでのTouch判定
    private void UpdateNoColliderInput() {
        var input = GameInputManager.Get();

        // どこも押下していない場合
        if (!input.IsAnywherePress()) {
            // つかんでいない
            EndPress();
            return;
        }

        // 初回のみ開始位置を記録
        if (input.IsAnywhereNewPress() && !isPressStart) {
            var pos = input.GetBeginTouchPos();
            if (UpdateOnPress(pos)) {
                // The press is accepted over empty space, over an object named AnyTouch, or over a
                // collider whose z is at or below this one; anything else rejects it.
                var hit = UICamera.Raycast(pos, ref UICamera.lastHit) ? UICamera.lastHit.collider.gameObject : null;

                // 何もない場所と、z座標が自身以下のColliderは受ける
                if ((hit == null) || hit.name.Equals("AnyTouch") || (hit.transform.position.z <= transform.position.z)) {
                    // Kept for the threshold check below, which measures movement from this point
                    // and not per frame.
                    noColliderModeFirstTouchPos = pos;
                    isPressStart = true;
                    isDragPress = true;
                } else {
                    EndPress();
                    return;
                }
            } else {
                EndPress();
                return;
            }
        }

        // Runs every frame while held, so leaving the area or moving past threshold ends the
        // press.
        var nowPos = input.GetNowTouchPos();

        // 初回指を置いた場所から一定以上離れるとキャンセル
        if (UpdateOnPress(nowPos)) {
            if (Mathf.Abs(nowPos.x - noColliderModeFirstTouchPos.x) > threshold.x || Mathf.Abs(nowPos.y - noColliderModeFirstTouchPos.y) > threshold.y) {
                EndPress(); // 絶対量で判定
            }
        } else {
            EndPress();
        }
    }

    public void SetPosOffset(Vector3 ofs) {
		_posOffset = ofs;
	}

	private void PlayCountSe(){
		if(countSe != SystemSeCall.SystemSeId.DUMMY){
			SystemSeCall.Play(countSe);
		}
	}

	private void StartInvoke () {
		if(scriptWithMethodToInvoke != null) {
			if(delay == 0) {
				scriptWithMethodToInvoke.SendMessage(methodToInvoke);
			}
			else {
				scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);				
			}
		}
	}

	private void CountUpInvoke () {
		if(countUpMono != null) {
			countUpMono.Invoke(countUpInvoke, countDelay);				
		}
	}

	private void CountStopInvoke () {
		if(countStopMono != null) {
			countStopMono.Invoke(countStopInvoke, countStopDelay);				
		}
	}


	private enum LongPressState
	{
		Idling,
		WaitStart,
		CountUp,
		End
	}
}
