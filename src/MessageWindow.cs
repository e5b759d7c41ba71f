using UnityEngine;

/// <summary>
/// The message window of the interface (view Common/MessageWindow): a framed text that can be
/// tapped, and Yes/No buttons under it. MessageWindowUtility drives it; it only shows a text in a
/// style and keeps the last press.
/// </summary>
public class MessageWindow : GUIDelayWindow
{
	/// <summary>How the window takes input.</summary>
	public enum Style
	{
		/// <summary>Keeps the style in use (for the last message of a box: the same as the others).</summary>
		None,
		/// <summary>Shown without waiting for a tap.</summary>
		Message,
		/// <summary>Waits for a tap on the window.</summary>
		MessageClick,
		/// <summary>Waits for Yes or No.</summary>
		MessageWithSelect2,
	}

	/// <summary>Where the window sits on the screen.</summary>
	public enum Position
	{
		Upper,
	}

	enum ListIndex
	{
		Text_Message = 0,

		Invoke_Window = 0,
		Invoke_Yes,
		Invoke_No,

		Other_Select = 0,
	}

	/// <summary>The window's y at each position (the view is 640 high, centred on 0).</summary>
	static readonly float[] POSITION_Y = { 200.0f };

	Style style = Style.Message;
	MessageWindowUtility.InputResult press = MessageWindowUtility.InputResult.None;
	int lockInputFrame;

	public UILabel MessageLabel
	{
		get { return windowPrefabTag.textList[(int)ListIndex.Text_Message]; }
	}

	public bool IsShow
	{
		get { return IsCreateWindow && windowInstance.activeSelf; }
	}

	public Style CurrentStyle
	{
		get { return style; }
	}

	protected override void PostCreate()
	{
		base.PostCreate();
		windowInstance.SetActive(false);
	}

	protected override void UpdateInner()
	{
		if (lockInputFrame > 0) {
			lockInputFrame--;
		}
	}

	public void Show(Position position)
	{
		Vector3 pos = windowInstance.transform.localPosition;
		pos.y = POSITION_Y[(int)position];
		windowInstance.transform.localPosition = pos;
		windowInstance.SetActive(true);
	}

	public void Hide()
	{
		windowInstance.SetActive(false);
		press = MessageWindowUtility.InputResult.None;
	}

	/// <summary>Only a tap, or only Yes and No, take a press, as the style says.</summary>
	public void SetStyle(Style s)
	{
		if (s == Style.None) {
			return;
		}
		style = s;
		bool select = style == Style.MessageWithSelect2;
		windowPrefabTag.otherGameObjectList[(int)ListIndex.Other_Select].SetActive(select);
		EnableObjectCollider(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Window].gameObject, style == Style.MessageClick);
		EnableObjectCollider(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_Yes].gameObject, select);
		EnableObjectCollider(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_No].gameObject, select);
	}

	/// <summary>Ignores presses for the next frames.</summary>
	public void LockInput(int frame)
	{
		lockInputFrame = frame;
	}

	/// <summary>The press since the last call, or None.</summary>
	public MessageWindowUtility.InputResult TakePress()
	{
		MessageWindowUtility.InputResult ret = press;
		press = MessageWindowUtility.InputResult.None;
		return ret;
	}

	void Press(MessageWindowUtility.InputResult result)
	{
		if (lockInputFrame > 0) {
			return;
		}
		press = result;
	}

	void PressWindow()
	{
		Press(MessageWindowUtility.InputResult.Window);
	}

	void PressYes()
	{
		Press(MessageWindowUtility.InputResult.Yes);
	}

	void PressNo()
	{
		Press(MessageWindowUtility.InputResult.No);
	}
}
