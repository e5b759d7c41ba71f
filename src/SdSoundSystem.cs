/*
 * Wraps a native sound library through P/Invoke. Initialize starts the library and its timers.
 * Sound banks are kept in two parallel arrays of 363 slots, where a bank ID of 0 marks a free slot
 * and each bank's bytes live in unmanaged memory until the bank is unregistered. CreateSound and
 * LoadSound fill a slot, BGMStart and SEStart create and start sound instances, and ClearBank
 * frees one slot. OnApplicationQuit stops every sound, frees all banks and terminates the library.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

public class SdSoundSystem : MonoBehaviour
{
	[DllImport("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_SetPause(int soundID, int pauseOn, int transTimeMSec);

	[DllImport("sdlib_android")]
	private static extern void SdSoundSystem_SoundCtrl_SetRandomPitch(int soundID, float higherPitch, float lowerPitch, int transTimeMSec);

	[DllImport("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_SetVolume(int soundID, float volume, int transTimeMSec);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_Resume();

	[DllImport("sdlib_android")]
	public static extern int SdSoundSystem_SoundCtrl_Start(int soundID, int offsetTimeMSec);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_SoundCtrl_StartFadeIn(int soundID, int transTimeMSec, float initVolume, float targetVolume, int offsetTimeMSec);

	[DllImport("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_Stop(int soundID, int transTimeMSec);

	[DllImport("sdlib_android")]
	private static extern void SdSoundSystem_StopAllSounds(int transTimeMSec);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_Suspend();

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_AddData(IntPtr scdBin);

	[DllImport("sdlib_android")]
	public static extern int SdSoundSystem_CreateSound(int bankID, int soundIndex);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_Initialize(string strConfig);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_RemoveData(int bankID);

	[DllImport("sdlib_android")]
	private static extern void SdSoundSystem_StartTimerMSEC(int intervalTimeMSec, int priority);

	[DllImport("sdlib_android")]
	private static extern void SdSoundSystem_StartTimerVSYNC(int intervalTimeMSec, int priority);

	[DllImport("sdlib_android")]
	private static extern void SdSoundSystem_Terminate();

	[DllImport("sdlib_android")]
	public static extern float SdSoundSystem_SoundCtrl_GetVolume(int soundID);

	[DllImport("sdlib_android")]
	public static extern int SdSoundSystem_SoundCtrl_IsExist(int soundID);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_SoundCtrl_IsPaused(int soundID);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_SoundCtrl_GetPlayTime(int soundID);

	[DllImport("sdlib_android")]
	private static extern int SdSoundSystem_SoundCtrl_GetElapsedPlaybackTime(int soundID);

	public bool Initialize()
	{
		// Calling this again after success is a no-op that still reports true.
		if (this.isInitialized)
		{
			DebugDefs.SoundLog("SdSoundSystemの初期化はすでに終わっています。");
			return true;
		}
		if (SdSoundSystem.SdSoundSystem_Initialize(string.Empty) >= 0)
		{
			// The timer interval is one frame in milliseconds. A target of 60 fps gives 1000/60 =
			// 16 ms. With no target set, the last frame time is used, so a deltaTime of 0.02 gives
			// 20 ms.
			int msec = 0;
			if (Application.targetFrameRate > 0)
			{
				msec = 1000 / Application.targetFrameRate;
			}
			else
			{
				msec = (int)(Time.deltaTime * 1000f);
			}
			int priority = -1;
			SdSoundSystem.SdSoundSystem_StartTimerMSEC(msec, priority);
			SdSoundSystem.SdSoundSystem_StartTimerVSYNC(msec, priority);
			this.isInitialized = true;
			// All slots start free, with bank ID 0 and no buffer, which is how the slot searches
			// below find room.
			for (int i = 0; i < 363; i++)
			{
				this.m_bankIDs[i] = 0;
				this.m_scdBins[i] = IntPtr.Zero;
			}
			return true;
		}
		DebugDefs.SoundLogError("SdSoundSystemの初期化に失敗しました。");
		return false;
	}

	public void OnApplicationQuit()
	{
		// Sounds are stopped before their banks are removed, and the library is terminated last.
		SdSoundSystem.SdSoundSystem_StopAllSounds(0);
		this.UnregisterBankAll();
		this.FinalizePlugin();
	}

	public void OnApplicationPause(bool pause)
	{
		if (!this.isInitialized)
		{
			return;
		}
		// A BGM instance that no longer exists is dropped so that a stale ID is not kept across
		// suspend and resume.
		if (SdSoundSystem.SdSoundSystem_SoundCtrl_IsExist(this.playingBGMSoundID) == 0)
		{
			this.playingBGMSoundID = -1;
		}
		if (pause)
		{
			SdSoundSystem.SdSoundSystem_Suspend();
		}
		else
		{
			SdSoundSystem.SdSoundSystem_Resume();
		}
	}

	/// <summary>
	/// isInitialized is cleared here, so a later Initialize call starts the library again.
	/// </summary>
	private void FinalizePlugin()
	{
		if (!this.isInitialized)
		{
			return;
		}
		SdSoundSystem.SdSoundSystem_Terminate();
		this.isInitialized = false;
	}

	private void RegisterBank(string filePath, ref IntPtr scdBin, ref int bankID)
	{
		// Resources.Load is given the path without an extension. A missing or non-text asset
		// becomes null, and the TextAsset overload then returns without touching the slot.
		TextAsset asset = Resources.Load(filePath) as TextAsset;
		this.RegisterBank(asset, ref scdBin, ref bankID);
	}

	private void RegisterBank(UnityEngine.Object asset, ref IntPtr scdBin, ref int bankID)
	{
		// An object that is not a TextAsset becomes null here and is skipped.
		TextAsset asset2 = asset as TextAsset;
		this.RegisterBank(asset2, ref scdBin, ref bankID);
	}

	private void RegisterBank(TextAsset asset, ref IntPtr scdBin, ref int bankID)
	{
		// On a null asset both ref values keep their old contents, so the slot stays free.
		if (null == asset)
		{
			return;
		}
		byte[] asset2 = asset.bytes;
		this.RegisterBank(asset2, ref scdBin, ref bankID);
	}

	private void RegisterBank(byte[] asset, ref IntPtr scdBin, ref int bankID)
	{
		// The bytes are copied into unmanaged memory. The pointer is stored in the slot so that
		// UnregisterBank can free it later with FreeHGlobal.
		IntPtr intPtr = Marshal.AllocHGlobal(asset.Length);
		Marshal.Copy(asset, 0, intPtr, asset.Length);
		int num = SdSoundSystem.SdSoundSystem_AddData(intPtr);
		scdBin = intPtr;
		bankID = num;
	}

	private void UnregisterBank(ref int bankId, ref IntPtr scdBin)
	{
		// Both values are reset to their empty states, so a second call on the same slot does
		// nothing. UnregisterBankAll relies on this when it sweeps every slot.
		if (bankId != 0)
		{
			SdSoundSystem.SdSoundSystem_RemoveData(bankId);
			bankId = 0;
		}
		if (IntPtr.Zero != scdBin)
		{
			Marshal.FreeHGlobal(scdBin);
			scdBin = IntPtr.Zero;
		}
	}

	public int CreateSound(string fileName, out int bankID)
	{
		int num = 0;
		// Finds the first free slot, which is the first whose bank ID is 0.
		for (int i = 0; i < 363; i++)
		{
			if (this.m_bankIDs[i] == 0)
			{
				num = i;
				break;
			}
		}
		// Only the base file name is kept. For example, "Music/bgm01.wav" becomes
		// "Sound/bgm01.android.akb".
		string filePath = "Sound/" + Path.GetFileNameWithoutExtension(fileName) + ".android.akb";
		this.RegisterBank(filePath, ref this.m_scdBins[num], ref this.m_bankIDs[num]);
		bankID = this.m_bankIDs[num];
		// The returned value is a sound instance ID for entry 0 of the new bank. The bank ID is
		// also handed back so the caller can later free it with ClearBank.
		return SdSoundSystem.SdSoundSystem_CreateSound(this.m_bankIDs[num], 0);
	}

	public int CreateSound(UnityEngine.Object asset, out int bankID)
	{
		int num = 0;
		for (int i = 0; i < 363; i++)
		{
			if (this.m_bankIDs[i] == 0)
			{
				num = i;
				break;
			}
		}
		this.RegisterBank(asset, ref this.m_scdBins[num], ref this.m_bankIDs[num]);
		bankID = this.m_bankIDs[num];
		return SdSoundSystem.SdSoundSystem_CreateSound(this.m_bankIDs[num], 0);
	}

	public int CreateSound(byte[] asset, out int bankID)
	{
		int num = 0;
		for (int i = 0; i < 363; i++)
		{
			if (this.m_bankIDs[i] == 0)
			{
				num = i;
				break;
			}
		}
		this.RegisterBank(asset, ref this.m_scdBins[num], ref this.m_bankIDs[num]);
		bankID = this.m_bankIDs[num];
		return SdSoundSystem.SdSoundSystem_CreateSound(this.m_bankIDs[num], 0);
	}

	/// <summary>
	/// Registers a bank without creating a sound instance, and returns the bank ID for later
	/// CreateSound calls in the native library or for ClearBank.
	/// </summary>
	public int LoadSound(UnityEngine.Object asset)
	{
		int num = 0;
		for (int i = 0; i < 363; i++)
		{
			if (this.m_bankIDs[i] == 0)
			{
				num = i;
				break;
			}
		}
		this.RegisterBank(asset, ref this.m_scdBins[num], ref this.m_bankIDs[num]);
		return this.m_bankIDs[num];
	}

	public int LoadSound(byte[] asset)
	{
		int num = 0;
		for (int i = 0; i < 363; i++)
		{
			if (this.m_bankIDs[i] == 0)
			{
				num = i;
				break;
			}
		}
		this.RegisterBank(asset, ref this.m_scdBins[num], ref this.m_bankIDs[num]);
		return this.m_bankIDs[num];
	}

	public void ClearBank(int bankId)
	{
		// Bank ID 0 means "no bank", so there is nothing to free.
		if (bankId == 0)
		{
			return;
		}
		for (int i = 0; i < 363; i++)
		{
			if (bankId == this.m_bankIDs[i])
			{
				this.UnregisterBank(ref this.m_bankIDs[i], ref this.m_scdBins[i]);
				return;
			}
		}
		// Reached when no slot holds this ID, for example after the bank has already been cleared.
		DebugDefs.SoundLogWarning("ClearBankで解放されないID：" + bankId);
	}

	private void UnregisterBankAll()
	{
		for (int i = 0; i < 363; i++)
		{
			this.UnregisterBank(ref this.m_bankIDs[i], ref this.m_scdBins[i]);
		}
	}

	public void BGMStart(ref AudioCfgInfo bgminfo, float vol, bool create)
	{
		// A new instance is made when the caller asks for one or the old one has gone. Otherwise
		// the existing instance is reused, together with its paused state.
		if (create || SdSoundSystem.SdSoundSystem_SoundCtrl_IsExist(bgminfo.soundID) == 0)
		{
			bgminfo.soundID = SdSoundSystem.SdSoundSystem_CreateSound(bgminfo.bankID, 0);
		}
		SdSoundSystem.SdSoundSystem_SoundCtrl_SetVolume(bgminfo.soundID, vol, 0);
		// A paused BGM is unpaused so it continues from where it stopped. Only a BGM that is not
		// paused is started.
		if (SdSoundSystem.SdSoundSystem_SoundCtrl_IsPaused(bgminfo.soundID) != 0)
		{
			SdSoundSystem.SdSoundSystem_SoundCtrl_SetPause(bgminfo.soundID, 0, 0);
		}
		else
		{
			SdSoundSystem.SdSoundSystem_SoundCtrl_Start(bgminfo.soundID, 0);
		}
		// This ID is remembered so that OnApplicationPause can check whether the BGM still exists.
		this.playingBGMSoundID = bgminfo.soundID;
	}

	public void SEStart(ref sndSeInfo seinfo, SND_PORT port)
	{
		this.SEStart(ref seinfo, seinfo.bankID, port);
	}

	public void SEStart(ref sndSeInfo seinfo, int bankId, SND_PORT port)
	{
		// Every call creates a fresh instance, so repeated effects can overlap.
		seinfo.soundID = SdSoundSystem.SdSoundSystem_CreateSound(bankId, 0);
		if (seinfo.randomPitch != 0)
		{
			SdSoundSystem.SdSoundSystem_SoundCtrl_SetRandomPitch(seinfo.soundID, seinfo.pitchUpper, seinfo.pitchLower, 0);
		}
		// Volume is the product of the effect, port default and port setting volumes. For example,
		// 0.5 × 1.0 × 0.8 gives 0.4.
		SdSoundSystem.SdSoundSystem_SoundCtrl_SetVolume(seinfo.soundID, seinfo.vol * snd_mngr.sndGetDefPortVol(port) * dq_sound.GetSEPortVolume(port), 0);
		SdSoundSystem.SdSoundSystem_SoundCtrl_Start(seinfo.soundID, 0);
	}

	public void FadeOutSE(sndSeInfo seinfo, int timeMSec)
	{
		// Ramps the volume to 0 over timeMSec milliseconds. The instance itself is not stopped
		// here.
		SdSoundSystem.SdSoundSystem_SoundCtrl_SetVolume(seinfo.soundID, 0f, timeMSec);
	}

	public void FadeOutSE(sndSeInfo seinfo, float time)
	{
		// Seconds are converted to milliseconds and truncated, so 0.25 becomes 250.
		this.FadeOutSE(seinfo, (int)(time * 1000f));
	}

	public void FadeOutSE(sndSeInfo seinfo)
	{
		this.FadeOutSE(seinfo, (int)(seinfo.fadeOutTime * 1000f));
	}

	public int GetPlayTime(int soundId)
	{
		if (SdSoundSystem.SdSoundSystem_SoundCtrl_IsExist(soundId) == 0)
		{
			// -1 matches INVALID_SOUND_ID and signals that the sound no longer exists.
			return -1;
		}
		return SdSoundSystem.SdSoundSystem_SoundCtrl_GetPlayTime(soundId);
	}

	public int GetElapsedPlaybackTime(int soundId)
	{
		if (SdSoundSystem.SdSoundSystem_SoundCtrl_IsExist(soundId) == 0)
		{
			return -1;
		}
		return SdSoundSystem.SdSoundSystem_SoundCtrl_GetElapsedPlaybackTime(soundId);
	}

	public const int INVALID_BANK_ID = 0;

	public const int INVALID_SOUND_ID = -1;

	public const int LOAD_SOUND_DATA_MAX = 363;

	private bool isInitialized;

	/// <summary>
	/// This array runs parallel to m_bankIDs, and index i holds the unmanaged buffer for the bank
	/// in slot i.
	/// </summary>
	private IntPtr[] m_scdBins = new IntPtr[363];

	private int[] m_bankIDs = new int[363];

	/// <summary>
	/// Holds -1 when no BGM instance is known.
	/// </summary>
	private int playingBGMSoundID = -1;
}
