using UnityEngine;

/// <summary>
/// The game's sound layer over the sound manager: the system sound bank, port volumes from the
/// system save, and the streamed music effects (ME, short jingles) that play one at a time.
/// </summary>
public static class dq_sound
{
	const string SYSTEM_BANK = "snd2/sys/system.snd";

	static SND_ID _systemSndID = SND_ID.NONE;
	static SdSoundSystem _system;
	static float[] _portVolume = { 1.0f, 1.0f, 1.0f, 1.0f };

	static int _meNo = -1;
	static int _meSoundID = SdSoundSystem.INVALID_SOUND_ID;
	static int _meBankID = SdSoundSystem.INVALID_BANK_ID;
	static float _meWait;
	static float _meStart = -1.0f;
	static bool _meBlockInput;

	/// <summary>Loads the system bank and applies the saved volumes (done once at start).</summary>
	public static void Init(SdSoundSystem system)
	{
		_system = system;
		snd_mngr.Init(system);
		FileBytePtr info = new FileBytePtr();
		if (@file.LoadFile2(SYSTEM_BANK, ref info)) {
			_systemSndID = snd_mngr.sndLoadSound(SND_PORT.SYSTEM, info);
		}
		SoundPortVolUpdate();
	}

	public static SND_ID GetSystemSndID()
	{
		return _systemSndID;
	}

	public static void SystemSePlay(int seNo)
	{
		snd_mngr.sndSePlay(_systemSndID, seNo, 0);
	}

	/// <summary>Takes the effect volume of the system save for every port.</summary>
	public static void SoundPortVolUpdate()
	{
		SvSoundOption option = dq_main.SystemSaveData.SoundOption;
		for (int i = 0; i < _portVolume.Length; i++) {
			_portVolume[i] = (float)option.seVolume / SvSoundOption.VOLUME_MAX;
		}
	}

	public static float GetSEPortVolume(SND_PORT port)
	{
		return _portVolume[(int)port];
	}

	/// <summary>Opens an ME; it starts with PlayStreamingMe. An ME already open is closed first.</summary>
	public static void OpenStreamingMe(int meNo, bool flag)
	{
		CloseStreamingMe();
		_meNo = meNo;
		_meWait = 0.0f;
		_meStart = -1.0f;
		if (_system != null) {
			_meSoundID = _system.CreateSound(string.Format("ME_{0:D3}", meNo), out _meBankID);
		}
		Debug.Log("[sound] open ME " + meNo);
	}

	/// <summary>Delays the start of the open ME by some seconds.</summary>
	public static void WaitMe(float seconds)
	{
		_meWait = seconds;
	}

	public static void PlayStreamingMe(bool blockInput)
	{
		if (_meNo < 0) {
			return;
		}
		_meStart = Time.time + _meWait;
		_meBlockInput = blockInput;
		if (blockInput) {
			UICamera.SystemLockInput(UICamera.SystemBlock.Me);
		}
		if (_system != null && _meSoundID != SdSoundSystem.INVALID_SOUND_ID) {
			SdSoundSystem.SdSoundSystem_SoundCtrl_SetVolume(_meSoundID, (float)dq_main.SystemSaveData.SoundOption.bgmVolume / SvSoundOption.VOLUME_MAX, 0);
			SdSoundSystem.SdSoundSystem_SoundCtrl_Start(_meSoundID, 0);
		}
		Debug.Log("[sound] play ME " + _meNo);
	}

	public static bool IsOpenStreamingMe()
	{
		return _meNo >= 0 && _meStart >= 0.0f && Time.time >= _meStart;
	}

	/// <summary>
	/// True while an ME waits to start or plays; it plays for the length of its sound (the sound
	/// banks are art, so a placeholder ME ends as it starts).
	/// </summary>
	public static bool IsNowPlayingStreamingMe(int channel = -1)
	{
		if (_meNo < 0 || _meStart < 0.0f) {
			return false;
		}
		float length = 0.0f;
		if (_system != null && _meSoundID != SdSoundSystem.INVALID_SOUND_ID) {
			length = Mathf.Max(0, _system.GetPlayTime(_meSoundID)) / 1000.0f;
		}
		return Time.time < _meStart + length;
	}

	public static void CloseStreamingMe()
	{
		if (_meNo < 0) {
			return;
		}
		if (_system != null && _meSoundID != SdSoundSystem.INVALID_SOUND_ID) {
			SdSoundSystem.SdSoundSystem_SoundCtrl_Stop(_meSoundID, 0);
			_system.ClearBank(_meBankID);
		}
		if (_meBlockInput) {
			UICamera.SystemUnlockInput(UICamera.SystemBlock.Me);
		}
		Debug.Log("[sound] close ME " + _meNo);
		_meNo = -1;
		_meSoundID = SdSoundSystem.INVALID_SOUND_ID;
		_meBankID = SdSoundSystem.INVALID_BANK_ID;
		_meStart = -1.0f;
		_meBlockInput = false;
	}

	static bool _loadSoundThread;

	/// <summary>Plays the open ME, holding the input while it plays.</summary>
	public static void PlayStreamingMe()
	{
		PlayStreamingMe(true);
	}

	/// <summary>Waits for the ME's stream to be ready (it is at once here).</summary>
	public static void SyncStreamingMe()
	{
	}

	/// <summary>Starts the loading of the battle's sound banks in the background.</summary>
	public static void InitSoundTranslateThread()
	{
		_loadSoundThread = true;
	}

	public static void DeleteLoadSoundThread()
	{
		_loadSoundThread = false;
	}

	/// <summary>True while sound banks are still loading (the banks load at once here).</summary>
	public static bool LoadSoundSync(bool force)
	{
		return false;
	}

	// ---- The curse jingle (a cursed item is put on, or will not come off) ----

	/// <summary>The ME of the curse.</summary>
	public const int CURSE_ME_NO = 24;

	static bool _curseMePlaying;
	static int[] _curseMeValue = new int[2];

	/// <summary>
	/// Keeps a value for when the curse jingle ends (the menus keep the message in slot 0 and the
	/// item in slot 1).
	/// </summary>
	public static void SetCurseMeValue(int slot, int value)
	{
		_curseMeValue[slot] = value;
	}

	public static int GetCurseMeValue(int slot)
	{
		return _curseMeValue[slot];
	}

	/// <summary>Starts the curse jingle (the input is held while it plays).</summary>
	public static void CurseMePlay(dqCScene scene)
	{
		OpenStreamingMe(CURSE_ME_NO, false);
		PlayStreamingMe(true);
		_curseMePlaying = true;
	}

	/// <summary>True from CurseMePlay until CurseMeEnd.</summary>
	public static bool CurseSePlaying()
	{
		return _curseMePlaying;
	}

	/// <summary>True while the curse jingle still sounds.</summary>
	public static bool CurseSePlayNow(dqCScene scene)
	{
		return _curseMePlaying && IsNowPlayingStreamingMe();
	}

	public static void CurseMeEnd(dqCScene scene)
	{
		CloseStreamingMe();
		_curseMePlaying = false;
	}
}
