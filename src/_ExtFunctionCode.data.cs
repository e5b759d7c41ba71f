using System.Collections.Generic;

// ================================================================================ //
// Class : ScriptExtFunctionCode
// Desc : the event the script commands act on (mData), the movie an event plays (mMovie) and the
//        table of the commands by name
// ================================================================================ //
public partial class ScriptExtFunctionCode
{
	/// <summary>The pack (a folder) of the event message files _LOAD_MES reads; the language's pack is read.</summary>
	protected const string EVENT_TEXT_PACK_FILE_NAME = "event/text/evtxt.pac";

	/// <summary>How many memory levels an event has (mEvInfo.stack_id).</summary>
	public const int EV_STACK_NUM = 4;

	/// <summary>The event's settings: the scene memory of each level and the voice set.</summary>
	public class EV_INFO
	{
		public int[] stack_id = new int[EV_STACK_NUM];
		public int voice;
	}

	/// <summary>
	/// The event the commands act on: its scene (characters, camera, messages), its four sprites,
	/// its 32 local counters, its settings, the head turns of its characters 64 to 127 and the
	/// object sequences of its map.
	/// </summary>
	public class EVENT_DATA
	{
		public dqCScene mEventScene;
		public CEventSprite2[] mEventSprite2 = new CEventSprite2[4];
		public int[] mEventLocalCnt = new int[32];
		public EV_INFO mEvInfo = new EV_INFO();
		public CTurnHead[] mEvCharaTurnHead = new CTurnHead[64];
		public List<CSceneObjSeq> mObjSeq = new List<CSceneObjSeq>();

		public EVENT_DATA(dqCScene scene)
		{
			mEventScene = scene;
			for (int i = 0; i < mEventSprite2.Length; i++) {
				mEventSprite2[i] = new CEventSprite2();
			}
			for (int i = 0; i < EV_STACK_NUM; i++) {
				mEvInfo.stack_id[i] = i;
			}
		}

		public CCharacter2 GetCharacter(int id)
		{
			return mEventScene.GetCharacter(id);
		}

		/// <summary>The event's message window no (the scene's messages).</summary>
		public CMessage GetEventMessage(int no)
		{
			return mEventScene.GetMessage(no);
		}

		/// <summary>The object sequence id of the map; null when there is none.</summary>
		public CSceneObjSeq GetObjSeq(int id)
		{
			if (id < 0 || id >= mObjSeq.Count) {
				return null;
			}
			return mObjSeq[id];
		}
	}

	protected EVENT_DATA mData;
	protected CMovie mMovie;
	protected int mMovieFade;

	Dictionary<string, ScriptFunc.SCRIPT_FUNC> mFuncTable;

	/// <summary>The commands of an event run on scene.</summary>
	public ScriptExtFunctionCode(dqCScene scene)
	{
		mData = new EVENT_DATA(scene);
	}

	public EVENT_DATA Data
	{
		get { return mData; }
	}

	/// <summary>The command of this name; null when there is none.</summary>
	public ScriptFunc.SCRIPT_FUNC GetFunc(string name)
	{
		if (mFuncTable == null) {
			MakeFuncTable();
		}
		ScriptFunc.SCRIPT_FUNC func;
		return mFuncTable.TryGetValue(name, out func) ? func : null;
	}

	/// <summary>
	/// Steps the event's message windows a frame: a window draws on; a tap on the message window
	/// turns a waiting page, and closes the window once its last page is drawn.
	/// </summary>
	public void StepMessage()
	{
		bool tapped = MessageWindowUtility.GetInputResult() == MessageWindowUtility.InputResult.Window;
		for (int i = 0; i < dqCScene.MESSAGE_NUM; i++) {
			CMessage m = mData.GetEventMessage(i);
			if (m.State() == MES_STS.MES_STS_NONE) {
				continue;
			}
			m.Step();
			m.Draw();
			if (tapped && m.Control.IsOpened()) {
				if (m.State() == MES_STS.MES_STS_WAIT) {
					m.GoNextPage();
				} else if (m.State() == MES_STS.MES_STS_DRAW_END) {
					m.CloseMesWin();
				}
			}
		}
	}

