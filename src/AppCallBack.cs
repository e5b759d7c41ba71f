/*
 * Drives the game's Unity cameras. Each frame after LateUpdate it reads which camera the main
 * scene marks active, enables that camera and disables the previous one, then places it using the
 * scene camera's position, direction and roll converted to Unity coordinates. SystemInit must run
 * first: it snapshots every camera's settings, creates the sepia object and background material,
 * and calls Init, which can later reset enabled states and viewports and optionally restore the
 * snapshots. Casino and movie modes save selected camera state in fields before changing it and
 * write it back on their restore calls. AppLateEvent triggers the per-frame update.
 */
using UnityEngine;

#pragma warning disable 429


public class AppCameraManager : MonoBehaviour {

	public Camera mainCamera;
	public Camera eventCamera;
	public Camera fixCamera;
	public Camera partyCamera;
	public Camera battleCamera;
	public Camera menuCamera;
	public Camera menu3dCamera;
	public Camera menuBgCamera;
	public Camera effectCamera;
	public Camera mainDrawCamera;
  public Shader bgShader;

	/// <summary>
	/// CameraID whose Unity camera PostLateUpdate last enabled; None after Awake, MAIN after each
	/// Init.
	/// </summary>
	CameraID activeCameraId;
	bool isStartEnd = false;
	SepiaTone sepia_object;
    Texture _bgT;
    Color _bgTC;

	struct CameraRestoreData
	{
		CameraClearFlags clearFlags;
		int cullingMask;
		float nearClip;
		float farClip;
		float depth;
		bool ortho;
		/// <summary>
		/// Holds orthographicSize when ortho is true, otherwise fieldOfView; Restore writes it back
		/// to the matching property.
		/// </summary>
		float fov_or_size;

		public void Set(Camera c)
		{
			clearFlags = c.clearFlags;
			cullingMask = c.cullingMask;
			nearClip = c.nearClipPlane;
			farClip = c.farClipPlane;
			depth = c.depth;
			ortho = c.orthographic;
			fov_or_size = ortho ? c.orthographicSize : c.fieldOfView;
		}

		public void Restore(Camera c)
		{
			c.clearFlags = clearFlags;
			c.cullingMask = cullingMask;
			c.nearClipPlane = nearClip;
			c.farClipPlane = farClip;
			c.depth = depth;
			c.orthographic = ortho;
			// orthographic is assigned first so the single stored value goes to the property that
			// mode uses.
			if(ortho){
				c.orthographicSize = fov_or_size;
			}else{
				c.fieldOfView = fov_or_size;
			}
		}
	}

	CameraRestoreData mainRestoreData;
	CameraRestoreData eventRestoreData;
	CameraRestoreData fixRestoreData;
	CameraRestoreData partyRestoreData;
	CameraRestoreData battleRestoreData;
	CameraRestoreData menuRestoreData;
	CameraRestoreData menu3dRestoreData;
	CameraRestoreData menuBgRestoreData;
	CameraRestoreData effectRestoreData;
	CameraRestoreData mainDrawRestoreData;

	/// <summary>
	/// True from the first SetCasinoCamera until RestoreCasinoCamera; later casino calls then skip
	/// the save, so switching modes does not overwrite the saved values, and PostLateUpdate skips
	/// camera posing.
	/// </summary>
	bool isCasinoCamera;
	float restoreNear;
	float restoreFar;
	bool restoreEnabled;
	float restoreDepth;
	float restoreDepth2;
	bool restoreMenuEnabled;

	bool movie_isActiveMainCamera;
	bool movie_isActiveEffectCamera;
	bool movie_isActiveEventCamera;
	bool movie_isActiveMainDrawCamera;

	public SepiaTone sepiaTone { get { return sepia_object; } }
    public Texture bgTexture
    {
        get { return _bgT; }
        set { _bgT = value; }
    }
    public Color bgTextureColor
    {
        get { return _bgTC; }
        set { _bgTC = value; }
    }

	// 画角、Near/Farクリッピング面の復元
	public void Reset(CameraID id, CCameraControl dcam)
	{
		Camera c = GetUnityCamera(id);
		// Only the field of view is reset for most ids; clip planes are reset only for EVENT.
		c.fieldOfView = FovAdjustScreenSize(dcam.GetFov());

		if(id == CameraID.EVENT){
			// camera.scrで指定しているので復元はここで行う
			c.nearClipPlane = 0.25f;
			c.farClipPlane = 750f;
		}
	}

