/*
 * Swaps a UISprite between pressedSprite and normalSprite as press events arrive, resizing it
 * pixel-perfect each time, and ignores presses while the block-input counter reports blocked.
 */
using UnityEngine;

/// <summary>
/// ボタンを押したとき画像が変わるだけのクラス.
/// ひとまず、画像のみ入れ替える実装.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Image Sate Button")]
public class UIImageStateButton : MonoBehaviour
{

	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public UISprite target;

	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	protected CONTROL_STATE m_ctrlState;
	private UIBlockInputCounter mBlockInputCounter;


	void Start()
	{
		if (target == null)
		{
			// Falls back to the first UISprite on this object or its children.
			target = GetComponentInChildren<UISprite>();
		}
	}

	void OnPress(bool pressed)
	{
		if( mBlockInputCounter.IsBlock )
		{
			return;
		}
		if ( target != null )
		{
			target.spriteName = pressed ? pressedSprite : normalSprite;
			target.MakePixelPerfect();
		}
	}

	public CONTROL_STATE controlState
	{
		get
		{
			return m_ctrlState;
		}
	}

	public virtual void SetControlState(CONTROL_STATE s)
	{
		if (m_ctrlState == s)
		{
			return;
		}
	}

	void OnBlockInput( bool block )
	{
		// Passes each block flag to the counter whose IsBlock OnPress checks first.
		mBlockInputCounter.Block( block );
	}
    
}
