/// <summary>
/// The application's main event state: whether the message windows are forced shut (mesExit 1),
/// in which case scripts see every message window as just opened.
/// </summary>
public class AppMainEvent
{
	public int mesExit;
}
