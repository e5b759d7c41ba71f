// Plain stand-in for the game's scene and draw layer (the original engine's renderer): it keeps the
// scene's cameras and which one is active, its characters and their states, maps, fades and music; nothing is drawn.

using UnityEngine;

/// <summary>
/// The scene the game loop runs: its cameras.
/// </summary>
public class dqCScene
{
	mgCCamera[] cameras = new mgCCamera[(int)CameraID.MAX];
	CameraID activeCameraID = CameraID.MAIN;

	public dqCScene()
	{
		for (int i = 0; i < cameras.Length; i++) {
			cameras[i] = new mgCCamera();
		}
	}

	public CameraID GetActiveCameraID()
	{
		return activeCameraID;
	}

	public mgCCamera GetCamera(CameraID id)
	{
		if (id <= CameraID.None || id >= CameraID.MAX) {
			return null;
		}
		return cameras[(int)id];
	}

	// ---- Characters, maps, fades and music (the battle's use of the scene) ----

	/// <summary>Scene ids of characters: 0..3 the party, 128.. monsters, 166.. effects, up to 191.</summary>
	public const int CHARA_NUM = 192;
	public const int MESSAGE_NUM = 8;

	/// <summary>The scene's message windows (GetMessage) by use.</summary>
	public enum MES_TYPE
	{
		MES_TYPE_NORMAL = 0,	// 会話
	}

	/// <summary>How a character is drawn by DrawCharaDQ.</summary>
	public enum DQSCN_CHRDRAW
	{
		DQSCN_CHRDRAW_NORMAL,
		DQSCN_CHRDRAW_BTL,
	}

	/// <summary>What a draw hook (SetSceneDrawSubFunc) is called with: 0 before a character is lit, 2 after it is drawn.</summary>
	public class SCENE_DRAWFUNC_ARG
	{
		public int callcase;
		public int chara_id;
		public CCharacter2 chara;
		public mgLightInfo light_info;
	}

	public delegate int SCENE_DRAWFUNC(SCENE_DRAWFUNC_ARG arg);

	/// <summary>A battle music entry: the music number the battle plays.</summary>
	public class BTLBGM_INFO
	{
		public int bgm_no = -1;
	}

	/// <summary>The state of the active music: whether its volume is being managed (faded).</summary>
	public class BGM_STATUS
	{
		public bool BgmVolMode;
		public int bgm_no;
	}

	CCharacter2[] charas = new CCharacter2[CHARA_NUM];
	bool[] charaActive = new bool[CHARA_NUM];
	SCN_ST[] charaStatus = new SCN_ST[CHARA_NUM];
	SCN_TYPE[] charaType = new SCN_TYPE[CHARA_NUM];
	bool[] charaBlur = new bool[CHARA_NUM];
	bool charaBlurInfo;
	int controlCharaID;

	System.Collections.Generic.List<CMap> maps = new System.Collections.Generic.List<CMap>();
	CMap mainMap;
	float timeOfDay = 12f;
	float skyFrame;
	int weatherFrame;

	CMessage[] messages = new CMessage[MESSAGE_NUM];
	mgCStack readMemory;

	SCENE_DRAWFUNC drawSubFunc;

	SND_ID seBattleID = SND_ID.NONE;
	SND_ID seFootID = SND_ID.NONE;

	int fadeFrames;
	int fadeCount;
	int btlInCount;

	BGM_INFO[] bgmInfo = { new BGM_INFO(), new BGM_INFO() };
	int activeBGM;
	BTLBGM_INFO[] btlBgmInfo = { new BTLBGM_INFO() };
	int activeBtlBgmNo;
	bool btlBgmLoadCancel;
	float bgmWait;
	bool bgmCued;

	public static implicit operator bool(dqCScene scene)
	{
		return !ReferenceEquals(scene, null);
	}

	public void SetActiveCameraID(CameraID id)
	{
		activeCameraID = id;
	}

	/// <summary>The active camera, as the scene's following camera (the battle's cameras follow points).</summary>
	public CCameraControl GetActiveCamera()
	{
		int id = (int)activeCameraID;
		if (id < 0 || id >= cameras.Length) {
			return null;
		}
		if (!(cameras[id] is CFollowCamera)) {
			CFollowCamera cam = new CFollowCamera();
			cam.SetFov(cameras[id].GetFov());
			cam.SetPose(cameras[id].GetPosition(), cameras[id].GetCameraDir(), cameras[id].GetUnityRoll());
			cameras[id] = cam;
		}
		return cameras[id];
	}

