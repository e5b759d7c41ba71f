using System.Collections.Generic;

/// <summary>
/// Messages shown in labels: each label added gets a message of its own over the common messages,
/// which writes into the label, so the label can show a message by its id with its tags filled.
/// </summary>
public class LabelMsgDictionary
{
	Dictionary<UILabel, CMessage> _messages = new Dictionary<UILabel, CMessage>();

	/// <summary>Gives the label a new message of its own and returns it.</summary>
	public CMessage AddLabel(UILabel label)
	{
		CMessage message = new CMessage(new LabelMessageControl(label));
		message.SetBuff(MessageManager.GetCommonMsg());
		_messages[label] = message;
		return message;
	}

	/// <summary>The label's message; a label not added yet is added.</summary>
	public CMessage GetMessage(UILabel label)
	{
		CMessage message;
		if (!_messages.TryGetValue(label, out message)) {
			message = AddLabel(label);
		}
		return message;
	}

	/// <summary>Shows common message msgId in the label.</summary>
	public void SetText(UILabel label, int msgId)
	{
		label.messageId = msgId;
		GetMessage(label).MakeMesWin(msgId);
	}

	/// <summary>Shows in each label added the message its view names (its messageId), if any.</summary>
	public void SetTextAuto()
	{
		foreach (KeyValuePair<UILabel, CMessage> pair in _messages) {
			if (pair.Key.messageId >= 0) {
				pair.Value.MakeMesWin(pair.Key.messageId);
			}
		}
	}
}
