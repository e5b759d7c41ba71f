// Plain stand-in for the original engine's scene camera: it keeps its position, look point and lens and hands its pose to the scene camera the Unity camera follows; nothing is drawn.
using UnityEngine;

/// <summary>
/// A scene camera placed by a position and a look point. Setting them also sets the pose the
/// Unity camera takes (mgCCamera.SetPose); the pose is in world space once the transform matrix
/// is applied.
/// </summary>
public class CCamera : mgCCamera
{
	float stepFrame;

	public override void SetPos(Vector3 p)
	{
		base.SetPos(p);
		UpdatePose();
	}

	public override void SetRef(Vector3 r)
	{
		base.SetRef(r);
		UpdatePose();
	}

	void UpdatePose()
	{
		Vector3 wpos = transMatrix.MultiplyPoint(pos);
		Vector3 wref = transMatrix.MultiplyPoint(refPos);
		Vector3 dir = wpos - wref;
		SetPose(wpos, dir.sqrMagnitude > 0.0f ? dir.normalized : GetCameraDir(), GetUnityRoll());
	}

	/// <summary>The vertical view angle in radians (the lens is the focal length over half the screen height).</summary>
	public float GetFovRad()
	{
		return 2.0f * Mathf.Atan(1.0f / fov);
	}

	/// <summary>Moves the camera's own motion on by rate frames.</summary>
	public virtual void Step(float rate)
	{
		stepFrame += rate;
	}
}
