using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message window facade: message boxes and yes/no questions over the message window.
/// A message is a common message id (its text comes from the message layer, with the tags set
/// here filled in) or a ready text. Open shows one message; MessageBox, called every frame,
/// shows a list of messages one after the other and returns true once it is done. The window
/// is made by Update and lives for the whole game.
/// </summary>
public static class MessageWindowUtility
{
	/// <summary>The input the window took: a tap on it, or the answer to a question.</summary>
	public enum InputResult
	{
		None,
		Window,
		Yes,
		No,
	}

	public delegate void CloseDelegate();

	const string WINDOW_PREFAB = "Common/MessageWindow";
	const int TAG_MAX = 8;

	static MessageWindow window;

	// Tags of the messages to come: numbers, strings and message ids (names), by slot.
	static int?[] tagValue = new int?[TAG_MAX];
	static string[] tagString = new string[TAG_MAX];
	static int?[] tagItem = new int?[TAG_MAX];

	// The messages shown: ids (or -1 for a text) and texts.
	static List<int> messageIds = new List<int>();
	static List<string> messageTexts = new List<string>();
	static int messageIndex;
	static MessageWindow.Style style;
	static MessageWindow.Style lastStyle;
	static bool isAutoClose;
	static bool isOpen;
	static int openCount;
	static InputResult inputResult;
	static bool isWaitWindow;
	static MessageWindow.Position position;

	// The message box now running and its answer.
	static bool isBoxActive;
	static bool isBoxClearTag;
	static bool isBoxCloseWindow;
	static InputResult boxResult;

	static ColorChanger fadeColorChanger = new ColorChanger();

	// The talk of TalkMsgManager's place joined before the common messages (made once a place).
	static CMsgString[] talkMsgData;
	static CMsgString[] talkMsgTable;

	/// <summary>Starts with no message shown or asked for (done at the game's start).</summary>
	public static void Init()
	{
		window = null;
		ClearTag();
		messageIds.Clear();
		messageTexts.Clear();
		messageIndex = 0;
		isOpen = false;
		isWaitWindow = false;
		isBoxActive = false;
		inputResult = InputResult.None;
		boxResult = InputResult.None;
		openCount = 0;
		closeDelegate = null;
	}

	/// <summary>
	/// The messages the window shows by id: at a counter (TalkMsgManager.Init gave a place) the
	/// place's talk and then the common messages; elsewhere the common messages.
	/// </summary>
	static CMsgString[] GetTalkMsgTable()
	{
		TalkMsgManager.SetMsgBuff();
		CMsgString[] talk = TalkMsgManager.GetMsgData();
		if (talk == null) {
			return MessageManager.GetCommonMsg();
		}
		if (talk != talkMsgData) {
			CMsgString[] common = MessageManager.GetCommonMsg();
			talkMsgTable = new CMsgString[talk.Length + common.Length];
			talk.CopyTo(talkMsgTable, 0);
			common.CopyTo(talkMsgTable, talk.Length);
			talkMsgData = talk;
		}
		return talkMsgTable;
	}
	static CloseDelegate closeDelegate;
	static int openSelectorSe = -1;

	/// <summary>Steps the message windows once a frame (called by UnityMain after the scene).</summary>
	public static void Update()
	{
		if (window == null) {
			GameObject go = new GameObject("MessageWindow");
			window = go.AddComponent<MessageWindow>();
			window.windowPrefabFilename = WINDOW_PREFAB;
			window.UpdateRealWindowPrefabFilename();
			window.Load();
		}
		if (!window.IsCreateWindow) {
			if (!window.IsLoaded) {
				return;
			}
			window.CreateStart();
		}
		if (isWaitWindow) {
			isWaitWindow = false;
			ShowMessage();
		}
		if (!isOpen) {
			return;
		}

		InputResult press = window.TakePress();
		if (press == InputResult.None) {
			return;
		}
		if (press == InputResult.Window && messageIndex < messageIds.Count - 1) {
			// A tap moves on to the next message, in the last message's style when it is the last.
			messageIndex++;
			if (messageIndex == messageIds.Count - 1 && lastStyle != MessageWindow.Style.None) {
				style = lastStyle;
			}
			ShowMessage();
			return;
		}
		inputResult = press;
		if (isAutoClose && !isBoxActive) {
			Close(true);
		}
	}

