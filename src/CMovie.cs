/*
 * Plays one movie through MovieControl and, when asked, drives timed captions and staff-roll cues
 * alongside it. Init loads the movie and, optionally, a caption text buffer and a cue list that a
 * script interpreter parses into a singly linked list of tags. Step is then called each frame: it
 * advances the load, starts playback, fires cues whose frame has been reached, and returns 0 once
 * the movie ends or is skipped. A caller-supplied check function is consulted in several modes to
 * decide skipping and fading. Every public method except Init throws until Init has run, and
 * Dispose returns the object to that uninitialized state.
 */
using UnityEngine;
using System.Runtime.InteropServices;



public class CMovie
{
	protected const string TEXTPAC_NAME = "event/text/mvtxt";

	//Unityムービー用変数
	protected MovieControl	mMovieCtrl;				//Unityムービーコントロール用変数
	
	//CCファイル用変数
	protected CMessage      mCMes;
	/// <summary>
	/// Called with an eMOVIE_EXTFUNC mode; a true result in the skip or fade-end mode stops the
	/// movie.
	/// </summary>
	protected CHECK_FUNCMOVIE mSkipCheckFunc;				//スキップボタンが押されたかどうかチェック用関数
	/// <summary>
	/// Head of the cue list, in the order the cue file gives the tags.
	/// </summary>
	protected MOVIE_CTRL_TAG	mMovieTagList;
	/// <summary>
	/// Cursor into the cue list: the tail while parsing, then the next cue not yet fired during
	/// playback.
	/// </summary>
	protected MOVIE_CTRL_TAG	mMovieTagNow;
	
	//CC命令タグ管理用リスト
	public class MOVIE_CTRL_TAG
	{
		public int			code;
		public int			frame;
		/// <summary>
		/// Message number for caption and staff-roll cues, or -1 when the tag gave none.
		/// </summary>
		public int			number;
		public MOVIE_CTRL_TAG	next;
		public MOVIE_CTRL_TAG(int c, int f, int n)
		{
			code = c;
			frame = f;
			number = n;
			next = null;
		}
	};
	
	//ムービーコントロールコード
	protected enum eMOVIE_CONTROL_CODE
	{
		MCC_NONE,
		MCC_MESMAKE,             //メッセージ表示
		MCC_MESADD,              //メッセージ表示
		MCC_MESCLOSE,            //メッセージクローズ
		MCC_VOICE_OPEN,          //ボイス再生
		MCC_VOICE_PLAY,          //ボイス再生
		MCC_VOICE_CLOSE,         //ボイスクローズ
		MCC_STAFF_ROLL_READY,
		MCC_STAFF_ROLL_START,
	};

	//特殊機能のチェックモード(初期化orチェック)
	public enum eMOVIE_EXTFUNC
	{
		MOVIE_EXTFUNC_INIT = 0,
		MOVIE_EXTFUNC_PLAY ,
		MOVIE_EXTFUNC_SKIPBTN ,
		MOVIE_EXTFUNC_FADEBTN ,
		MOVIE_EXTFUNC_FADEENDCHECK ,
	};

	// コンストラクタ
	public CMovie()
	{
	}
	
	//Unityムービーを初期化する前に一度呼ぶスキップ処理なしデフォルト版
	public void Init(string movie_name, bool play_sound, bool use_msg)
	{
		// The default check always returns false, so such a movie cannot be skipped and only ends
		// on FINISHED.
		Init(movie_name, play_sound, use_msg, new CHECK_FUNCMOVIE(DefaultMovieSkipCheck));
	} 
	
	//Unityムービーを初期化する前に一度呼ぶ
	public void Init(string movie_name, bool play_sound, bool use_msg, CHECK_FUNCMOVIE skip_chk_func)
	{
		// A second Init without Dispose throws; Dispose clears mMovieCtrl, so the object can be
		// initialized again.
		if (mMovieCtrl != null)
		{
			throw new ScriptAssertException("CMovie(Init) : Already Initialized");		
		}
		
		if(skip_chk_func == null)mSkipCheckFunc = new CHECK_FUNCMOVIE(DefaultMovieSkipCheck);
		else mSkipCheckFunc = skip_chk_func;
		
		mMovieCtrl = new MovieControl();
		mMovieCtrl.Load(movie_name, play_sound);
		
		// Without captions mCMes stays null, and every message cue becomes a no-op.
		if(use_msg)ReadMovieCCFile(movie_name);
	} 

