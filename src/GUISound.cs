/*
 * Routes UI sound requests to the system sound-effect player and handles one streaming ME at a
 * time. Setup gives the button and popup-list classes callbacks, and both callbacks end in
 * PlaySystemSe. PlayMe or PlayMeLimit opens and starts the stream and sets isMePlay. MonitorMe
 * must then be polled until it returns false: it closes the stream when playback stops or its time
 * limit runs out, and it clears the flag so the next PlayMe passes its assert.
 */
using UnityEngine;

public static class GUISound
{
	public static void Setup()
	{
		UIButtonSound.SetPlaySoundMethod(PlaySoundForUIButtonSound);
		UIPopupList.SetPlaySoundMethod(PlaySoundForUIPopupList);
	}

	/// <summary>
	/// SystemSeId乱発されるようなボタンふくめ、システムSEに関する一括発声
	/// </summary>
	/// <param name="seId">se_id</param>
	public static void PlaySystemSe(SystemSeCall.SystemSeId seId)
	{
		// DUMMY acts as a no-sound marker, so a button assigned it stays silent.
		if (seId != SystemSeCall.SystemSeId.DUMMY) {
			SystemSeCall.Play(seId);
		}
	}


	/// <summary>
	/// ME 再生指示
	/// </summary>
	public static void PlayMe(int meNo, bool bBlockInput=true)
	{
		// Only one ME may be active at a time, so MonitorMe must have seen the previous one finish
		// before this is called again.
		Debug.Assert(isMePlay == false);
		dq_sound.OpenStreamingMe(meNo, false);
		dq_sound.PlayStreamingMe(bBlockInput);
		isMePlay = true;
	}
	
	static bool isMePlay = false;
	
	public static bool IsPlayMe()
	{
		return isMePlay;
	}
	
	static float _fLimitTime;
	static float _fPlayStartTime;

	public static void PlayMeLimit(int meNo, float fLimitTime, bool bBlockInput=true)
	{
		_fLimitTime = fLimitTime;
		// Zero means the start time has not been captured yet; MonitorMe records it once the
		// stream reports open.
		_fPlayStartTime = 0.0f;
		PlayMe(meNo, bBlockInput);
	}

	/// <summary>
	/// ME 再生監視
	/// </summary>
	public static bool MonitorMe()
	{
		if (!isMePlay) {
			return false;
		}

		// Once playback has stopped, the stream is closed and the limit is cleared, so a later
		// plain PlayMe runs without a limit.
		if (!dq_sound.IsNowPlayingStreamingMe(-1)) {
			// 再生終了
			dq_sound.CloseStreamingMe();
			isMePlay = false;
			_fLimitTime = 0.0f;
			return false;
		}

		// With a limit of 3.0, early polls wait for the stream to open and record Time.time as the
		// start; once 3.0 seconds have passed since then, the stream is closed early. A limit of 0
		// never cuts playback short.
		if (_fLimitTime > 0.0f) {
			if (_fPlayStartTime == 0.0f) {
				// 再生開始待ち
				if (dq_sound.IsOpenStreamingMe())
					_fPlayStartTime = Time.time;
			} else if (Time.time - _fPlayStartTime >= _fLimitTime) {
				// 再生時間まで来たんで終了させる
				dq_sound.CloseStreamingMe();
				isMePlay = false;
				_fLimitTime = 0.0f;
				return false;
			}
		}

		// True means the ME is still playing and the caller should keep polling.
		return true;
	}
	
	static void PlaySoundForUIButtonSound(UIButtonSound btnSound)
	{
		PlaySystemSe(btnSound.seId);
	}
	
	static void PlaySoundForUIPopupList(SystemSeCall.SystemSeId seId)
	{
		PlaySystemSe(seId);
	}
}
