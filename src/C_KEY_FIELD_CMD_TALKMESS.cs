/// <summary>
/// The field menu's talk-message key: a message is shown, and when it ends the menu returns to a
/// key, or asks a TALKMES_RETKEY function where to go (it returns what the key handler returns).
/// </summary>
public class C_KEY_FIELD_CMD_TALKMESS
{
	public delegate int TALKMES_RETKEY(CMenuPartsGroupManager pPman);
}
