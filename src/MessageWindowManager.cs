/// <summary>
/// The main message window of the game: its control (Controller), which the messages of the
/// scenes and movies write into, over the window MessageWindowUtility drives.
/// </summary>
public class MessageWindowManager
{
	static MessageWindowManager _instance;

	MessageWindowControl _controller = new MessageWindowControl();

	/// <summary>Starts with a closed window (done at the game's start).</summary>
	public static void Init()
	{
		_instance = null;
	}

	public static MessageWindowManager Instance
	{
		get
		{
			if (_instance == null) {
				_instance = new MessageWindowManager();
			}
			return _instance;
		}
	}

	public MessageWindowControl Controller
	{
		get { return _controller; }
	}

	/// <summary>True while the message window is open.</summary>
	public static bool IsOpened()
	{
		return !MessageWindowUtility.IsWindowClosed();
	}
}