	/// <summary>
	/// Plays a movie (name, sound off 0/1, fade-in frames or -1) with its captions and staff
	/// roll: the command is called again each frame (retry) until the movie ends. The command of
	/// the movie command file, which the other command files' LoadMovie serves.
	/// </summary>
	public bool _MOVIE_PLAY(ScriptStack stack, int argc, ref int retry, object obj)
	{
		string moviename = ScriptFunc.GetStackString(stack++);
		int sound_off = ScriptFunc.GetStackInt(stack++);
		int fade_frame = ScriptFunc.GetStackInt(stack++);
		LoadMovie(moviename, mData.mEventScene.GetReadMemory(), sound_off, fade_frame, ref retry);
		return true;
	}

	void MakeFuncTable()
	{
		mFuncTable = new Dictionary<string, ScriptFunc.SCRIPT_FUNC>();
		mFuncTable.Add("_MOVIE_PLAY", _MOVIE_PLAY);
		mFuncTable.Add("_RESET_CTRLC_PARAM_HGTOFFS", _RESET_CTRLC_PARAM_HGTOFFS);
		mFuncTable.Add("_TOUCH_PAD_ALL_ONOFF", _TOUCH_PAD_ALL_ONOFF);
		mFuncTable.Add("_GET_AUTOSAVE_MAPNAME", _GET_AUTOSAVE_MAPNAME);
		mFuncTable.Add("_RESET_CTRLC_PARAM_OLD_REF", _RESET_CTRLC_PARAM_OLD_REF);
		mFuncTable.Add("_RELEASE_ASSETS_AND_MEMORY", _RELEASE_ASSETS_AND_MEMORY);
		mFuncTable.Add("_GET_BGM_TIME", _GET_BGM_TIME);
		mFuncTable.Add("_COMPULSION_BATTLE_SAVE", _COMPULSION_BATTLE_SAVE);
		mFuncTable.Add("_REGIST_RESUME_MAP_OBJ", _REGIST_RESUME_MAP_OBJ);
		mFuncTable.Add("_WAIT_EOH_SYNC_CHARA", _WAIT_EOH_SYNC_CHARA);
		mFuncTable.Add("_REGIST_RESUME_FUNC_POINT", _REGIST_RESUME_FUNC_POINT);
		mFuncTable.Add("_RESUME_BOSS_SAVE", _RESUME_BOSS_SAVE);
		mFuncTable.Add("_ENABLE_SUSPEND_SAVE", _ENABLE_SUSPEND_SAVE);
		mFuncTable.Add("_SKIP_MAPJUMP_AUTO_SAVE", _SKIP_MAPJUMP_AUTO_SAVE);
		mFuncTable.Add("_DISABLE_MAPJUMP_AUTO_SAVE", _DISABLE_MAPJUMP_AUTO_SAVE);
		mFuncTable.Add("_GET_SAVE_MAPOBJ_POS", _GET_SAVE_MAPOBJ_POS);
		mFuncTable.Add("_GET_SAVE_FUNCPOINT", _GET_SAVE_FUNCPOINT);
		mFuncTable.Add("_GET_CTRL_CHARA_ID", _GET_CTRL_CHARA_ID);
		mFuncTable.Add("_GET_UNI2CHRID", _GET_UNI2CHRID);
		mFuncTable.Add("_GET_CHRID2UNI", _GET_CHRID2UNI);
		mFuncTable.Add("_BOOT_EVENT", _BOOT_EVENT);
		mFuncTable.Add("_GET_THROW_POINT", _GET_THROW_POINT);
		mFuncTable.Add("_GET_UNIQUE_ID", _GET_UNIQUE_ID);
		mFuncTable.Add("_GET_CHARA_ID", _GET_CHARA_ID);
		mFuncTable.Add("_GET_ACTION_ID", _GET_ACTION_ID);
		mFuncTable.Add("_SET_ACTION_ID", _SET_ACTION_ID);
		mFuncTable.Add("_TALK_COUNT", _TALK_COUNT);
		mFuncTable.Add("_GET_FLDNPC_SPEED", _GET_FLDNPC_SPEED);
		mFuncTable.Add("_GET_BLKDOG_POS", _GET_BLKDOG_POS);
		mFuncTable.Add("_SET_CHARA_MOTION", _SET_CHARA_MOTION);
		mFuncTable.Add("_SET_CHARA_TANIME", _SET_CHARA_TANIME);
		mFuncTable.Add("_CHECK_RUN_MOTION", _CHECK_RUN_MOTION);
		mFuncTable.Add("_SET_DRAW_ATTR", _SET_DRAW_ATTR);
		mFuncTable.Add("_SET_CHENGE_STEP", _SET_CHENGE_STEP);
		mFuncTable.Add("_SET_CHARA_ALPHA", _SET_CHARA_ALPHA);
		mFuncTable.Add("_SET_STATUS_VILL", _SET_STATUS_VILL);
		mFuncTable.Add("_SET_TYPE", _SET_TYPE);
		mFuncTable.Add("_SET_PROHIBIT_CMD_FRAME", _SET_PROHIBIT_CMD_FRAME);
		mFuncTable.Add("_BOOT_EVENT_WOLF", _BOOT_EVENT_WOLF);
		mFuncTable.Add("_SET_MES_DRAWSPEED", _SET_MES_DRAWSPEED);
		mFuncTable.Add("_SET_MES_CURSOR", _SET_MES_CURSOR);
		mFuncTable.Add("_CHECK_MES_COMPLETE", _CHECK_MES_COMPLETE);
		mFuncTable.Add("_CHECK_MES_WAIT", _CHECK_MES_WAIT);
		mFuncTable.Add("_CHECK_MES", _CHECK_MES);
		mFuncTable.Add("_SET_MES_OKURI", _SET_MES_OKURI);
		mFuncTable.Add("_SET_MES_WIN_FLAG", _SET_MES_WIN_FLAG);
		mFuncTable.Add("_SET_CAMERA_POS", _SET_CAMERA_POS);
		mFuncTable.Add("_GET_CAMERA_POS", _GET_CAMERA_POS);
		mFuncTable.Add("_SET_CAMERA_REF", _SET_CAMERA_REF);
		mFuncTable.Add("_GET_CAMERA_REF", _GET_CAMERA_REF);
		mFuncTable.Add("_SET_CAMERA_SPEED", _SET_CAMERA_SPEED);
		mFuncTable.Add("_CAMERA_STEP", _CAMERA_STEP);
		mFuncTable.Add("_SET_MES_WINDOW_MODE", _SET_MES_WINDOW_MODE);
		mFuncTable.Add("_SET_MES_PRESET", _SET_MES_PRESET);
		mFuncTable.Add("_SET_MES_ITEM_DIRECT", _SET_MES_ITEM_DIRECT);
		mFuncTable.Add("_SET_MES_ITEM", _SET_MES_ITEM);
		mFuncTable.Add("_SET_MES_VALUE", _SET_MES_VALUE);
		mFuncTable.Add("_GET_MES_STATUS", _GET_MES_STATUS);
		mFuncTable.Add("_GET_PARTY_CHARA_MES_NO", _GET_PARTY_CHARA_MES_NO);
		mFuncTable.Add("_GET_MES_WINDOW_MODE", _GET_MES_WINDOW_MODE);
		mFuncTable.Add("_GET_MES_VOICE", _GET_MES_VOICE);
		mFuncTable.Add("_SET_MES_QUESTION_GYOU", _SET_MES_QUESTION_GYOU);
		mFuncTable.Add("_GET_MES_QUESTION_GYOU", _GET_MES_QUESTION_GYOU);
		mFuncTable.Add("_SET_MES_CLOSE_CNT", _SET_MES_CLOSE_CNT);
		mFuncTable.Add("_SET_MES_ETC", _SET_MES_ETC);
		mFuncTable.Add("_GET_MES_ETC", _GET_MES_ETC);
		mFuncTable.Add("_LOAD_MES", _LOAD_MES);
		mFuncTable.Add("_MES_SE_PLAY", _MES_SE_PLAY);
		mFuncTable.Add("_SET_MES_STR", _SET_MES_STR);
		mFuncTable.Add("_GET_MES_OKURI", _GET_MES_OKURI);
		mFuncTable.Add("_CHECK_MES_NO", _CHECK_MES_NO);
		mFuncTable.Add("_MES_MAKE_ADD", _MES_MAKE_ADD);
		mFuncTable.Add("_SET_MES_VOICE_SE", _SET_MES_VOICE_SE);
		mFuncTable.Add("_ASQ_INIT", _ASQ_INIT);
		mFuncTable.Add("_ASQ_SYNC_CHARA", _ASQ_SYNC_CHARA);
		mFuncTable.Add("_ASQ_SET_POS", _ASQ_SET_POS);
		mFuncTable.Add("_ASQ_MOVE", _ASQ_MOVE);
		mFuncTable.Add("_ASQ_MOVE_STEP", _ASQ_MOVE_STEP);
		mFuncTable.Add("_ASQ_ROT_REF", _ASQ_ROT_REF);
		mFuncTable.Add("_ASQ_ROT_ANGLE", _ASQ_ROT_ANGLE);
		mFuncTable.Add("_ASQ_CLEAR_ROT", _ASQ_CLEAR_ROT);
		mFuncTable.Add("_ASQ_WAIT_ROT", _ASQ_WAIT_ROT);
		mFuncTable.Add("_ASQ_ROT_MOVE", _ASQ_ROT_MOVE);
		mFuncTable.Add("_ASQ_SET_ROT", _ASQ_SET_ROT);
		mFuncTable.Add("_ASQ_DELAY_ROT", _ASQ_DELAY_ROT);
		mFuncTable.Add("_ASQ_CHECK", _ASQ_CHECK);
		mFuncTable.Add("_ASQ_MOTION_TRG", _ASQ_MOTION_TRG);
		mFuncTable.Add("_ASQ_MOTION_PLAY", _ASQ_MOTION_PLAY);
		mFuncTable.Add("_ASQ_MOTION_STOP", _ASQ_MOTION_STOP);
		mFuncTable.Add("_ASQ_MOTION_NEXT", _ASQ_MOTION_NEXT);
		mFuncTable.Add("_ASQ_ANIME_TRG", _ASQ_ANIME_TRG);
		mFuncTable.Add("_ASQ_ANIME", _ASQ_ANIME);
		mFuncTable.Add("_ASQ_SE_PLAY", _ASQ_SE_PLAY);
		mFuncTable.Add("_IMG_SET_DRAW", _IMG_SET_DRAW);
		mFuncTable.Add("_IMG_SET_GET", _IMG_SET_GET);
		mFuncTable.Add("_IMG_SET_PUT", _IMG_SET_PUT);
		mFuncTable.Add("_IMG_SET_NAME", _IMG_SET_NAME);
		mFuncTable.Add("_IMG_SET_MOVE", _IMG_SET_MOVE);
		mFuncTable.Add("_IMG_SET_FADE", _IMG_SET_FADE);
		mFuncTable.Add("_IMG_SET_COLOR", _IMG_SET_COLOR);
		mFuncTable.Add("_SPRITE_INIT", _SPRITE_INIT);
		mFuncTable.Add("_SPRITE_SET_DRAW", _SPRITE_SET_DRAW);
		mFuncTable.Add("_SPRITE_SET_TYPE", _SPRITE_SET_TYPE);
		mFuncTable.Add("_SPRITE_SET_TEXTURE", _SPRITE_SET_TEXTURE);
		mFuncTable.Add("_SPRITE_SET_POS", _SPRITE_SET_POS);
		mFuncTable.Add("_SPRITE_SET_PUTSIZE", _SPRITE_SET_PUTSIZE);
		mFuncTable.Add("_SPRITE_SET_UVSIZE", _SPRITE_SET_UVSIZE);
		mFuncTable.Add("_SPRITE_SET_COLOR", _SPRITE_SET_COLOR);
	}
}
