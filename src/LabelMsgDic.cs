/// <summary>
/// The label messages of the windows: one LabelMsgDictionary shared by every window's labels.
/// </summary>
public static class LabelMsgDic
{
	static LabelMsgDictionary _dictionary = new LabelMsgDictionary();

	public static CMessage AddLabel(UILabel label)
	{
		return _dictionary.AddLabel(label);
	}

	public static CMessage GetMessage(UILabel label)
	{
		return _dictionary.GetMessage(label);
	}

	public static void SetText(UILabel label, int msgId)
	{
		_dictionary.SetText(label, msgId);
	}
}
