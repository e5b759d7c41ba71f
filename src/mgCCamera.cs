using UnityEngine;

/// <summary>
/// A scene camera's pose in game coordinates: position, direction (from the look point to the
/// camera; the camera manager negates it to look) and roll.
/// </summary>
public class mgCCamera : CCameraControl
{
	Vector3 position = Vector3.zero;
	Vector3 direction = new Vector3(0.0f, 0.0f, 1.0f);
	float roll;

	public Vector3 GetPosition()
	{
		return position;
	}

	public Vector3 GetCameraDir()
	{
		return direction;
	}

	/// <summary>Roll about the viewing axis, in radians.</summary>
	public float GetUnityRoll()
	{
		return roll;
	}

	public void SetPose(Vector3 pos, Vector3 dir, float rollRad)
	{
		position = pos;
		direction = dir;
		roll = rollRad;
	}
}