	// dq8の画角(無次元数)、Near/FarクリッピングZ距離はWiiの解像度用
	// 1/20でメートルになる
	public void SetProjection(CameraID id, float fov, float zNear, float zFar)
	{
		Camera c = GetUnityCamera(id);
		if(c){
			c.fieldOfView = FovAdjustScreenSize(fov);

			// Input units are 20 per metre, e.g. zNear 5 gives 0.25 and zFar 15000 gives 750, the
			// same values Reset uses for the event camera.
			c.nearClipPlane = zNear * 0.05f;
			c.farClipPlane = zFar * 0.05f;
		}

		// The event camera gets these clip planes whatever id is passed, even when no camera maps
		// to it.
		eventCamera.nearClipPlane = zNear * 0.05f;
		eventCamera.farClipPlane = zFar * 0.05f;
	}

	// dq8の画角(無次元数)
	public void SetProjection(CameraID id, float fov)
	{
		Camera c = GetUnityCamera(id);
		if(c){
			c.fieldOfView = FovAdjustScreenSize(fov);
		}    
	}

  // カジノ：スロット
  public void SetCasinoCamera(casino.CSL csl)
  {
    // 状態の変更前に保存
    if(!isCasinoCamera){
      restoreNear      = mainCamera.nearClipPlane;
      restoreFar       = mainCamera.farClipPlane;
      restoreEnabled   = GetEnable(mainCamera);
      restoreDepth     = mainCamera.depth;
      restoreDepth2    = mainDrawCamera.depth;
      restoreMenuEnabled = GetEnable(menuCamera);
      isCasinoCamera = true;
    }
    switch(csl){
    case casino.CSL.SLOT:
		// Slot mode turns the main camera into a fixed orthographic camera at height 14 with clip
		// planes -100 to 100.
		SetEnable(mainCamera, true);
        mainCamera.orthographic     = true;
        mainCamera.nearClipPlane    = -100f;
        mainCamera.farClipPlane     =  100f;
        mainCamera.transform.position = new Vector3(0f, 14f, 0f);
        mainCamera.transform.rotation = Quaternion.identity;
        // Higher depth renders later, e.g. menuBg depth 2 puts main at 3 and mainDraw at 3.5, so
        // both draw over the menu background.
        mainCamera.depth            = menuBgCamera.depth + 1f;
        mainDrawCamera.depth        = mainCamera.depth + 0.5f;
        SetViewportUIForBlackBelt(mainCamera);
        SetViewportUIForBlackBelt(mainDrawCamera);
        break;
	case casino.CSL.ROULETTE:
		// Roulette and bingo only disable cameras; the enabled states saved above are written back
		// by RestoreCasinoCamera.
		SetEnable(mainCamera, false);
		break;
	case casino.CSL.BINGO:
		SetEnable(mainCamera, false);
		SetEnable(menuCamera, false);
		break;
    }
  }

  // カジノ：スロットから戻す
  public void RestoreCasinoCamera()
  {
    if(isCasinoCamera){
      SetEnable(mainCamera, restoreEnabled);
      // orthographic was not saved, so restoring always returns the main camera to perspective.
      mainCamera.orthographic     = false;
      mainCamera.nearClipPlane    = restoreNear;
      mainCamera.farClipPlane     = restoreFar;
      mainCamera.depth            = restoreDepth;
      mainDrawCamera.depth        = restoreDepth2;
      SetViewportForBlackBelt(mainCamera);
      SetViewportForBlackBelt(mainDrawCamera);
      SetEnable(menuCamera, restoreMenuEnabled);
      isCasinoCamera = false;
    }
  }

	public void SettingForMovie(bool enable)
	{
		// Calls should alternate true then false, since false writes back whatever the last true
		// call recorded.
		if(enable)
		{
			// 念の為
			movie_isActiveMainCamera = GetEnable(mainCamera);
			movie_isActiveEffectCamera = GetEnable(effectCamera);
			movie_isActiveEventCamera = GetEnable(eventCamera);
			movie_isActiveMainDrawCamera = GetEnable(mainDrawCamera);

			SetEnable(mainCamera, false);
			SetEnable(effectCamera, false);
			SetEnable(eventCamera, false);
			SetEnable(mainDrawCamera, false);
		}
		else
		{
			SetEnable(mainCamera, movie_isActiveMainCamera);
			SetEnable(effectCamera, movie_isActiveEffectCamera);
			SetEnable(eventCamera, movie_isActiveEventCamera);
			SetEnable(mainDrawCamera, movie_isActiveMainDrawCamera);
		}
	}

	public bool CanRenderMainDraw()
	{
		// True if any of the four scene cameras is active.
		return GetEnable(mainCamera) || GetEnable(eventCamera) || GetEnable(battleCamera) || GetEnable(partyCamera);
	}

    private void Awake()
    {
        this.activeCameraId = CameraID.None;
    }

