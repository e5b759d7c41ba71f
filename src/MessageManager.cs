/// <summary>
/// The game's message tables. A message file is text in the "@id" block form that
/// TextDataAnalyzer.AtMarkIndexFormat reads: a line "@60030" starts message 60030, the lines up to
/// the next "@" line are its text, and "@999" ends the file. The common messages of the interface
/// are read from their file when first asked for; the action descriptions likewise.
/// </summary>
public static class MessageManager
{
	const string COMMON_MSG_FILE = "message/common_message.txt";

	static CMsgString[] _commonMsg;
	static ActionDescMsg _actionDescMsg;

	/// <summary>The table of a message file read into buff.</summary>
	public static CMsgString[] SetBuff(byte[] buff)
	{
		string text = new BytePtr(buff).GetFileString(buff.Length);
		TextDataAnalyzer.AtMarkIndexFormat analyzer = new TextDataAnalyzer.AtMarkIndexFormat();
		bool ret = analyzer.Exec(text);
		Debug.Assert(ret);

		int num = analyzer.GetElementNum();
		CMsgString[] msgs = new CMsgString[num];
		for (int i = 0; i < num; i++) {
			TextDataAnalyzer.AtMarkIndexFormat.Element element = analyzer.GetElement(i);
			msgs[i] = new CMsgString(element.index, string.Join("\n", element.lines));
		}
		return msgs;
	}

	/// <summary>The common message table, read from its file on the first call.</summary>
	public static CMsgString[] GetCommonMsg()
	{
		if (_commonMsg == null) {
			FileBytePtr buff = (FileBytePtr)BytePtr.Null;
			int size;
			bool ret = lang_func.LoadFile2_Lang(COMMON_MSG_FILE, ref buff, out size);
			Debug.Assert(ret);
			_commonMsg = SetBuff(buff.bytes);
		}
		return _commonMsg;
	}

	/// <summary>
	/// The text of common message msgNo (null when the table has no such message); with trim, the
	/// line breaks at its ends are dropped, for a one-line label.
	/// </summary>
	public static string GetCommonMsgBody(int msgNo, bool trim = false)
	{
		string body = CMsgString.GetStr(GetCommonMsg(), msgNo);
		if (trim && body != null) {
			body = body.Trim('\r', '\n');
		}
		return body;
	}

	/// <summary>The description of an action, from the action description file read on the first call.</summary>
	public static string GetActionDescMsg(ACTION_LIST_E actionId)
	{
		if (_actionDescMsg == null) {
			_actionDescMsg = new ActionDescMsg();
			_actionDescMsg.Load();
		}
		return _actionDescMsg.GetString(actionId);
	}
}