	// Characters

	public CCharacter2 GetCharacter(int id)
	{
		if (id < 0 || id >= CHARA_NUM) {
			return null;
		}
		return charas[id];
	}

	/// <summary>Puts a character in slot id (it is then active); the slot's old one is dropped.</summary>
	public void SetCharacter(int id, CCharacter2 chara, SCN_TYPE type = SCN_TYPE.CHARA)
	{
		charas[id] = chara;
		charaType[id] = chara != null ? type : SCN_TYPE.NONE;
		charaStatus[id] = chara != null ? SCN_ST.LOAD : SCN_ST.NONE;
		charaActive[id] = chara != null;
	}

	/// <summary>Builds a character from a character file into slot id; it is active afterwards.</summary>
	public void LoadChara(int id, FileBytePtr pack, string cfgname, mgCStack stack, bool set_active = true)
	{
		CCharacter2 chara = new CCharacter2();
		chara.LoadModel(pack);
		SetCharacter(id, chara);
		charaActive[id] = set_active;
	}

	/// <summary>Empties slot id; the character's object, if it has one, goes with it.</summary>
	public void DeleteChara(int id)
	{
		if (id < 0 || id >= CHARA_NUM) {
			return;
		}
		if (charas[id] != null && charas[id].unityCharacter) {
			UnityCharacter.BuildData data = charas[id].unityCharacter.buildData;
			App.unityMain.RemoveList(ref data);
		}
		SetCharacter(id, null);
	}

	static bool IsCharaID(int id)
	{
		return 0 <= id && id < CHARA_NUM;
	}

	public void SetActive(SCNID kind, int id)
	{
		if (kind == SCNID.CHARA && IsCharaID(id) && charas[id] != null) {
			charaActive[id] = true;
		}
	}

	public void ResetActive(SCNID kind, int id)
	{
		if (kind == SCNID.CHARA && IsCharaID(id)) {
			charaActive[id] = false;
		}
	}

	public bool IsActive(SCNID kind, int id)
	{
		return kind == SCNID.CHARA && id >= 0 && id < CHARA_NUM && charas[id] != null && charaActive[id];
	}

	public SCN_TYPE GetType(SCNID kind, int id)
	{
		return kind == SCNID.CHARA && id >= 0 && id < CHARA_NUM ? charaType[id] : SCN_TYPE.NONE;
	}

	public void SetType(SCNID kind, int id, SCN_TYPE type)
	{
		if (IsCharaID(id)) {
			charaType[id] = type;
		}
	}

	public SCN_ST GetStatus(SCNID kind, int id)
	{
		return IsCharaID(id) ? charaStatus[id] : SCN_ST.NONE;
	}

	public void SetStatus(SCNID kind, int id, SCN_ST st)
	{
		if (IsCharaID(id)) {
			charaStatus[id] |= st;
		}
	}

	public void ResetStatus(SCNID kind, int id, SCN_ST st)
	{
		if (IsCharaID(id)) {
			charaStatus[id] &= ~st;
		}
	}

	/// <summary>How far a character's motion moves per frame at the running frame rate.</summary>
	public float GetCharaStepRate()
	{
		return GameDeltaFrame.MOTSPEED_ADJUSTRATE();
	}

	public void StepChara(int id)
	{
		if (IsCharaID(id) && charas[id] != null) {
			charas[id].Step(GetCharaStepRate());
		}
	}

	public int GetControlCharaID()
	{
		return controlCharaID;
	}

	public void SetControlCharaID(int id)
	{
		controlCharaID = id;
	}

	public CCharacter2 GetControlChara()
	{
		return GetCharacter(controlCharaID);
	}

	/// <summary>Makes another party member the one walking the field.</summary>
	public void ChangeChara(int id)
	{
		if (id >= 0) {
			controlCharaID = id;
		}
	}

	/// <summary>Applies the scene's character settings (shadow, draw distance) to a character.</summary>
	public void SetCharaConfig(CCharacter2 chara)
	{
		chara.SetNearDist(30f);
		chara.SetFarDist(1000f);
	}

	public void InitCharaLighting()
	{
	}

	public void SetCharaBlurInfo(bool on)
	{
		charaBlurInfo = on;
	}

