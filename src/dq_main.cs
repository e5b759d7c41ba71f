/// <summary>
/// The game's state: the save data in play and the system save.
/// </summary>
public static class dq_main
{
	static CDqSaveData _saveData = new CDqSaveData();
	static CSystemSaveData _systemSaveData = new CSystemSaveData();

	public static CDqSaveData SaveData
	{
		get { return _saveData; }
	}

	public static CSystemSaveData SystemSaveData
	{
		get { return _systemSaveData; }
	}

	// ---- Background reads and streaming timing ----

	static eDQ_STRM_TIMING_MODE _strmTimingMode = eDQ_STRM_TIMING_MODE.DQ_STRM_TIMING_MODE_DEF;
	static bool _checkReadTiming = true;
	static float _strmTiming = 0.25f;
	static CEffectScriptMan _footEffect = new CEffectScriptMan();
	static mgCStack[] _sndTempStack = { new mgCStack(), new mgCStack() };

	/// <summary>Does the next background read; true when it was the last one queued.</summary>
	public static bool dqReadBG()
	{
		return @file.ReadBGStep();
	}

	/// <summary>True while background reads are still to be done.</summary>
	public static bool dqReadBGSync()
	{
		return @file.IsReadBGBusy();
	}

	/// <summary>Sets when streamed reads may run (the battle's way in and out has its own timing).</summary>
	public static void ChangeReadStreamingTiming(dqCScene scene, eDQ_STRM_TIMING_MODE mode)
	{
		_strmTimingMode = mode;
	}

	public static eDQ_STRM_TIMING_MODE GetReadStreamingTiming()
	{
		return _strmTimingMode;
	}

	public static void SetCheckReadTimingFlag(bool is_on)
	{
		_checkReadTiming = is_on;
	}

	/// <summary>Sets the share of each frame given to streamed reads.</summary>
	public static void gChangeStrmTiming(float rate)
	{
		_strmTiming = rate;
	}

	/// <summary>The effect script of the party's footsteps.</summary>
	public static CEffectScriptMan GetDqFootEffect()
	{
		return _footEffect;
	}

	/// <summary>A work stack of the sound layer (0 or 1).</summary>
	public static mgCStack GetSndTempStack(int id)
	{
		return _sndTempStack[id];
	}

	// ---- Events and the field (what the event script commands ask of the game) ----

	static CEventBoot _evBoot = new CEventBoot();
	static int _prohibitCmdFrame;

	/// <summary>Starts with no event booted (done at the game's start).</summary>
	public static void Init()
	{
		_evBoot = new CEventBoot();
	}

	/// <summary>The boot of event scripts.</summary>
	public static CEventBoot EvBoot
	{
		get { return _evBoot; }
	}

	/// <summary>The dark wolf has been booted on the field (1), once only.</summary>
	public static int DarkWolfenFlag;

	/// <summary>The scene in play (the game loop's main scene).</summary>
	public static dqCScene GetActiveScene()
	{
		return mloop.GetMainScene();
	}

	/// <summary>Sets the count of frames commands stay shut after an event (a script sets it).</summary>
	public static void SetProhibitCmdFrame(int frame)
	{
		_prohibitCmdFrame = frame;
	}

	// ---- The main loop's draw information ----

	/// <summary>Bits of what the main loop runs and draws (DQ_MAINBIT: FC the field control).</summary>
	public class MAIN_DRAW_INFO
	{
		uint bits;

		public void SetBit(int bit, bool on)
		{
			if (on) {
				bits |= 1u << bit;
			} else {
				bits &= ~(1u << bit);
			}
		}

		public void SetBit(DQ_MAINBIT bit, bool on)
		{
			SetBit((int)bit, on);
		}

		public bool CheckBit(DQ_MAINBIT bit)
		{
			return (bits & (1u << (int)bit)) != 0;
		}
	}

	static MAIN_DRAW_INFO _mainDrawInfo = new MAIN_DRAW_INFO();

	public static MAIN_DRAW_INFO GetMainDrawInfo()
	{
		return _mainDrawInfo;
	}
}
