/*
 * Shows a full-screen background sprite through the menu background camera and keeps a single
 * shared instance of itself. Awake registers the instance, and the Start coroutine waits until
 * both background prefabs are loaded before the first Prepare call. Prepare caches the camera and
 * its own transform once. It then rebuilds the sprite, either from a prefab's atlas or from an
 * atlas and rect stored earlier by SetAtlasInfo. DispStart and DispEnd switch the panel on and
 * off, and LateUpdateInner keeps the background's x and y in step with a sync transform while the
 * move-sync flag is set.
 */
using UnityEngine;

/// <summary>背景描画関連</summary>
public class BackGroundUI : GUIDelayWindow
{
    public const string DEFAULT_PREFAB_PATH = "NGUI/Texture/BackGround/outside_screen";
    public const string PARTYTALK_PREFAB_PATH = "NGUI/Texture/BackGround/friend_screen";
    /// <summary>
    /// Set in Awake and cleared in OnDestroyInner; DispStart, DispEnd and the static properties
    /// read through it without a null check, so they need a live instance.
    /// </summary>
    private static BackGroundUI _instance;

    private UIAtlas _atlas;
    private UISprite _sprite;
    private Camera _camera;
    public   UIPanel _panel;
    /// <summary>
    /// Becomes true on the first Prepare; MoveSync and ResetLocalPosition check it because they
    /// need the cached backGroundUITransform.
    /// </summary>
    private bool _prepareEnd = false;

    /// <summary>
    /// Clip rect given to the sprite as its outer; filled with (0, 0, 640, 1136) by
    /// GenerateDefaultSprite or with the caller's rect by SetAtlasInfo.
    /// </summary>
    private UnityEngine.Rect _outer;

    public static BackGroundUI Instance
    {
        get { return _instance; }
        private set { _instance = value; }
    }

    //　描画位置を同期するための
    private Transform _backGroundUITransformSync = null;

    public static Transform BackGroundUITransformSync
    {
        get { return Instance._backGroundUITransformSync; }
        set { Instance._backGroundUITransformSync = value; }
    }

    private bool _moveSyncFlg = false;

    public static bool MoveSyncFlg
    {
        get { return Instance._moveSyncFlg; }
        set { Instance._moveSyncFlg = value; }
    }

    //-----------------------------
    // 初期化関連
    //-----------------------------
    private Transform backGroundUITransform;

    //-------------------------
    //        public
    //-------------------------
    /// <summary>デフォルト背景を表示する</summary>
    /// <param name="isDefault">デフォルトでいい時</param>
    public static void DispStart(bool isDefault = true, string prefabPath = DEFAULT_PREFAB_PATH)
    {
        // With isDefault false the sprite is rebuilt from the stored _atlas and _outer; DispEnd
        // nulls _atlas, so SetAtlasInfo has to be called again before DispStart(false).
        Instance.Prepare(isDefault, prefabPath);

        Instance._panel.gameObject.SetActive(true);
    }

    public static void DispEnd()
    {
        Instance._panel.gameObject.SetActive(false);
        // Restores depth-only clearing and layer-19 culling, undoing any SetSolidColor.
        Instance.SetDefaultCameraParamater();
        Instance._atlas = null;
    }

