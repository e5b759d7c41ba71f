/*
 * Forwards NGUI press, click, drag, release-off and flick messages to optional delegates set by
 * other code. Every handler first checks a block counter, fed by OnBlockInput messages, and drops
 * the event while it reports blocked.
 */
using UnityEngine;

public class UIInputButton : MonoBehaviour
{
	/// <summary>
	/// Each delegate property stays null until assigned, and a null delegate simply ignores its
	/// event.
	/// </summary>
	public delegate void PressDelegate(bool isPressed);
	public PressDelegate PressMethod{get;set;}
	public delegate void ClickDelegate();
	public ClickDelegate ClickMethod { get; set; }
	public delegate void DragDelegate(Vector2 delta);
	public DragDelegate DragMethod { get; set; }
	public delegate void ReleaseOffDelegate();
	public ReleaseOffDelegate ReleaseOffMethod { get; set; }
	public delegate void FlickDelegate(UIFlickDir dir);
	public FlickDelegate FlickMethod { get; set; }

	//================================================
	//入力ブロッカー
	private UIBlockInputCounter mBlockInputCounter;

	private void Awake()
	{
	}

	void Start()
	{
	}
	void OnPress(bool isPressed)
	{
		if (mBlockInputCounter.IsBlock)
		{
			return;
		}
		if (PressMethod != null)
		{
			PressMethod(isPressed);
		}
	}
	void OnClick()
	{
		if (mBlockInputCounter.IsBlock)
		{
			return;
		}
		if (ClickMethod != null)
		{
			ClickMethod();
		}
	}
	void OnDrag(Vector2 delta)
	{
		if (mBlockInputCounter.IsBlock)
		{
			return;
		}
		if (DragMethod != null)
		{
			DragMethod(delta);
		}
	}
	void OnReleaseOff()
	{
		if (mBlockInputCounter.IsBlock)
		{
			return;
		}
		if (ReleaseOffMethod != null)
		{
			ReleaseOffMethod();
		}
	}
	void OnFlick(UIFlickDir dir)
	{
		if (mBlockInputCounter.IsBlock)
		{
			return;
		}
		if (FlickMethod != null)
		{
			FlickMethod(dir);
		}
	}

	/// <summary>
	/// Each message passes block on or off to the counter, which decides when IsBlock clears.
	/// </summary>
	private void OnBlockInput(bool block)
	{
		mBlockInputCounter.Block(block);
	}
}