	public void SetCharaBlur(int id, bool enable, float rate = 1f, bool force = false)
	{
		if (IsCharaID(id)) {
			charaBlur[id] = enable;
		}
	}

	// Maps and time

	public void AddMap(CMap map, bool main)
	{
		maps.Add(map);
		if (main) {
			mainMap = map;
		}
	}

	/// <summary>Takes a map out of the scene (the main map with it).</summary>
	public void DeleteMap(CMap map)
	{
		maps.Remove(map);
		if (ReferenceEquals(mainMap, map)) {
			mainMap = null;
		}
	}

	public CMap GetMainMap()
	{
		return mainMap;
	}

	public int GetMainMapNo()
	{
		return mainMap != null ? mainMap.mapNo : -1;
	}

	/// <summary>Copies up to max maps in use into tbl and returns how many.</summary>
	public int GetActiveMap(CMap[] tbl, int max)
	{
		int n = 0;
		foreach (CMap m in maps) {
			if (n >= max) {
				break;
			}
			tbl[n++] = m;
		}
		return n;
	}

	/// <summary>The time of day in hours (0 to 24).</summary>
	public float GetTime()
	{
		return timeOfDay;
	}

	public void SetTime(float hours)
	{
		timeOfDay = hours;
	}

	public void UpDateMapInfo(float time)
	{
	}

	public void UpDateFldMapInfo(float time)
	{
	}

	public void StepSky(float rate)
	{
		skyFrame += rate;
	}

	public void StepWeather()
	{
		weatherFrame++;
	}

	public void EffectStep()
	{
	}

	// Memory

	/// <summary>The scene's read memory: the area files are read into (shared with the battle's reads).</summary>
	public mgCStack GetReadMemory()
	{
		if (readMemory == null) {
			readMemory = new mgCStack();
			readMemory.SetBuffer(new BytePtr(new byte[16]), 1048576);
		}
		return readMemory;
	}

	/// <summary>Gives the read memory back to the field (everything read in it is dropped).</summary>
	public void LoadReadStack()
	{
		GetReadMemory().Clear();
	}

	public CMessage GetMessage(int id)
	{
		if (id < 0 || id >= MESSAGE_NUM) {
			return null;
		}
		if (messages[id] == null) {
			messages[id] = new CMessage();
		}
		return messages[id];
	}

	// Sounds of the scene

	public SND_ID GetSeBattleID()
	{
		return seBattleID;
	}

	public void SetSeBattleID(SND_ID id)
	{
		seBattleID = id;
	}

	public SND_ID GetSeFootID()
	{
		return seFootID;
	}

	public void InitSeMe()
	{
		dq_sound.CloseStreamingMe();
	}

	// Drawing (nothing is drawn; the draw hooks still run)

	public void SetSceneDrawSubFunc(SCENE_DRAWFUNC func)
	{
		drawSubFunc = func;
	}

	public void InitDrawSubFunc()
	{
		drawSubFunc = null;
	}

	/// <summary>The light a character is drawn with: the scene's, passed through the draw hook (case 0).</summary>
	public mgLightInfo GetDrawCharaDQLight(SCENE_DRAWFUNC_ARG arg, int mode)
	{
		if (arg.light_info == null) {
			arg.light_info = new mgLightInfo();
		}
		arg.light_info.CopyFrom(mglib.mgGetDrawManager().GetLightInfo());
		arg.callcase = 0;
		arg.chara = GetCharacter(arg.chara_id);
		if (drawSubFunc != null) {
			drawSubFunc(arg);
		}
		return arg.light_info;
	}

	/// <summary>Draws a character through the draw hook: case 0 to light it, case 2 after it is drawn.</summary>
	public void DrawCharaDQ(int id, DQSCN_CHRDRAW mode, int pass)
	{
		SCENE_DRAWFUNC_ARG arg = new SCENE_DRAWFUNC_ARG();
		arg.chara_id = id;
		GetDrawCharaDQLight(arg, pass);
		arg.callcase = 2;
		if (drawSubFunc != null && arg.chara != null) {
			drawSubFunc(arg);
		}
	}

	public void DrawChara(int id, int pass)
	{
	}

	public void DrawSky(int man_type, int id, object info, float light_rate)
	{
	}

	public void DrawEffect(int id)
	{
	}

