/// <summary>
/// Volume fades of the scene's streamed music.
/// </summary>
public static class snd_strm
{
	const int FADE_FRAMES = 15;

	/// <summary>Brings the active music's volume back up.</summary>
	public static void VolFadeIn(dqCScene scene)
	{
		BGM_INFO info = scene.GetActiveBgmInfo();
		info.NowFadeBgmVol = 1f;
		scene.FadeInBGM(FADE_FRAMES);
	}

	/// <summary>Fades the active music out over frames frames.</summary>
	public static void VolFadeOut(dqCScene scene, int frames)
	{
		scene.FadeOutBGM(frames);
	}

	/// <summary>Brings the active music's volume back up over time seconds.</summary>
	public static void VolFadeIn(dqCScene scene, float time)
	{
		BGM_INFO info = scene.GetActiveBgmInfo();
		info.NowFadeBgmVol = 1f;
		scene.FadeInBGM(SecToFrames(time));
	}

	/// <summary>Fades the active music out over time seconds.</summary>
	public static void VolFadeOut(dqCScene scene, float time)
	{
		scene.FadeOutBGM(SecToFrames(time));
	}

	/// <summary>Seconds as frames of the running frame rate.</summary>
	static int SecToFrames(float time)
	{
		return GameDeltaFrame.TIMESPEED_ADJUSTRATE(UnityEngine.Mathf.RoundToInt(time * 30f));
	}

	/// <summary>True while the fade-out of the active music still runs.</summary>
	public static bool AfterFadeOutWait(dqCScene scene)
	{
		return scene.GetActiveBgmInfo().fadeFrames > 0;
	}

	/// <summary>True once the fade-out of the main scene's music has ended (the wait after it is over).</summary>
	public static bool AfterFadeOutWait()
	{
		return !AfterFadeOutWait(mloop.GetMainScene());
	}
}
