// Plain stand-in for a piece of a map part (one model of the original engine's map part): it keeps its name, its Unity node and the motion it plays; nothing is drawn.
using UnityEngine;

/// <summary>
/// One piece of a map part: its name, the Unity node the map built for it (null when the map has
/// no Unity object for it) and its motion.
/// </summary>
public class CMapPiece
{
	public string name = string.Empty;
	public Transform unityNode;

	string motionName;
	MTN motionFlag;
	float motionFrame;

	public void SetMotion(string name, MTN flag)
	{
		motionName = name;
		motionFlag = flag;
		motionFrame = 0f;
	}

	public string GetMotionName()
	{
		return motionName;
	}

	public void Step(float rate)
	{
		if (motionName != null) {
			motionFrame += rate;
		}
	}
}