	public void DrawWeather()
	{
	}

	public void DrawSunReset()
	{
	}

	// Fades

	/// <summary>Starts a fade to a colour over frames frames (0: at once).</summary>
	public void FadeOut(int frames, float r, float g, float b, bool force = false)
	{
		fadeFrames = frames;
		fadeCount = frames;
		fadeFrom = ScreenEffectFadeColor.Color;
		fadeTo = new Color(r, g, b, 1.0f);
		FadeColorStep();
	}

	public void FadeIn(int frames)
	{
		fadeFrames = frames;
		fadeCount = frames;
		fadeFrom = ScreenEffectFadeColor.Color;
		fadeTo = new Color(fadeFrom.r, fadeFrom.g, fadeFrom.b, 0.0f);
		FadeColorStep();
	}

	Color fadeFrom, fadeTo = new Color(0.0f, 0.0f, 0.0f, 0.0f);

	/// <summary>The screen's fade colour follows the fade (a screen effect: nothing is drawn).</summary>
	void FadeColorStep()
	{
		float rate = fadeFrames <= 0 ? 1.0f : 1.0f - (float)fadeCount / fadeFrames;
		ScreenEffectFadeColor.Color = Color.Lerp(fadeFrom, fadeTo, rate);
	}

	/// <summary>Keeps the screen as it is for a cross fade (CrossFade blends from it).</summary>
	public void CaptureCFadeScreen()
	{
	}

	public void CrossFade(int frames, float rate)
	{
		fadeFrames = frames;
		fadeCount = frames;
	}

	public void FadeStep()
	{
		if (fadeCount > 0) {
			fadeCount--;
			FadeColorStep();
		}
	}

	/// <summary>True when no fade is running.</summary>
	public bool FadeCheck()
	{
		return fadeCount <= 0;
	}

	public void FadeDraw()
	{
	}

	// Battle entry

	/// <summary>Counts battles that opened with the party's entry sequence.</summary>
	public void CountBtlIn(int add)
	{
		btlInCount += add;
	}

	/// <summary>True when a normal encounter opens with the entry sequence: only the first of the scene does.</summary>
	public bool IsBootBtlInNormal()
	{
		return btlInCount == 0;
	}

	// Music

	/// <summary>Makes slot 0 (the field's music) or slot 1 (the battle's) the active one.</summary>
	public void SetActiveBGM(int slot)
	{
		activeBGM = slot;
	}

	public BGM_INFO GetActiveBgmInfo()
	{
		return bgmInfo[activeBGM];
	}

	public int GetBgmNo()
	{
		return bgmInfo[activeBGM].bgm_no;
	}

	public void GetActiveBgmStatus(BGM_STATUS status)
	{
		BGM_INFO info = bgmInfo[activeBGM];
		status.bgm_no = info.bgm_no;
		status.BgmVolMode = info.NowBgmVol < 1f;
	}

	/// <summary>The battle music entry in use (0: none).</summary>
	public int GetActiveBtlBgmNo()
	{
		return activeBtlBgmNo;
	}

	public void SetActiveBtlBgmNo(int no)
	{
		activeBtlBgmNo = no;
	}

	public BTLBGM_INFO GetBtlBgmInfo(int id)
	{
		return btlBgmInfo[id];
	}

	public bool IsBtlBgmLoadCancel()
	{
		return btlBgmLoadCancel;
	}

	/// <summary>Opens a streamed music into the active slot (it starts playing).</summary>
	public void OpenStreamBGM(int bgm_no, bool masterBgm)
	{
		BGM_INFO info = bgmInfo[activeBGM];
		info.bgm_no = bgm_no;
		info.playing = true;
		info.paused = false;
		Debug.Log("[scene] bgm " + bgm_no + " (slot " + activeBGM + ")");
	}

	public void CloseStreamBGM(eSTRM_SYNC_MODE mode)
	{
		BGM_INFO info = bgmInfo[activeBGM];
		info.playing = false;
		info.bgm_no = -1;
	}

	public void PlayBGM()
	{
		bgmInfo[activeBGM].playing = true;
		bgmInfo[activeBGM].paused = false;
	}

	/// <summary>Pauses the active slot's music where it is (PlayBGM goes on from there).</summary>
	public void PauseBGM()
	{
		BGM_INFO info = bgmInfo[activeBGM];
		info.paused = true;
		Debug.Log("[scene] bgm " + info.bgm_no + " paused");
	}