	//Unityムービー管理関数
	public int Step()
	{
		// 1 means keep calling Step; MovieFinishedProc returns 0 to signal the end.
		int ret = 1;		//制御継続
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(Step) : not Initialized");		
		}
		
		switch (mMovieCtrl.GetState())
		{
			case MovieControl.MOVIE_STATE.NOT_LOADED:
				// Returns 1 while loading, so the caller keeps stepping until the state changes.
				mMovieCtrl.LoadStep();
				break;
			case MovieControl.MOVIE_STATE.LOADED:
				Start();
				//念の為初期化チェック
				mSkipCheckFunc(CMovie.eMOVIE_EXTFUNC.MOVIE_EXTFUNC_PLAY);
				break;
			case MovieControl.MOVIE_STATE.PLAYING:
				// The || short-circuits, so the fade-end check is not made in a frame where the
				// skip check already returned true; otherwise cues fire with no stream and zero
				// volume, so StepMovieCC never steps a stream from here.
				if(mSkipCheckFunc(CMovie.eMOVIE_EXTFUNC.MOVIE_EXTFUNC_SKIPBTN)       || 
				   mSkipCheckFunc(CMovie.eMOVIE_EXTFUNC.MOVIE_EXTFUNC_FADEENDCHECK)
				  )ret = MovieFinishedProc();
				else  
				{
					//フェードボタンチェック
					mSkipCheckFunc(CMovie.eMOVIE_EXTFUNC.MOVIE_EXTFUNC_FADEBTN);
					
					//CC制御
					StepMovieCC(mCMes, null, 0.0f, mMovieCtrl.GetFrame());
					
					//各セマフォの更新
					if (mCMes != null) {
						mCMes.Step();
						mCMes.Draw();
					}
				}
				break;
			case MovieControl.MOVIE_STATE.FINISHED:
				ret = MovieFinishedProc();
				break;
		}
		return ret;
	}

	public void Pause()
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(Pause) : not Initialized");		
		}
		
		mMovieCtrl.Pause();
		// The staff roll is paused together with the movie.
		StaffRollUI.PauseStaffRoll();
	}

	public void Resume()
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(Resume) : not Initialized");		
		}
		
		mMovieCtrl.ReStart();
		StaffRollUI.RestartStaffRoll();
	}

	// ムービーの一時停止中かどうか?
	public bool IsPause()
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(IsPause) : not Initialized");		
		}
		
		return mMovieCtrl.IsPause();
	}

	// ムービーの再開・再生を開始します.
	public void Start()
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(Start) : not Initialized");		
		}
		
		Visible(true);
		
		if (mCMes != null) {
			// Any caption window left open is closed before playback starts.
			mCMes.CloseMesWin();
		}
		 
		mMovieCtrl.Play();
		// Rewinds the cue cursor so cues fire again from the first one.
		mMovieTagNow = mMovieTagList;
		
		mSkipCheckFunc(CMovie.eMOVIE_EXTFUNC.MOVIE_EXTFUNC_INIT);
	}

	public int GetNowFrame()
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(GetNowFrame) : not Initialized");		
		}
		
		return mMovieCtrl.GetFrame();		
	}

	public double GetNowTime()
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(GetNowTime) : not Initialized");		
		}
		
		return mMovieCtrl.GetTime();		
	}

	public void Visible(bool visible)
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(Visible) : not Initialized");		
		}
		
		mMovieCtrl.SetActive(visible);
	}

	public void Dispose()
	{
		if (mMovieCtrl == null)
		{
			throw new ScriptAssertException("CMovie(Start) : not Initialized");		
		}
		
		// Shown again before unloading; after this, every method except Init throws.
		Visible(true);
		mMovieCtrl.UnLoad();
		mMovieCtrl = null;
		
		if (mCMes != null) {
			mCMes.CloseMesWin();
		}
		
		StaffRollUI.QuitStaffRoll();
		
		mCMes = null;
		mMovieTagList = null;
		mMovieTagNow = null;
	}
	
	//CCファイル関数
	//****************************************
	// タグ名：TAG（ムービーのタグ名を + - で区切る)
	//      n：格納要素数（2 or 3）
	//param1：璽惢
	//      1：メッセージ表示メイク
	//      2：メッセージ表示　追加
	//      4：ボイス再生
	//      8：スタッフロール開始
	//param2：指定フレーム
	//param3：指定した番号の台詞（存在するのは、メッセージ、ボイスの２つ）
	//****************************************
	protected int mgTAG(SPI_STACK p, int n)
	{
		// Invoked by the interpreter for each TAG entry; reads code and frame, then a message
		// number only for codes 1, 2, 4 and 8 when more than two values were given. Example:
		// values 1, 120, 5 give code 1, frame 120, number 5; values 3, 200 give code 3, frame 200,
		// number -1.
		int code = strinput.spiGetStackInt(p++);
		int frame  = strinput.spiGetStackInt(p++);
		int num = -1;
		switch(code)
		{
			case 1:  //メッセージ表示メイク
			case 2:  //メッセージ表示　追加
			case 4:  //ボイス再生
			case 8:  //スタッフロール開始
				if(2 < n)num = strinput.spiGetStackInt(p++);
				break;
		}
		
		MOVIE_CTRL_TAG tag = new MOVIE_CTRL_TAG(code, frame, num);
		// mMovieTagNow serves as the tail pointer while parsing, so tags are appended in file
		// order.
		if(mMovieTagList == null)
		{
			mMovieTagList = tag;
			mMovieTagNow = tag;
		}
		else
		{
			mMovieTagNow.next = tag;
			mMovieTagNow = tag;
		}
		
		return 0;
	}

	protected void ReadMovieCCFile(string moviename)
	{
		SPI_TAG_PARAM[]	mgTagTable;
		// Maps the TAG keyword of the cue file to mgTAG.
		mgTagTable = new SPI_TAG_PARAM[]
		{
			new SPI_TAG_PARAM("TAG",		new SPI_FUNC(mgTAG)),
		};
		
		// Cleared first, so a reload starts from an empty list and no caption object.
		mMovieTagList = null;
		mMovieTagNow = null;
			
		mCMes = null;
		
		string msg_name = GetMovieTextFileName(moviename, ".txt");
		
		FileBytePtr anker = new FileBytePtr(new BytePtr());
		int size;
		// Caption text comes from a language-specific pack; anker is reused below for the cue
		// pack.
		if (lang_func.LoadFile2_Lang(TEXTPAC_NAME + ".pac", ref anker, out size)) {
			// ファイル名 ボイス・メッセージ
			FileBytePtr TextPack = file.GetPackFile (anker, msg_name, out size);
			if (TextPack != null && 0 < size) {
				// Copies the packed entry into anker so its bytes can be taken as a standalone
				// buffer.
				Conversion.memcpy (anker, TextPack, size);
				byte[] text_data = anker.bytes;

				if (text_data != null) {
					mCMes = new CMessage((IMessageControl)MessageWindowManager.Instance.Controller);
					mCMes.Init ();
					mCMes.Preset (0);
					mCMes.SetVoiceStreamFlag (true);
					mCMes.SetMesFileBuff (text_data, size);
				
					mCMes.DrawOkuri = false;
					mCMes.CloseSeFlg = false;
				}
			}
		}

		msg_name = GetMovieTextFileName(moviename, ".cfg");
		
		// The cue config pack is loaded without language selection.
		if(file.LoadFile2("event/text/mvtxt_cfg.pac", ref anker, out size))
		{
			FileBytePtr TextPack = file.GetPackFile (anker, msg_name, out size);
			if (TextPack != null && 0 < size)
			{
				Conversion.memcpy (anker, TextPack, size);
				byte[] text_data = anker.bytes;
				if (text_data != null)
				{
					CScriptInterpreter mSIpreter = new CScriptInterpreter();
					mSIpreter.SetTag(mgTagTable);
					mSIpreter.SetScript(text_data, (int)size);
					mSIpreter.Run();
					// Parsing left the cursor at the tail, so it is rewound to the head.
					mMovieTagNow = mMovieTagList;
				}	
			}
		}
	}
	
	protected void StepMovieCC(CMessage mes, CStrmObj strm, float v_vol, int cnt)
	{
		// Fires cues in list order while their frame has been reached; the first cue still in the
		// future stops the walk, so cues must be listed in ascending frame order. Example: with
		// cues at frames 10 and 30 and cnt 25, only the first fires; if cnt then jumps to 40, the
		// second fires in that same call.
		while(mMovieTagNow != null)
		{
			if(mMovieTagNow.frame <= cnt)
			{
				switch(mMovieTagNow.code)
				{
					case (int)eMOVIE_CONTROL_CODE.MCC_MESMAKE:
						if (mes != null) {
							mes.AbsFukidashiPosSet(8);
							mes.MakeMesWin(GetMesString(mes, mMovieTagNow.number));							
						}
						break;
					case (int)eMOVIE_CONTROL_CODE.MCC_MESADD:
						if (mes != null) {
							mes.AbsFukidashiPosSet(8);
							mes.MakeMesWinAdd(GetMesString(mes, mMovieTagNow.number));
							mes.GoNextPage();
						}
						break;
					case (int)eMOVIE_CONTROL_CODE.MCC_MESCLOSE:
						if (mes != null) {
							mes.CloseMesWin();
						}
						break;
					case (int)eMOVIE_CONTROL_CODE.MCC_VOICE_OPEN:
						break;
					case (int)eMOVIE_CONTROL_CODE.MCC_VOICE_PLAY:
						break;
					case (int)eMOVIE_CONTROL_CODE.MCC_VOICE_CLOSE:
						break;

					// ムービーとスタッフロールのタイミングを調整
					case (int)eMOVIE_CONTROL_CODE.MCC_STAFF_ROLL_READY:
						// Only opens the staff roll UI; scrolling begins with the START cue.
						FieldGUIManager.Get().OpenStaffRoll();

						break;
						
					// Starts the roll with the tag's number and this movie, then rewinds the roll
					// to its first entry.
					case (int)eMOVIE_CONTROL_CODE.MCC_STAFF_ROLL_START:
						//スタッフロールの開始
						StaffRollUI.StartStaffRoll(mMovieTagNow.number, this);
						
						StaffRollUI.ToFirstStaffRoll();
						break;
				}
				
				// The cursor advances only after a cue is handled, so each cue fires once per
				// playback.
				mMovieTagNow = mMovieTagNow.next;
			}
			else
			{
				break;
			}
		}
		
		if(strm != null)strm.Step();

	}

	//番号の台詞を読み込む
	protected string GetMesString(CMessage mes, int mes_no)
	{
		// Returns null when there is no caption object or buffer; otherwise the number selects an
		// entry through CMessage.GetBuffMesIdPtr.
		string	ptr = null;
		
		if (mes != null)
		{
			string mes_data = mes.GetMesFileBuff();
			int mes_size = mes.GetMesFileSize();
			if (mes_data != null && 0 <= mes_size) {
				ptr = CMessage.GetBuffMesIdPtr(mes_data, mes_size, mes_no);
			}
		}
		
		return ptr;
	}

	protected string GetMovieTextFileName(string movie_name, string addExtName)
	{
		string	text_name;
		string	file_name = string.Empty;
		
		if (movie_name == null) {
			return string.Empty;
		}
		
		//拡張子を除外
		int len = movie_name.Length;
		// Drops the last four characters, taking a four-character extension such as .mp4 for
		// granted.
		file_name = movie_name.Substring(0, len - 4);
		
		//前バージョンのムービーファイル名から「_W」を除外
		len = file_name.Length;
		if (file_name[len - 1] == 'W' && file_name[len - 2] == '_') {
			file_name = file_name.Substring(0, len-2);
		}
		
		//拡張子付加
		file_name += addExtName;
		
		//ファイル名だけ取り出し
		int pos = file_name.LastIndexOf("\\");
		// A backslash takes precedence; the forward slash is searched only when no backslash
		// exists. Example: movie/op_W.mp4 with .txt becomes movie/op_W, then movie/op, then
		// movie/op.txt, and finally op.txt.
		if (pos == -1) pos = file_name.LastIndexOf("/");
		if ( pos == -1)
		{
			text_name = file_name;
		}
		else
		{
			text_name = file_name.Substring(pos + 1);
		}
		
		return text_name;
	}
	
	// ムービー終了
	protected int MovieFinishedProc()
	{
		// Stops playback and closes captions; the 0 tells Step's caller that the movie is over.
		mMovieCtrl.Stop();
		
		if (mCMes != null) {
			mCMes.CloseMesWin();
		}
		
		return 0;
	}
	
	//スキップなしムービー用の初期化関数
	protected bool DefaultMovieSkipCheck(CMovie.eMOVIE_EXTFUNC mode)
	{
		return false;
	}
}
