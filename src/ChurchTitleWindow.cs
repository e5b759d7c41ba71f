/*
 * Title window that shows a common message, looked up by id, when opened.
 */
using System.Runtime.CompilerServices;
public class ChurchTitleWindow : ChurchDelayWindow
{
	public ChurchTitleWindow()
	{
	}
	
	// メッセージをセットして開始
	public override bool Open( int msgId )
	{
		// The int parameter is a message id, not a tween index; the base open always uses tween 1.
		string msg = MessageManager.GetCommonMsgBody( msgId, true);
		windowPrefabTag.textList[0].text = msg;
		windowPrefabTag.textList[0].messageId = msgId;
		
		return base.Open(1);
	}
}
