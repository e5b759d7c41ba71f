using UnityEngine;

/// <summary>
/// The screen captured once and shown as the interface's background (view Common/CapturedBGNGUI),
/// so a full-screen menu can stand in front of a still picture of the scene. Alpha fades it.
/// </summary>
public class CapturedBgNGUI : MonoBehaviour
{
	public MakeCaptureTexture	makeCapture;
	public UITexture			bgTexture;

	bool	isEnabled;

	public float Alpha
	{
		get { return bgTexture.alpha; }
		set { bgTexture.alpha = value; }
	}

	public bool IsEnabled()
	{
		return isEnabled;
	}

	/// <summary>Captures what camera shows and shows it; capture3D takes the 3D renderers as they are.</summary>
	public void Enable(Camera camera, bool capture3D)
	{
		makeCapture.targetCamera = camera;
		makeCapture.capture3DFlag = capture3D;
		makeCapture.Enable();
		bgTexture.gameObject.SetActive(true);
		Alpha = 1f;
		isEnabled = true;
	}

	public void Disable()
	{
		makeCapture.Disable();
		bgTexture.mainTexture = null;
		bgTexture.gameObject.SetActive(false);
		isEnabled = false;
	}

	void Update()
	{
		// The capture is ready one frame after Enable.
		if (isEnabled && bgTexture.mainTexture == null && makeCapture.captureTexture != null) {
			bgTexture.mainTexture = makeCapture.captureTexture;
		}
	}
}
