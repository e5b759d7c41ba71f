/*
 * Detects flicks inside a screen rectangle by polling GameInputManager every frame instead of
 * using collider events. On start, the BoxCollider's centre and size set a base rectangle, and
 * then the collider is destroyed. UpdateRectArea shifts that rectangle by the transform and
 * converts it to real screen coordinates. Update stores the start position and time when a press
 * begins inside the rectangle. When the finger is released inside it, Judge turns the movement
 * into one of eight directions if the flick was long and fast enough. It stores the result for
 * IsFlick and calls the registered delegate. Subclasses can override hit testing, thresholds and
 * collider refresh.
 */
using System;
using UnityEngine;

/// <summary>
/// フリック処理
/// フリックの判定を行うスクリプトです。
/// フリックを判定したいキャンバスにアタッチしてください
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/CALLETIA/FlickArea")]
public class FlickArea : NoColliderInput
{
	public BoxCollider _flickArea;

	/// <summary>
	/// True while waiting for a press; false from the start of a press until its release.
	/// </summary>
	protected bool _isWaitPress = true;
	protected bool _isFlick;
	protected UIFlickDir _flickDir = UIFlickDir.None;
	protected Vector2 _startPos = Vector2.zero;
	protected float _startTime;
	
	protected Rect _areaRect;
	
	public bool disableUseFlick = false;	// フリック無効
	protected bool enableColliderUpdate = false;
	protected bool enableJudge = true;
	
	public delegate void OnFlickDelegate(UIFlickDir dir);

	OnFlickDelegate onFlickFunc = null;

	public Rect AreaRect{
		get {
			return _areaRect;
		}
		private set {
			_areaRect = value;
		}
	}

	protected void StartFlickArea()
	{
		if( _flickArea == null ){
			_flickArea = GetComponent<BoxCollider>();
		}
		Debug.Assert( _flickArea != null );

		//UpdateFlickにて毎フレーム呼びだすのでNewはここで
		_areaRect = new Rect(0,0,0,0);
		
		// 更新用の矩形情報はコライダーから計算する
		UpdateFlickAreaCollider();
		InitRectArea();
		UpdateRectArea();
	}
	
	void Start()
	{
		if( Application.isPlaying ){
			StartFlickArea();
			Destroy( _flickArea );
		}
	}
	
	protected virtual void Update()
	{
		if( !Application.isPlaying ){
			return;
		}
		
		if( !EnableInput ){
			return;
		}
		
		// フリック無効化設定されていたら以下無視
		if( disableUseFlick ){
			return;
		}
		
		if( !enableJudge ){
			return;
		}
		
		GameInputManager gInput = GameInputManager.Get();
		
		// The result is reset every frame, so IsFlick is true only in the frame where Judge
		// succeeded.
		Clear();
		
		if( enableColliderUpdate ){
			if( UpdateFlickAreaCollider() ){
				MirrorFlickArea( IsMirrored() );
				InitRectArea();
				UpdateRectArea();
			}
		}
		
		if( enableAreaUpdate ){
			UpdateRectArea();
		}
		
		if(_isWaitPress)
		{
			if(gInput.IsAnywherePress())
			{
				Vector2 pos	= gInput.GetLastTouchPos();
				// A press outside the area keeps waiting, so a later press inside the area can
				// still start a flick.
				if(CheckContainsPos( ref pos ))
				{
	            	_startPos = pos;
	            	_startTime = Time.realtimeSinceStartup;
	            	_isWaitPress = false;
				}
			}
		}
		else if(!gInput.IsAnywherePress())
		{
			Vector2 now = gInput.GetLastTouchPos();
			// A release outside the area throws the gesture away but still waits for a new press.
			if(CheckContainsPos( ref now ))
			{
				Judge(now, Time.realtimeSinceStartup);
			}
			_isWaitPress = true;
		}
    }
	
	protected virtual bool CheckContainsPos( ref Vector2 pos )
	{
		bool retVal = false;
		
		if( AreaRect.Contains( pos ) ){
			retVal = true;
		}
				
		return retVal;
	}
	
	// SnellMap側で位置が変更になった場合などに
	// 矩形座標全体のオフセットしてやる
	public void OffsetPosition( Vector3 ofs )
	{
		// This offset is lost the next time UpdateRectArea rebuilds the rectangle.
		AreaRect = new Rect( AreaRect.xMin + ofs.x, AreaRect.yMin + ofs.y, 
		 AreaRect.width, AreaRect.height );
	}


