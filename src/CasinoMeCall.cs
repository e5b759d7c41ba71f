/// <summary>
/// Plays a fanfare over the current background music and restores the music afterwards. Play fades
/// out and pauses the BGM, starts the streamed fanfare and sets mePlayed. Update must then be
/// called every frame so that Stop can run once the fanfare has ended.
/// </summary>
public class CasinoMeCall
{
	public static void Init()
	{
		CasinoMeCall.mePlayed = false;
	}

	public static void Play(CasinoMeCall.CasinoFanfareId fanfareId)
	{
		if (fanfareId == CasinoMeCall.CasinoFanfareId.DUMMY)
		{
			return;
		}
		// A new fanfare is ignored while one is still streaming, so fanfares never overlap.
		if (!dq_sound.IsNowPlayingStreamingMe(0))
		{
			dqCScene scene = dq_menu.GetCmdEnvInfo().GetScene();
			snd_strm.VolFadeOut(scene, 0.6f);
			scene.PauseBGM();
			dq_sound.OpenStreamingMe((int)fanfareId, false);
			dq_sound.WaitMe(0.8f);
			dq_sound.PlayStreamingMe(true);
			CasinoMeCall.mePlayed = true;
		}
	}

	public static void Update()
	{
		// Stop returns false while the fanfare is still playing. The flag stays set, and the check
		// repeats next frame until the BGM has been restored.
		if (CasinoMeCall.mePlayed && CasinoMeCall.Stop())
		{
			CasinoMeCall.mePlayed = false;
		}
	}

	public static bool Stop()
	{
		// Nothing is torn down while the fanfare is streaming. Once it has ended, the stream is
		// closed and the BGM is waited for, faded in, cued and replayed in that order.
		if (!dq_sound.IsNowPlayingStreamingMe(-1))
		{
			dqCScene scene = dq_menu.GetCmdEnvInfo().GetScene();
			dq_sound.CloseStreamingMe();
			scene.WaitBGM(0.5f);
			snd_strm.VolFadeIn(scene, 0.5f);
			scene.CueingBGM();
			scene.PlayBGM(0, -1);
			file.ClearReadBG();
			return true;
		}
		return false;
	}

	private static bool mePlayed = false;

	public enum CasinoFanfareId
	{
		CASINO_FANFARE_SML = 58,
		CASINO_FANFARE_MID,
		CASINO_FANFARE_BIG,
		DUMMY = -1
	}
}
