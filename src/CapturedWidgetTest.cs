/*
 * Shows a frozen snapshot of a 3D camera view inside an NGUI texture. Awake colors the scene
 * objects and looks up the camera and the UITexture, and TestCommon throws if either is missing.
 * LateUpdate then passes once through Prepare and Capture before idling. Prepare renders the
 * camera a single time into a new RenderTexture shown by the UITexture, and Capture detaches and
 * deactivates the camera so the picture stays fixed.
 */
using UnityEngine;

public class CapturedWidgetTest : MonoBehaviour
{
	enum Step
	{
		Prepare,
		Capture,
		Idle,
	}

	Camera _mainCamera;
	UITexture _capturedTexture;
	Step _step;

	void Awake()
	{
		_step = Step.Prepare;

		MeshRenderer cube = TestCommon.FindComponent<MeshRenderer>( "GameObject/Main Camera/Cube", "MeshRenderer" );
		cube.material.color = new Color( 0.0f, 1.0f, 0.0f, 1.0f );
		MeshRenderer sphere = TestCommon.FindComponent<MeshRenderer>( "GameObject/Main Camera/Sphere", "MeshRenderer" );
		sphere.material.color = new Color( 0.0f, 0.0f, 1.0f, 1.0f );

		_mainCamera = TestCommon.FindComponent<Camera>( "GameObject/Main Camera", "Camera" );
		_capturedTexture = TestCommon.FindComponent<UITexture>( "Panel/CapturedTexture", "UITexture" );
		_capturedTexture.enabled = false;
	}

	void Start()
	{
	}

	void LateUpdate()
	{
		switch( _step )
		{
			case Step.Prepare:
				StepPrepare();
				break;
			case Step.Capture:
				StepCapture();
				break;
			case Step.Idle:
				break;
		}
	}

	// カメラの描画結果をテクスチャに書き込む
	void StepPrepare()
	{
		RenderTexture renderTexture = new RenderTexture( Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32 );
		_capturedTexture.material.mainTexture = renderTexture;

		_mainCamera.enabled = true;
		_mainCamera.targetTexture = renderTexture;
		_mainCamera.Render();

		_capturedTexture.MakePixelPerfect();
		_capturedTexture.enabled = true;

		_step = Step.Capture;
	}

	// カメラを止める
	void StepCapture()
	{
		// With the camera detached and its object deactivated, the RenderTexture keeps only the
		// single frame rendered in StepPrepare.
		_mainCamera.targetTexture = null;
		_mainCamera.enabled = false;
		GameObject.Find( "Main Camera" ).SetActive( false );

		_step = Step.Idle;
	}
}