	//-------------------------------------------------------------- tags
	public static void SetTagValue(int no, int value)
	{
		tagValue[no] = value;
	}

	public static void SetTagString(int no, string str)
	{
		tagString[no] = str;
	}

	/// <summary>Sets tag no to the text of message msgId (a person's or an item's name).</summary>
	public static void SetTagItem(int no, int msgId)
	{
		tagItem[no] = msgId;
	}

	/// <summary>Sets tag no to the name of item itemNo.</summary>
	public static void SetGameItemNo(int no, int itemNo)
	{
		tagItem[no] = itemdata.GetItemNameSystemNo(itemNo);
	}

	static void ClearTag()
	{
		for (int i = 0; i < TAG_MAX; i++) {
			tagValue[i] = null;
			tagString[i] = null;
			tagItem[i] = null;
		}
	}

	//-------------------------------------------------------------- one message
	public static void Open(int msgId, MessageWindow.Style style, MessageWindow.Position position, bool isFadeBg, bool isAutoClose = true)
	{
		Start(new int[] { msgId }, null, style, MessageWindow.Style.None, position, isFadeBg, isAutoClose);
	}

	public static void Open(string text, MessageWindow.Style style, MessageWindow.Position position, bool isFadeBg, bool isAutoClose = true)
	{
		Start(new int[] { -1 }, new string[] { text }, style, MessageWindow.Style.None, position, isFadeBg, isAutoClose);
	}

	/// <summary>Opens the window without a message; AddMessage and Restart fill it.</summary>
	public static void Open(MessageWindow.Style style, MessageWindow.Position position, bool isFadeBg, bool isAutoClose = true)
	{
		Start(new int[0], null, style, MessageWindow.Style.None, position, isFadeBg, isAutoClose);
	}

	/// <summary>
	/// Adds a line to the text shown last (a page of lines), or a text when the last message is
	/// none or a message id.
	/// </summary>
	public static void AddMessage(string text, bool isShow)
	{
		int last = messageIds.Count - 1;
		if (last >= 0 && messageIds[last] < 0) {
			messageTexts[last] += "\n" + text;
		}
		else {
			messageIds.Add(-1);
			messageTexts.Add(text);
		}
		if (isShow) {
			Restart();
		}
	}

	/// <summary>Shows the messages from the first again (the window opens again if it closed).</summary>
	public static void Restart()
	{
		messageIndex = 0;
		inputResult = InputResult.None;
		isOpen = true;
		ShowMessage();
	}

	public static void ResetMessageTable()
	{
		messageIds.Clear();
		messageTexts.Clear();
		messageIndex = 0;
	}

	public static void ChangeStyle(MessageWindow.Style s)
	{
		style = s;
		if (window != null && window.IsCreateWindow) {
			window.SetStyle(style);
		}
	}

	public static InputResult GetInputResult()
	{
		return inputResult;
	}

	public static bool HasNextMessage()
	{
		return messageIndex < messageIds.Count - 1;
	}

	/// <summary>The messages left to show, the one shown now included.</summary>
	public static int GetRemainingMessage()
	{
		return messageIds.Count - messageIndex;
	}

	public static bool IsWindowClosed()
	{
		return !isOpen;
	}

	/// <summary>How many times the window has been opened with new messages (Open, MessageBox).</summary>
	public static int GetOpenCount()
	{
		return openCount;
	}

	/// <summary>True once taps have moved the window on to message index.</summary>
	public static bool IsMessageClick(int index)
	{
		return isOpen && messageIndex >= index && index > 0;
	}

