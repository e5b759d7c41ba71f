// Plain stand-in for the device's video player: it keeps the movie loaded, whether it plays, is
// paused or has finished, and its frame by the game clock (30 frames a second); nothing is shown
// or heard.
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays a movie of the data folder's movie/ folder. The movie's length comes from the movie file,
/// a placeholder text "frames N" (N frames at 30 a second); a missing one has no length, so it
/// ends at once.
/// </summary>
public class MovieControl
{
	public enum MOVIE_STATE
	{
		NOT_LOADED,
		LOADED,
		PLAYING,
		FINISHED,
	}

	public const string MOVIE_DIR = "movie/";
	public const float FRAME_RATE = 30f;

	string movieName;
	bool playSound;
	MOVIE_STATE state = MOVIE_STATE.NOT_LOADED;
	int length;
	float startTime;
	float pauseTime;
	bool paused;
	bool active = true;

	/// <summary>Asks for the movie (LoadStep reads it).</summary>
	public void Load(string movie_name, bool play_sound)
	{
		movieName = movie_name;
		playSound = play_sound;
		state = MOVIE_STATE.NOT_LOADED;
	}

	/// <summary>Reads the movie: it is then loaded.</summary>
	public void LoadStep()
	{
		FileBytePtr buff = new FileBytePtr();
		int size;
		length = 0;
		if (@file.LoadFile2(MOVIE_DIR + movieName, ref buff, out size)) {
			string[] words = Encoding.UTF8.GetString(buff.bytes, buff.pos, size).Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length >= 2 && words[0] == "frames") {
				length = int.Parse(words[1], CultureInfo.InvariantCulture);
			}
		}
		state = MOVIE_STATE.LOADED;
		Debug.Log("[movie] " + movieName + " loaded: " + length + " frames" + (playSound ? "" : ", no sound"));
	}

	public MOVIE_STATE GetState()
	{
		if (state == MOVIE_STATE.PLAYING && GetFrame() >= length) {
			state = MOVIE_STATE.FINISHED;
			Debug.Log("[movie] " + movieName + " finished");
		}
		return state;
	}

	/// <summary>The frame shown: the frames played since Play, pauses left out, up to the length.</summary>
	public int GetFrame()
	{
		return Mathf.Min((int)(GetTime() * FRAME_RATE), length);
	}

	/// <summary>Seconds played since Play, pauses left out.</summary>
	public double GetTime()
	{
		if (state != MOVIE_STATE.PLAYING && state != MOVIE_STATE.FINISHED) {
			return 0.0;
		}
		float now = paused ? pauseTime : Time.time;
		return now - startTime;
	}

	public void Play()
	{
		state = MOVIE_STATE.PLAYING;
		startTime = Time.time;
		paused = false;
		Debug.Log("[movie] " + movieName + " play");
	}

	public void Pause()
	{
		if (!paused) {
			paused = true;
			pauseTime = Time.time;
		}
	}

	/// <summary>Plays on from where it was paused.</summary>
	public void ReStart()
	{
		if (paused) {
			paused = false;
			startTime += Time.time - pauseTime;
		}
	}

	public bool IsPause()
	{
		return paused;
	}

	public void Stop()
	{
		if (state == MOVIE_STATE.PLAYING) {
			Debug.Log("[movie] " + movieName + " stop at frame " + GetFrame());
		}
		state = MOVIE_STATE.FINISHED;
	}

	public void UnLoad()
	{
		state = MOVIE_STATE.NOT_LOADED;
		length = 0;
	}

	/// <summary>Shows or hides the movie's picture.</summary>
	public void SetActive(bool visible)
	{
		active = visible;
	}
}
