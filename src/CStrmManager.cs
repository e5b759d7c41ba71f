// Plain stand-in for the original engine's stream manager (voices and streamed sounds): it keeps what each stream handle has open and whether it plays; nothing is played.
using UnityEngine;

/// <summary>
/// Streamed sounds by handle: a stream is opened from a file, played, and runs until closed (a
/// looping one) or for its length (voices are art: a placeholder one ends as it starts).
/// </summary>
public class CStrmManager
{
	class Stream
	{
		public string file;
		public bool loop;
		public bool playing;
		public float volume;
	}

	Stream[] streams = new Stream[16];

	public static implicit operator bool(CStrmManager man)
	{
		return !ReferenceEquals(man, null);
	}

	public void OpenStrm(eSTRMHDL_ID id, string file, bool loop)
	{
		Stream s = new Stream();
		s.file = file;
		s.loop = loop;
		streams[(int)id] = s;
		Debug.Log("[strm] open " + id + " " + file);
	}

	public void PlayStrm(eSTRMHDL_ID id, float volume)
	{
		Stream s = streams[(int)id];
		if (s != null) {
			s.playing = true;
			s.volume = volume;
		}
	}

	public void CloseStrm(eSTRMHDL_ID id)
	{
		streams[(int)id] = null;
	}

	public bool IsPlayStrm(eSTRMHDL_ID id)
	{
		Stream s = streams[(int)id];
		return s != null && s.playing;
	}

	/// <summary>Ends the streams that are not looping once they have played (a placeholder voice has no length).</summary>
	public void Step()
	{
		foreach (Stream s in streams) {
			if (s != null && s.playing && !s.loop) {
				s.playing = false;
			}
		}
	}
}