	/// <summary>Delays the next PlayBGM of the music by time seconds.</summary>
	public void WaitBGM(float time)
	{
		bgmWait = time;
	}

	/// <summary>Readies the paused music's stream to go on from where it stopped.</summary>
	public void CueingBGM()
	{
		bgmCued = true;
	}

	/// <summary>
	/// Plays the active slot's music (bgm_no -1: the one it holds), fading in over fade frames
	/// (0: at once), after the wait WaitBGM set.
	/// </summary>
	public void PlayBGM(int fade, int bgm_no)
	{
		BGM_INFO info = bgmInfo[activeBGM];
		if (bgm_no >= 0) {
			info.bgm_no = bgm_no;
		}
		PlayBGM();
		if (fade > 0) {
			FadeInBGM(fade);
		}
		Debug.Log("[scene] bgm " + info.bgm_no + " plays" + (bgmCued ? " on" : "") + (bgmWait > 0f ? " after " + bgmWait + " s" : ""));
		bgmWait = 0f;
		bgmCued = false;
	}

	/// <summary>Plays the active slot's music again from where it was stopped.</summary>
	public void RePlayBGM()
	{
		PlayBGM();
	}

	public void StopBGM()
	{
		bgmInfo[activeBGM].playing = false;
	}

	public void FadeOutBGM(int frames)
	{
		BGM_INFO info = bgmInfo[activeBGM];
		info.fadeFrames = frames;
		info.fadeTarget = 0f;
		info.NowBgmVol = frames <= 0 ? 0f : info.NowBgmVol;
	}

	public void FadeInBGM(int frames)
	{
		BGM_INFO info = bgmInfo[activeBGM];
		info.fadeFrames = frames;
		info.fadeTarget = info.NowFadeBgmVol;
		info.NowBgmVol = frames <= 0 ? info.NowFadeBgmVol : info.NowBgmVol;
	}

	/// <summary>Sets the active music's volume to the one its fade asks for.</summary>
	public void AutoChangeBGMVol()
	{
		BGM_INFO info = bgmInfo[activeBGM];
		info.NowBgmVol = info.NowFadeBgmVol;
		info.fadeFrames = 0;
	}

	// ---- What the event script commands and the field navigation ask of the scene ----

	public const int STACK_NUM = 4;

	mgCStack[] stacks = new mgCStack[STACK_NUM];
	CVillagerMan villagerMan = new CVillagerMan();
	System.Collections.Generic.List<CFuncPoint> funcPoints = new System.Collections.Generic.List<CFuncPoint>();
	int bgmTimeNo = -1;
	float bgmTimeStart;

	/// <summary>The scene's memory of level id (an event's stack_id), 1 MB each; null past the last.</summary>
	public mgCStack GetStack(int id)
	{
		if (id < 0 || id >= STACK_NUM) {
			return null;
		}
		if (stacks[id] == null) {
			stacks[id] = new mgCStack();
			stacks[id].SetBuffer(new BytePtr(new byte[16]), 65536);
		}
		return stacks[id];
	}

	/// <summary>The villagers of the scene.</summary>
	public CVillagerMan VillagerMan
	{
		get { return villagerMan; }
	}

	public CVillagerMan GetVillagerMan()
	{
		return villagerMan;
	}

	/// <summary>The number of the map the scene shows (-1 without a map).</summary>
	public int GetNowMapNo()
	{
		return GetMainMapNo();
	}

	/// <summary>Puts a function point (a map event: door, chest, ladder, ...) in the scene.</summary>
	public void AddFuncPoint(CFuncPoint fp)
	{
		funcPoints.Add(fp);
	}

	public void RemoveFuncPoint(CFuncPoint fp)
	{
		funcPoints.Remove(fp);
	}

	/// <summary>
	/// The function point of the map with that name, or null. kind names the kind of point asked
	/// for; function points are the only kind the scene keeps.
	/// </summary>
	public CFuncPoint SearchFuncPoint(string name, int kind)
	{
		foreach (CFuncPoint fp in funcPoints) {
			if (fp.name == name) {
				return fp;
			}
		}
		return null;
	}

