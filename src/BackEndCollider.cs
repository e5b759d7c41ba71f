/*
 * Registers itself as NGUI's fall-through object, so input that hits no other collider reaches it,
 * and exposes the latest press state and click state through a static instance.
 */
using UnityEngine;

public class BackEndCollider: MonoBehaviour {
	
	private static BackEndCollider _instance;
	
	public static BackEndCollider Instance
	{
		get { return _instance; }
		private set { _instance = value; }
	}
	
	private bool _isPress;
	private bool _isClick;
	
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		UICamera.fallThrough = this.gameObject;
	}
	
	void OnDestroy()
	{
		Instance = null;
	}
	
	public bool IsPress()
	{
		return _isPress;
	}
	
	public bool IsClick()
	{
		return _isClick;
	}
	
	void OnBeginInputUpdate()
	{
		// The click flag lasts only until the next OnBeginInputUpdate message clears it.
		_isClick = false;
	}
	
	void OnPress(bool isPress)
	{
		_isPress = isPress;
	}
	
	void OnClick()
	{
		_isClick = true;
	}
}