	public void SystemInit()
	{
		// カメラの状態記憶
		mainRestoreData.Set(mainCamera);
		eventRestoreData.Set(eventCamera);
		fixRestoreData.Set(fixCamera);
		partyRestoreData.Set(partyCamera);
		battleRestoreData.Set(battleCamera);
		menuRestoreData.Set(menuCamera);
		menu3dRestoreData.Set(menu3dCamera);
		menuBgRestoreData.Set(menuBgCamera);
		effectRestoreData.Set(effectCamera);
		mainDrawRestoreData.Set(mainDrawCamera);

		sepia_object = new SepiaTone();
        // Used only by PreRender, and only while bgTexture is set; Init clears it.
        bgMaterial = new Material(bgShader);

		Init(false);
		isStartEnd = true;
	}

	public void Init(bool restore)
	{
		// Matches the enabled main camera below, so the next switch in PostLateUpdate disables the
		// main camera when the scene picks another.
		activeCameraId = CameraID.MAIN;

		// 初期状態のカメラ
		SetEnable(mainCamera,true);
		SetEnable(eventCamera,false);
		SetEnable(fixCamera,false);
		SetEnable(partyCamera,false);
		SetEnable(battleCamera,false);
		SetEnable(effectCamera,false);
		SetEnable(mainDrawCamera,true);
		SetEnable(menuCamera,true);
		SetEnable(menu3dCamera,false);
		SetEnable(menuBgCamera,false);

		// カメラ状態の復元
		if(restore){
			mainRestoreData.Restore(mainCamera);
			eventRestoreData.Restore(eventCamera);
			fixRestoreData.Restore(fixCamera);
			partyRestoreData.Restore(partyCamera);
			battleRestoreData.Restore(battleCamera);
			menuRestoreData.Restore(menuCamera);
			menu3dRestoreData.Restore(menu3dCamera);
			menuBgRestoreData.Restore(menuBgCamera);
			effectRestoreData.Restore(effectCamera);
			mainDrawRestoreData.Restore(mainDrawCamera);
		}

		// Viewports are reapplied on every Init; the menu camera uses the UI variant.
		SetViewportForBlackBelt(mainCamera);
		SetViewportForBlackBelt(eventCamera);
		SetViewportForBlackBelt(fixCamera);
		SetViewportForBlackBelt(partyCamera);
		SetViewportForBlackBelt(battleCamera);
		SetViewportForBlackBelt(menu3dCamera);
		SetViewportForBlackBelt(menuBgCamera);
		SetViewportForBlackBelt(effectCamera);
		SetViewportForBlackBelt(mainDrawCamera);
		SetViewportUIForBlackBelt(menuCamera);

        bgTexture = null;
        bgTextureColor = Color.white;
        isCasinoCamera = false;
	}

	public void PostLateUpdate()
	{
		dqCScene scene = mloop.GetMainScene();

		CameraID id = scene.GetActiveCameraID();
		mgCCamera mgcam = scene.GetCamera(id);

		// カメラがNULLのことがある。その場合は処理を止める
		if(mgcam == null){
			return;
		}

		Camera c = GetUnityCamera(id);

		//----------------------------------------
		// アクティブカメラの切り替え
		if(activeCameraId != id){
			// The null check covers ids with no mapped camera, for which GetUnityCamera returns
			// null.
			Camera camera = GetUnityCamera(activeCameraId);
			if(camera){
				SetEnable(camera, false);
			}

			activeCameraId = id;
			SetEnable(c, true);
		}

		//----------------------------------------
		// カジノ中はカメラ姿勢の設定をスキップ
		if(!isCasinoCamera){

			//----------------------------------------
			// カメラの姿勢計算
			Vector3 position = mgcam.GetPosition();
			position = Conversion.DQ8ToUnityPos(position);

		// unity座標系でのカメラ方向ベクトル
			Vector3 dir = mgcam.GetCameraDir();
			// The converted direction is negated, and target is one unit along it, which LookAt
			// needs as a point.
			Vector3 dirU = -Conversion.DQ8ToUnityDir(dir);
		
			Vector3 target = position + dirU;

			if(id == CameraID.BATTLE){
				float fovD;		// unity

				// Adjusts position and target in place and returns a field of view, which
				// SetProjection passes through FovAdjustScreenSize.
				btl_cmn.AdjustCameraParameters(ref position, ref target, out fovD, dirU);

				SetProjection(id, fovD);
			}

			c.transform.position = position;
			c.transform.LookAt(target);

		
			// transform.LookAt()の制限対処
			// 現在回転平面に垂直なベクトルを向かせる必要がある。
			float roll = mgcam.GetUnityRoll();
			// LookAt sets roll from world up, so the scene's roll, given in radians, is added
			// afterwards around the local z axis.
			if(roll != 0) {
				Quaternion qq = Quaternion.Euler(0,0,  roll * Mathf.Rad2Deg);
				c.transform.localRotation *= qq;
			}
		}

		//----------------------------------------
		// エフェクトカメラはイベントカメラから設定をコピーする
		{
			if(GetEnable(effectCamera)){
				// CopyFrom also copies the transform, then depth, clearing and mask are overridden
				// so only layer 27 draws over the existing image.
				effectCamera.CopyFrom(eventCamera);
				effectCamera.depth = 0;
				effectCamera.clearFlags = CameraClearFlags.Depth;
				effectCamera.cullingMask = 1 << 27;		// PERSPECTIVE_EFFECT
			}
		}
	}