    public bool IsFlick(out UIFlickDir dir)
    {
        dir = _flickDir;
        return _isFlick;
    }
	
	public void ClearInputStatus()
	{
		_isWaitPress = true;
	}

    protected void Clear()
    {
        _isFlick = false;
        _flickDir = UIFlickDir.None;
    }

    protected void Judge(Vector2 endPos, float endTime)
    {
        Vector2 diff = endPos - _startPos;

        // Both limits must hold. The default length is 12.5% of screen width, so 80 on a 640-wide
        // screen. Real time is used, so time scale has no effect.
        if (diff.magnitude >= GetFlickLength() &&
            endTime - _startTime <= GetFlickSec())
        {
            // Atan2(x, y) measures the angle clockwise from +y, and adding 22.5 centres each
            // 45-degree sector on its direction. For example, (10,10) gives 45, then 67.5, index
            // 1. (-10,0) gives -90, then -67.5, then 292.5, index 6. 350 degrees becomes 372.5,
            // which is 8, and masking with 0x7 wraps it to 0.
            float angle = Mathf.Atan2(diff.x, diff.y) * Mathf.Rad2Deg; 
            angle += 22.5f;
            if (angle < 0.0f) {
                angle += 360.0f;
            }
            _flickDir = (UIFlickDir)(((int)((angle) / 45.0f)) & 0x7);
            _isFlick = true;

			if (onFlickFunc != null) {
				onFlickFunc( _flickDir );
			}
        }
    }
	
	protected virtual float GetFlickLength() {
		float ret = 0.125f * ConstDef.GetScreenWidth();
		return ret;
	}
	
	protected virtual float GetFlickSec() {
		return	UICamera.flickSec;
	}
	
	public virtual bool IsMirrored()
	{
		return false;
	}
	
	protected virtual void MirrorFlickArea( bool sw )
	{
		return;
	}
	
	protected virtual bool UpdateFlickAreaCollider()
	{
		return false;
	}
	
	public void SetOnFlickDelegate( OnFlickDelegate func )
	{
		onFlickFunc = func;
	}
	
	// ===============================================================
	// alchemy 用の補正フラグ
	public static bool alchemyFlickMode = false;
	
	public static bool AlchemyFlickMode {
		get {
			return alchemyFlickMode;
		}
		set {
			alchemyFlickMode = value;
		}
	}
	
	private float orgX;
	private float orgY;
	private float orgWidth;
	private float orgHeight;
	
	protected void InitRectArea()
	{
		// Origin is the collider's lower corner (centre minus half the size), in the collider's
		// own units.
		orgX = _flickArea.center.x - _flickArea.size.x*0.5f;
		orgY = _flickArea.center.y - _flickArea.size.y*0.5f;
		orgWidth = _flickArea.size.x;
		orgHeight = _flickArea.size.y;
	}
	
	protected void UpdateRectArea()
	{
		Rect tempRect;
		
		// The flag is static, so it changes the rectangle calculation for every FlickArea at once.
		if( AlchemyFlickMode ){
			// アルケミーの場合は、スクロールに対応するように補正をかける
			tempRect = new Rect(
				orgX + transform.position.x + gameObject.transform.localPosition.x, 
				orgY + transform.position.y + gameObject.transform.localPosition.y,
				orgWidth, orgHeight);
		}
		else {
			tempRect = new Rect(
				orgX + transform.localPosition.x, 
				orgY + transform.localPosition.y,
				orgWidth, orgHeight);
		}
		
		// The rectangle goes from GUI axes to Unity axes first, then from base to real
		// coordinates.
		TouchInputEventBase.ConvertAxisGUIToUnity( ref tempRect, tempRect );
		TouchInputEventBase.ConvertBaseToRealRect( ref tempRect, tempRect );
		
		_areaRect = tempRect;
		
		
	}
	
	protected bool enableAreaUpdate = false;
	
	public void SetFlickAreaUpdate( bool sw )
	{
		enableAreaUpdate = sw;	
	}
	
	public void SetFlickCollider( bool sw )
	{
		// Both branches clear the result. Update returns before its own Clear while judging is
		// off, so without this a stale flick could stay visible.
		if( enableJudge != sw ){
			if( sw ){
				Clear();
			}
			else {
				Clear();
			}
			
			enableJudge = sw;
		}
		
	}
}
