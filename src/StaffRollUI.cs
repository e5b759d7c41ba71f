using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The staff roll over the ending movie (view NGUI/Field/Ending/StaffRollUI): its rows show the
/// lines of staff roll n (the data file event/text/staffroll_n.txt in the language's version, one
/// name a line), moving up one line every LINE_FRAMES frames of the movie it was started with.
/// The movie's tags open it (FieldGUIManager.OpenStaffRoll) and start it; pausing the movie holds
/// it, and the end of the movie takes it away.
/// </summary>
public class StaffRollUI : MonoBehaviour
{
	public const string STAFF_ROLL_FILE = "event/text/staffroll_{0}.txt";
	/// <summary>Movie frames a line takes to move up one row.</summary>
	public const int LINE_FRAMES = 30;

	/// <summary>The rows, top first.</summary>
	public UILabel[] rows = new UILabel[0];

	static StaffRollUI instance;

	List<string> lines = new List<string>();
	CMovie movie;
	int startFrame;
	int pausedFrame;
	bool isPaused;
	int top;

	void Awake()
	{
		instance = this;
		Show();
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>Starts staff roll number in time with movie (from the movie's frame now).</summary>
	public static void StartStaffRoll(int number, CMovie movie)
	{
		if (instance == null) {
			Debug.LogWarning("StaffRollUI: not open");
			return;
		}
		instance.lines.Clear();
		FileBytePtr buff = new FileBytePtr();
		int size;
		if (lang_func.LoadFile2_Lang(string.Format(STAFF_ROLL_FILE, number), ref buff, out size)) {
			foreach (string line in Encoding.UTF8.GetString(buff.bytes, buff.pos, size).Split('\n')) {
				instance.lines.Add(line.TrimEnd('\r'));
			}
		}
		instance.movie = movie;
		instance.isPaused = false;
		Debug.Log("[staffroll] " + number + ": " + instance.lines.Count + " lines");
	}

	/// <summary>Puts the roll back to its first line, counted from the movie's frame now.</summary>
	public static void ToFirstStaffRoll()
	{
		if (instance == null || instance.movie == null) {
			return;
		}
		instance.startFrame = instance.movie.GetNowFrame();
		instance.top = 0;
		instance.Show();
	}

	public static void PauseStaffRoll()
	{
		if (instance != null && instance.movie != null && !instance.isPaused) {
			instance.isPaused = true;
			instance.pausedFrame = instance.movie.GetNowFrame();
		}
	}

	/// <summary>Moves on from where it was paused.</summary>
	public static void RestartStaffRoll()
	{
		if (instance != null && instance.movie != null && instance.isPaused) {
			instance.isPaused = false;
			instance.startFrame += instance.movie.GetNowFrame() - instance.pausedFrame;
		}
	}

	/// <summary>Ends the roll and takes its view away.</summary>
	public static void QuitStaffRoll()
	{
		if (instance == null) {
			return;
		}
		instance.movie = null;
		Destroy(instance.gameObject);
		instance = null;
	}

	void Update()
	{
		if (movie == null || isPaused) {
			return;
		}
		int line = (movie.GetNowFrame() - startFrame) / LINE_FRAMES;
		if (line != top) {
			top = line;
			Show();
		}
	}

	/// <summary>Row i shows line top + i (nothing past the last line).</summary>
	void Show()
	{
		for (int i = 0; i < rows.Length; i++) {
			int n = top + i;
			rows[i].text = (n >= 0 && n < lines.Count) ? lines[n] : string.Empty;
		}
	}
}