	Material bgMaterial;
	public void PreRender(Camera render_camera)
	{
		// 背景テクスチャ指定時
        if(bgTexture){
            GL.PushMatrix();
            // LoadOrtho maps 0..1 onto the viewport, so the quad fills the camera's rect.
            GL.LoadOrtho();

            // カメラレクトに合わせてテクスチャ座標を決定
            float xMin = render_camera.rect.xMin;
            float xMax = render_camera.rect.xMax;
            float yMin = render_camera.rect.yMin;
            float yMax = render_camera.rect.yMax;

            bgMaterial.mainTexture = bgTexture;
            bgMaterial.color = bgTextureColor;
            bgMaterial.SetPass(0);
            GL.Begin(GL.QUADS);

            GL.TexCoord2(xMin, yMin);
            GL.Vertex3(0, 0, 0);
            GL.TexCoord2(xMax, yMin);
            GL.Vertex3(1, 0, 0);
            GL.TexCoord2(xMax, yMax);
            GL.Vertex3(1, 1, 0);
            GL.TexCoord2(xMin, yMax);
            GL.Vertex3(0, 1, 0);
            GL.End();

            GL.PopMatrix();
        }
	}


	/// <summary>
	/// menu3d, menuBg and mainDraw have no id; unlisted ids assert and return null.
	/// </summary>
	public Camera GetUnityCamera(CameraID id)
	{
		Camera c = null;
		switch(id)
		{
			case CameraID.MAIN:   c = mainCamera; break;
			case CameraID.EVENT:  c = eventCamera; break;
			case CameraID.FIX:    c = fixCamera; break;
			case CameraID.PARTY:  c = partyCamera; break;
			case CameraID.MENU:   c = menuCamera; break;
			case CameraID.BATTLE: c = battleCamera; break;
			case CameraID.EFFECT: c = effectCamera; break;
		default:
			Debug.AssertMsg(false, "Invalid CameraID: " + id);
			break;
		}
		return c;
	}

	public Camera GetActiveUnityCamera()
	{
		dqCScene scene = mloop.GetMainScene();
		CameraID id = scene.GetActiveCameraID();
		return GetUnityCamera(id);
	}

	public bool IsStartEnd()
	{
		return isStartEnd;
	}

	void SetEnable(Camera c, bool enable)
	{
		// Toggles the whole GameObject, including its other components; GetEnable reads
		// activeSelf, ignoring parent state.
		c.gameObject.SetActive(enable);
	}

	bool GetEnable(Camera c)
	{
		return c.gameObject.activeSelf;
	}

	public void UnityCameraEnable(CameraID id, bool enable)
	{
		Camera c = GetUnityCamera(id);
		SetEnable(c, enable);
	}

	public float FovAdjustScreenSize(float fovy)
	{
		fovy = mg_draw.FovChangeDeg(fovy, Utility.aspectAdjust);
		return fovy;
	}

	// ブラックベルトによるカメラ設定のズレを調整する
	// スクリーン幅基準の値を得る
	public float GetBlackBeltWidth()
	{
		// Width of one side band, e.g. fixed width 1280 and used width 1120 give 80.
		return (ConstDef.GetFixedScreenWidth() - Utility.useScreenRect.width) / 2.0f;
	}
	// スクリーン高さ基準の値を得る
	public float GetBlackBeltHeight()
	{
		return (ConstDef.GetFixedScreenHeight() - Utility.useScreenRect.height) / 2.0f;
	}


	public void SetViewportForBlackBelt(Camera c)
	{
		Utility.SetViewportForBlackBelt(c);
	}

	public void SetViewportUIForBlackBelt(Camera c)
	{
		Utility.SetViewportUIForBlackBelt(c);
	}
}

public class AppLateEvent : MonoBehaviour {

	void LateUpdate()
	{
		// The camera is placed before LatestUpdateEngine runs in the same late phase.
		App.cameraManager.PostLateUpdate();
		LatestUpdateEngine.Update();	// loopEngineと似た機能
	}
}
