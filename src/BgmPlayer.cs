/*
 * Loops a background track between two sample positions. Start plays the AudioSource once, and
 * each frame Update moves playback back from the end point to the start point.
 */
using UnityEngine;

[AddComponentMenu("touch/Sound/BgmPlayer")]
public class BgmPlayer : MonoBehaviour
{
	public BgmPlayer()
	{
	}

	private void Start()
	{
		this.bgm.Play();
	}

	private void Update()
	{
		// A loopEndPoint of 0 or less turns looping off, so the clip simply plays on.
		if (this.loopEndPoint > 0 && this.bgm.timeSamples >= this.loopEndPoint)
		{
			// Subtracting the loop length keeps any overshoot past the end point. For example,
			// with start 1000, end 5000 and playback at 5200, playback moves to 1200.
			this.bgm.timeSamples -= this.loopEndPoint - this.loopStartPoint;
		}
	}

	public AudioSource bgm;

	public int loopStartPoint;

	public int loopEndPoint;
}
