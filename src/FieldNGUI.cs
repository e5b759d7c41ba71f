using UnityEngine;

/// <summary>
/// The root of the field's interface (App.GUIRoot while the field runs): it holds the camera of
/// the talk balloons and the message window, which the menu's screens stop while they are open.
/// </summary>
public class FieldNGUI : MonoBehaviour
{
	public Camera balloonCamera;

	bool balloonCameraEnabled = true;

	public bool IsBalloonCameraEnabled
	{
		get { return balloonCameraEnabled; }
	}

	public void SetBalloonCameraEnabled(bool sw)
	{
		balloonCameraEnabled = sw;
		if (balloonCamera != null) {
			balloonCamera.enabled = sw;
		}
	}
}