	/// <summary>
	/// The map events near pos: the function points that are on and within range blocks (20
	/// units each) of pos, nearest first, up to max, filled into edata; their number. kind 1
	/// asks for the function points (the only kind the scene keeps).
	/// </summary>
	public int GetMapEvent(UnityEngine.Vector3 pos, int kind, CSceneEventData[] edata, int max, float range)
	{
		float limit = range * 20f;
		System.Collections.Generic.List<CFuncPoint> near = new System.Collections.Generic.List<CFuncPoint>();
		foreach (CFuncPoint fp in funcPoints) {
			if (fp.on_flg && UnityEngine.Vector3.Distance(pos, fp.GetPosition()) <= limit) {
				near.Add(fp);
			}
		}
		near.Sort((a, b) => UnityEngine.Vector3.Distance(pos, a.GetPosition()).CompareTo(UnityEngine.Vector3.Distance(pos, b.GetPosition())));
		int num = System.Math.Min(near.Count, max);
		for (int i = 0; i < num; i++) {
			if (edata[i] == null) {
				edata[i] = new CSceneEventData();
			}
			edata[i].SetFuncPoint(near[i]);
			edata[i].pos = near[i].GetPosition();
			edata[i].rot = near[i].GetRotation();
			edata[i].scale = near[i].GetScale();
			edata[i].param = near[i].event_data.ShallowCopy();
			edata[i].info = new MapEventInfo();
			edata[i].info.mat = UnityEngine.Matrix4x4.TRS(near[i].GetPosition(), UnityEngine.Quaternion.identity, UnityEngine.Vector3.one);
			edata[i].info.parts_id = near[i].parts_id;
			edata[i].info.block_sqr_dist = (pos - near[i].GetPosition()).sqrMagnitude / 400f;
			edata[i].m_distance = UnityEngine.Vector3.Distance(pos, near[i].GetPosition());
		}
		return num;
	}

	/// <summary>True when the field's music (slot 0) is music number id.</summary>
	public bool IsFieldBGMExist(int id)
	{
		return id >= 0 && bgmInfo[0].bgm_no == id;
	}

	/// <summary>Seconds the active music has played, its loops included (counted from when it was first asked for while playing).</summary>
	public float GetBGMPlayTime()
	{
		BGM_INFO info = bgmInfo[activeBGM];
		if (!info.playing || info.bgm_no < 0) {
			bgmTimeNo = -1;
			return 0f;
		}
		if (bgmTimeNo != info.bgm_no) {
			bgmTimeNo = info.bgm_no;
			bgmTimeStart = UnityEngine.Time.time;
		}
		return UnityEngine.Time.time - bgmTimeStart;
	}

	/// <summary>Seconds of the active music played (the same count as GetBGMPlayTime).</summary>
	public float GetBGMElapsedPlaybackTime()
	{
		return GetBGMPlayTime();
	}

	// ---- The time of day the towns' counters go by, and the ambient sound (the inn and the church) ----

	/// <summary>The part of the day: daytime from 6 to 18 o'clock, night otherwise.</summary>
	public enum NOW_SCN
	{
		DAY = 0,
		NIGHT,
	}

	/// <summary>The part of the day of the scene's time (a NOW_SCN value).</summary>
	public int GetNowTimeBand()
	{
		return (6f <= timeOfDay && timeOfDay < 18f) ? (int)NOW_SCN.DAY : (int)NOW_SCN.NIGHT;
	}

	bool envBgmPlaying;
	float envBgmVol = 1f;

	/// <summary>Starts the ambient sound again at volume vol (fade frames of fading in).</summary>
	public void PlayEnvBGM(int fade, float vol)
	{
		envBgmPlaying = true;
		envBgmVol = vol;
	}

	/// <summary>The volume of the place's background music (0 to 1).</summary>
	public void SetEnvBGMVol(float vol)
	{
		envBgmVol = vol;
	}

	public float GetEnvBGMVol()
	{
		return envBgmVol;
	}

	public void StopEnvBGM()
	{
		envBgmPlaying = false;
	}

	/// <summary>Puts back the active music kept by GetActiveBgmStatus: its number and whether its volume was managed.</summary>
	public void SetActiveBgmStatus(BGM_STATUS status)
	{
		BGM_INFO info = bgmInfo[activeBGM];
		info.bgm_no = status.bgm_no;
		info.playing = status.bgm_no >= 0;
		info.paused = false;
		if (!status.BgmVolMode) {
			info.NowBgmVol = 1f;
		}
	}
}