	/// <summary>The window (null until Update has made it).</summary>
	public static MessageWindow GetWindow()
	{
		return window;
	}

	/// <summary>The message that writes into the window's text (for tags set by hand).</summary>
	public static CMessage GetCMessage()
	{
		return LabelMsgDic.GetMessage(window.MessageLabel);
	}

	public static void Close(bool isImmediate)
	{
		if (!isOpen) {
			return;
		}
		isOpen = false;
		isWaitWindow = false;
		if (window != null && window.IsCreateWindow) {
			window.Hide();
		}
		fadeColorChanger.Revert();
		if (closeDelegate != null) {
			CloseDelegate d = closeDelegate;
			closeDelegate = null;
			d();
		}
	}

	public static void SetCloseDelegate(CloseDelegate d)
	{
		closeDelegate = d;
	}

	/// <summary>The system sound played when Yes/No appear (-1: none).</summary>
	public static void SetOpenSelectorSe(int seId)
	{
		openSelectorSe = seId;
	}

	/// <summary>The window takes no press for the next frames.</summary>
	public static void StartLockInput(int frame)
	{
		if (window != null) {
			window.LockInput(frame);
		}
	}

	//-------------------------------------------------------------- message box
	public static bool MessageBox(int msgId, bool isFadeBg, MessageWindow.Style style, MessageWindow.Style lastStyle, MessageWindow.Position position, bool isContinue, bool isClearTag = true, bool isCloseWindow = true)
	{
		return MessageBox(new int[] { msgId }, isFadeBg, style, lastStyle, position, isContinue, isClearTag, isCloseWindow);
	}

	/// <summary>
	/// Called every frame: the first call shows msgIds[0], a tap moves on, and it returns true
	/// when the last message has been tapped or answered (or shown, in style Message). The answer
	/// stays in GetMessageBoxResult. isContinue keeps a window already open as it is;
	/// isClearTag forgets the tags at the end and isCloseWindow closes the window at the end.
	/// </summary>
	public static bool MessageBox(int[] msgIds, bool isFadeBg, MessageWindow.Style style, MessageWindow.Style lastStyle, MessageWindow.Position position, bool isContinue, bool isClearTag = true, bool isCloseWindow = true)
	{
		if (!isBoxActive) {
			isBoxActive = true;
			isBoxClearTag = isClearTag;
			isBoxCloseWindow = isCloseWindow;
			boxResult = InputResult.None;
			if (!(isContinue && isOpen)) {
				Close(true);
			}
			Start(msgIds, null, style, lastStyle, position, isFadeBg, false);
			return false;
		}

		MessageWindow.Style nowStyle = (messageIndex == messageIds.Count - 1 && lastStyle != MessageWindow.Style.None) ? lastStyle : style;
		bool isEnd;
		if (nowStyle == MessageWindow.Style.Message) {
			isEnd = messageIndex == messageIds.Count - 1 && !isWaitWindow;
		}
		else {
			isEnd = inputResult != InputResult.None;
		}
		if (!isEnd) {
			return false;
		}

		boxResult = inputResult;
		isBoxActive = false;
		// A last message in style Message is not waited on: it stays shown until the next opens.
		if (isBoxCloseWindow && nowStyle != MessageWindow.Style.Message) {
			Close(true);
		}
		if (isBoxClearTag) {
			ClearTag();
		}
		return true;
	}

	/// <summary>The same message box for one ready text (not a message id).</summary>
	public static bool MessageBox(string text, bool isFadeBg, MessageWindow.Style style, MessageWindow.Style lastStyle, MessageWindow.Position position, bool isContinue, bool isClearTag = true, bool isCloseWindow = true)
	{
		if (!isBoxActive) {
			isBoxActive = true;
			isBoxClearTag = isClearTag;
			isBoxCloseWindow = isCloseWindow;
			boxResult = InputResult.None;
			if (!(isContinue && isOpen)) {
				Close(true);
			}
			Start(new int[] { -1 }, new string[] { text }, style, lastStyle, position, isFadeBg, false);
			return false;
		}
		return MessageBox(new int[] { -1 }, isFadeBg, style, lastStyle, position, isContinue, isClearTag, isCloseWindow);
	}

