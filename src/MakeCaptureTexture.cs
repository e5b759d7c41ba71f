/*
 * Grabs a single frame of this object's layer into a screen-sized RenderTexture, using a child
 * camera that mirrors a target camera. Start builds the camera and deactivates the object. Enable
 * reactivates it and copies the target's projection and pose, after which Update renders one frame
 * into the texture and turns the camera off. Disable makes the next Update release the texture, so
 * a later Enable can capture again.
 */
using UnityEngine; // ゲームフレームワーク
using System; // ＣＳ２０基本ライブラリ
using System.IO; // ＣＳ２０標準入出力ライブラリ
using System.Collections; // ＣＳ２０コレクションライブラリ
using System.Text; // ＣＳ２０テキスト情報ライブラリ
using System.Diagnostics; // ＣＳ２０デバッグライブラリ

public class MakeCaptureTexture : MonoBehaviour
{
	public MeshRenderer	bgRenderer;
	public Camera targetCamera;
	
	// カメラを特定位置にずっとおくための処理
	public bool useCameraPosition;
	public Vector3 cameraPosition;
	
	// キャプチャ可能な時に付けるフラグ
	private bool captureEnabled;
	// キャプチャしたやつ
	private RenderTexture capturedBg;
	// 元々のカメラのcullingMask
	private int  cameraCullingMask;
	// キャプチャ用カメラ
	private Camera captureCamera;

	// SpriteリソースをRenderTextureとして取るのではなく、
	// Renderer以下にあるのを元にMeshMaterialとして取る
	public bool capture3DFlag;

	// トランスレーティング中にdeactivateするオブジェクトたち
	public GameObject[] diactiveObjects = new GameObject[0];

	void Start()
	{
		// カメラが無い場合はメインカメラを使う。
		if( targetCamera == null )
		{
			targetCamera = Camera.main;
		}
		
		// キャプチャ用のカメラを用意する。
		GameObject captureCameraObject	= new GameObject( "CptureTextureCamera" );
		
		captureCameraObject.AddComponent<Camera>();
		captureCameraObject.transform.parent = transform;
		
		captureCamera		= captureCameraObject.GetComponent<Camera>();		
		captureCamera.cullingMask = 1 <<	gameObject.layer;		
		captureCamera.clearFlags = CameraClearFlags.SolidColor;
		
		// A solid-colour target lends its background; otherwise the capture clears to transparent
		// black.
		if( targetCamera.clearFlags == CameraClearFlags.SolidColor )
		{
			captureCamera.backgroundColor = targetCamera.backgroundColor;					
		}
		else
		{
			captureCamera.backgroundColor = new Color( 0, 0, 0, 0 );						
		}
		
		captureCamera.nearClipPlane	= targetCamera.nearClipPlane;;						
		captureCamera.farClipPlane		= targetCamera.farClipPlane;;						
		captureCamera.orthographic		= targetCamera.orthographic;;	
		//どこのカメラを参照しているのかはわからないけど放っておくと大きさおかしいので。
		captureCamera.transform.localPosition	= new Vector3( 0, 0, 0 );
		captureCamera.transform.localRotation	= new Quaternion( 0, 0, 0, 0 );
		// A depth of -20 orders this camera before cameras with higher depth.
		captureCamera.depth = - 20;
		captureCamera.transform.localScale = targetCamera.transform.localScale;

		// 軽量化のためにオブジェクトを落とす
		gameObject.SetActive( false );
	}

	public void Enable()
	{ 
		captureEnabled = true;
		// コンポーネントを有効にして、カメラの設定状態に合わせる
		gameObject.SetActive(true); // 処理を有効にする
		// Orthographic targets copy their size and local pose; perspective targets copy their
		// field of view, and their world position and rotation become this camera's local ones.
		if (captureCamera.orthographic){

			captureCamera.orthographicSize = targetCamera.orthographicSize;
			captureCamera.transform.localPosition = targetCamera.transform.localPosition;
			captureCamera.transform.localRotation = targetCamera.transform.localRotation;

		}else{

			captureCamera.fieldOfView = targetCamera.fieldOfView;
			captureCamera.transform.localPosition = targetCamera.transform.position;
			captureCamera.transform.localRotation = targetCamera.transform.rotation;
		}

	}



	public void Disable()
	{
		captureEnabled = false;
	}
	
	void Update()
	{
		// Update only runs while the object is active, which begins with Enable.
		if (captureCamera == null || targetCamera == null )
		{
			return;
		}
		
		if ( capturedBg == null )
		{
			// キャプチャが有効でない時は作成しない
			if (!captureEnabled) return;

			// エディタと実機でスクリーンのサイズが違う時がむりだけど仕方ない
			capturedBg = new RenderTexture ( Screen.width, Screen.height, 1,RenderTextureFormat.ARGB32 );
			// targetTexture を一度作成して、その後にnullにすると、カメラの描画順番が狂うため
			captureCamera.targetTexture = capturedBg;
			// On this first frame the camera draws into the new texture.
			captureCamera.gameObject.SetActive(true);
		}
		else
		{
			// On the following frame the target texture is cleared, culling is emptied and the
			// camera is deactivated, leaving the texture holding one frame.
			if (captureCamera.targetTexture != null){
			// disable カメラ (CPU 対応)
				captureCamera.targetTexture = null;
				captureCamera.cullingMask = 0;
				captureCamera.gameObject.SetActive(false);
			}

			if (!captureEnabled) 
			{
				capturedBg.DiscardContents();
				capturedBg.Release();
				capturedBg = null;
				// The layer mask is restored because the branch above emptied it.
				captureCamera.cullingMask = 1 <<	gameObject.layer;	
			}
		}
	}
	
	public RenderTexture captureTexture
	{
		// Null until a capture has been made, and null again once Disable takes effect.
		get { return capturedBg; }
	}
}