    //-------------------------------
    //     MonoBehaviour
    //-------------------------------
    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        UIDebug.Log("BackGroundUI.Awake()");
    }

    protected override System.Collections.IEnumerator Start()
    {
        UIDebug.Log("BackGroundUI.Start()");

        // Yields one frame at a time until both prefabs report loaded, so GetPrefabResource in
        // Prepare can find the default prefab.
        while (NGUIResource.Instance.IsLoaded(DEFAULT_PREFAB_PATH) == false)
            yield return 0;
        while (NGUIResource.Instance.IsLoaded(PARTYTALK_PREFAB_PATH) == false)
            yield return 0;

        Prepare(true, DEFAULT_PREFAB_PATH);
    }

    protected override void OnDestroyInner()
    {
        UIDebug.Log("BackGroundUI.OnDestroyInner()");
        Instance = null;

        base.OnDestroyInner();
    }

    protected override void LateUpdateInner()
    {
        // Runs in the late update, after Update, so the sync transform's position for this frame
        // is already set when it is copied.
        MoveSync();
    }

    #region ----Prepare

    private void Prepare(bool isDefault, string prefabPath = DEFAULT_PREFAB_PATH)
    {
        if (_prepareEnd == false)
        {
            _camera = App.cameraManager.menuBgCamera;
            backGroundUITransform = this.gameObject.transform;
            // Cleared only on the first Prepare; a sync target set later survives further Prepare
            // calls.
            _backGroundUITransformSync = null;

            _prepareEnd = true;
        }

        if (isDefault)
            GenerateDefaultSprite(prefabPath);
        else
            GenerateSpecifiedSprite();
    }

    public static bool IsPrepareEnd()
    {
        if (Instance == null)
            return false;

        return Instance._prepareEnd;
    }

    public static void MoveSync()
    {
        if (IsPrepareEnd() == false)
            return;

        if (Instance._moveSyncFlg == true && Instance._backGroundUITransformSync != null)
        {
            // Example: sync target at (10, -20, 5) and own z of 0 gives a new local position of
            // (10, -20, 0).
            UnityEngine.Vector3 pos = Instance._backGroundUITransformSync.localPosition;
            //z以外を計算するとぶれるので、z以外を deterministic
            pos.z = Instance.backGroundUITransform.localPosition.z;
            Instance.backGroundUITransform.localPosition = pos;
        }
    }

    /// <summary>NOTE : いったん使ってないです</summary>
    public static void ResetLocalPosition()
    {
        if (IsPrepareEnd() == true)
            Instance.backGroundUITransform.localPosition = UnityEngine.Vector3.zero;
    }

    #endregion

    /// <summary> アトラスを切り替える必要がある場合に使用してください</summary>
    /// <param name="atlas">アトラス</param>
    /// <param name="outer">切り取り座標</param>
    public void SetAtlasInfo(UIAtlas atlas, ref UnityEngine.Rect outer)
    {
        // Only stores the values; they take effect on the next GenerateSpecifiedSprite or
        // DispStart(false).
        _atlas = atlas;
        _outer = outer;
    }

    /// <summary>デフォルト生成</summary>
    public void GenerateDefaultSprite(string prefabPath)
    {
        UnityEngine.GameObject go = NGUIResource.Instance.GetPrefabResource(prefabPath);
        _atlas = go.GetComponent<UIAtlas>();

        Debug.Assert(_atlas != null);

        // The clip rect covers 640×1136 from the atlas origin.
        float screenWidth = 640f;
        float screenHeight = 1136f;
        _outer = new UnityEngine.Rect(0, 0, screenWidth, screenHeight);

        GenerateSprite(_atlas, ref _outer, null);
    }

    /// <summary>指定アトラス生成</summary>
    public void GenerateSpecifiedSprite()
    {
        Debug.Assert(_atlas != null);
        GenerateSprite(_atlas, ref _outer, null);
    }

    public void GenerateSprite(UIAtlas atlas, ref UnityEngine.Rect outer, string spriteName)
    {
        float screenWidth = 640f;
        float screenHeight = 1136f;

        // The previous sprite is destroyed first, so repeated Prepare calls leave only one
        // background sprite under this object.
        if (_sprite != null)
        {
            NGUITools.Destroy(_sprite.gameObject);
            _sprite = null;
        }

        _sprite = NGUITools.AddSprite(gameObject, atlas, spriteName);
        _sprite.sprite.outer = outer;
        _sprite.MakePixelPerfect();

        // ネイティブ解像度のサイズにスプライトを拡大する
        UnityEngine.Vector3 scale = _sprite.transform.localScale;
        // Overwrites the x and y scale that MakePixelPerfect set, keeping z.
        scale.x = screenWidth;
        scale.y = screenHeight;
        _sprite.transform.localScale = scale;

        // Each rebuild resets the camera, so a colour set by SetSolidColor is lost when the sprite
        // is regenerated.
        SetDefaultCameraParamater();
    }

    private void SetDefaultCameraParamater()
    {
        _camera.clearFlags = UnityEngine.CameraClearFlags.Depth;
        // Mask 1 << 19 (524288) lets the camera draw only layer 19, and depth-only clearing keeps
        // what earlier cameras drew underneath.
        _camera.cullingMask = 1 << 19;
    }

    public void SetSolidColor(UnityEngine.Color color)
    {
        _camera.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
        _camera.backgroundColor = color;
        // Mask 0 draws no layers, so the camera shows only the solid colour.
        _camera.cullingMask = 0;
    }
}