	public static InputResult GetMessageBoxResult()
	{
		return boxResult;
	}

	//-------------------------------------------------------------- background
	/// <summary>
	/// Dims everything shown except the message window, through changer (the window's own when
	/// null, which Close reverts). isQuick: at once, not faded (both are at once here).
	/// </summary>
	public static void FadeBg(bool isQuick, ColorChanger changer = null)
	{
		if (changer == null) {
			changer = fadeColorChanger;
		}
		changer.ChangeBrightnessAutoSearch(ColorChangerSettings.DEFAULT_DARKNESS_RATE);
		if (window != null && window.IsCreateWindow) {
			changer.ChangeBrightness(window.windowInstance.GetComponentsInChildren<UIWidget>(true), 1f);
		}
	}

	/// <summary>Undoes changer's dimming, then dims again what is shown now.</summary>
	public static void FadeBgWithRevert(bool isQuick, ColorChanger changer = null)
	{
		Revert(changer);
		FadeBg(isQuick, changer);
	}

	public static void Revert(ColorChanger changer)
	{
		(changer ?? fadeColorChanger).Revert();
	}

	//-------------------------------------------------------------- showing
	static void Start(int[] ids, string[] texts, MessageWindow.Style s, MessageWindow.Style last, MessageWindow.Position pos, bool isFadeBg, bool autoClose)
	{
		messageIds.Clear();
		messageTexts.Clear();
		for (int i = 0; i < ids.Length; i++) {
			messageIds.Add(ids[i]);
			messageTexts.Add(texts == null ? null : texts[i]);
		}
		messageIndex = 0;
		openCount++;
		style = (ids.Length == 1 && last != MessageWindow.Style.None) ? last : s;
		lastStyle = last;
		position = pos;
		isAutoClose = autoClose;
		inputResult = InputResult.None;
		isOpen = true;
		if (isFadeBg) {
			FadeBg(false);
		}
		if (window != null && window.IsCreateWindow) {
			ShowMessage();
		}
		else {
			// The window is still being made: Update shows the message once it is.
			isWaitWindow = true;
		}
	}

	/// <summary>Shows the current message with the tags set so far.</summary>
	static void ShowMessage()
	{
		if (window == null || !window.IsCreateWindow) {
			isWaitWindow = true;
			return;
		}
		window.TakePress();
		window.SetStyle(style);
		window.Show(position);
		if (style == MessageWindow.Style.MessageWithSelect2 && openSelectorSe >= 0) {
			SystemSeCall.Play((SystemSeCall.SystemSeId)openSelectorSe);
		}

		UILabel label = window.MessageLabel;
		if (messageIndex >= messageIds.Count) {
			label.text = string.Empty;
			return;
		}
		CMessage message = LabelMsgDic.GetMessage(label);
		for (int i = 0; i < TAG_MAX; i++) {
			if (tagValue[i].HasValue) {
				message.SetValue(i, tagValue[i].Value, 0);
			}
			if (tagString[i] != null) {
				message.SetStr(i, tagString[i]);
			}
			if (tagItem[i].HasValue) {
				message.SetItemNo(i, tagItem[i].Value);
			}
		}
		if (messageIds[messageIndex] < 0) {
			// A ready text has its tags filled as a message's are.
			label.text = message.ReplaceTag(messageTexts[messageIndex]);
			return;
		}
		// At a counter (TalkMsgManager's place) the window finds the counter's talk first.
		message.SetBuff(GetTalkMsgTable());
		LabelMsgDic.SetText(label, messageIds[messageIndex]);
	}
}
