// Plain stand-in for the original engine's following camera: it keeps the point it follows and moves its look point there when stepped; nothing is drawn.
using UnityEngine;

/// <summary>
/// A camera that follows a point: each step its look point moves to the followed point (when one
/// is set), keeping its position.
/// </summary>
public class CFollowCamera : CCamera
{
	bool following;
	Vector3 followPos;

	public void SetFollowPos(Vector3 p)
	{
		followPos = p;
		following = true;
	}

	public void ResetFollow()
	{
		following = false;
	}

	public override void Step(float rate)
	{
		base.Step(rate);
		if (following) {
			SetRef(followPos);
		}
	}
}
