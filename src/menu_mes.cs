/*
 * Holds a menu font preset and a static toolkit for game message windows: layout constants and
 * message-number helpers, a parser that turns an '@'-tagged text file into a linked list of
 * numbered messages, and lookups over that list. Other helpers drive a message window from pad
 * input, run a yes/no choice, and fill equipment and party-status windows. Two static fields are
 * shared across calls: a page counter, and the character whose mouth animation follows the talking
 * state. MessageAddOkuri resets the counter, and CheckMessageState is then polled to advance pages
 * or end the message.
 */
using System;
using System.Text;

/// <summary>
/// Font preset whose constructor applies InitFontDQ, so every instance starts with the same
/// clearance and small font mode.
/// </summary>
public class CDQMenuFont : CFont {
	public CDQMenuFont() {
		InitFontDQ();
	}

	public void SetPersonStatusFontColor(float hprate) {
	}

	/// <summary>
	/// Calls Init first, then sets clearance and mode, so the last two settings follow whatever
	/// Init sets up.
	/// </summary>
	public void InitFontDQ() {
		Init();
		SetClearance(16, 20);
		SetFontMode(font.FONT_MODE.SMALL);
	}
}

public static class menu_mes
{
	public const int DISP_SAFETY_W   = (20);
	public const int DISP_SAFETY_H   = (16);

	public const int CMD_PUT_LIMMIT_LEFT  = (20);
	public const int CMD_PUT_LIMMIT_TOP   = (16);

	/// <summary>
	/// Absolute safe drawing box: x from 20 to 492 and y from 16 to 432.
	/// </summary>
	public const int DISP_SAFETY_ABS_LX  = (20);
	public const int DISP_SAFETY_ABS_RX  = (492);
	public const int DISP_SAFETY_ABS_TY  = (16);
	public const int DISP_SAFETY_ABS_BY  = (432);

	/// <summary>
	/// Window size unit; AdjustWindowRect rounds right and bottom up to multiples of these values.
	/// </summary>
	public const int CMDMES_WINCELLW = (18);
	public const int CMDMES_WINCELLH = (18);

	public const int CMDMES_WINCELL_DRAWOFS_W = (2);
	public const int CMDMES_WINCELL_DRAWOFS_H = (2);

/// 文字タイプ 左揃え
	public const int STR_ADD_LEFT  		 = (0);
/// 文字タイプ 右揃え
	public const int STR_ADD_RIGHT  	 = (1);

	public enum DQMES_CURSOR_CTRL
	{
		NONE		= 0,	///< カーソル移動制限なし（外にいくといなくなる）
		UDLIMMIT	= 1,	///< 上下のみカーソル移動制限
		UDLIMMITLOOP = 2,	///< 上下のみカーソル移動制限+逆に行くと反対側へ
		LRLIMMITLOOP = 3,   ///< 左右のみカーソル移動制限+逆に行くと反対側へ
		PAGELIST	= 4,	///< 複数点滅カーソル(・・▲▼無視)
	}

	public enum DQ_WINTYPE
	{
		_NORMAL	= 0,
		INDEX_LINE,
		MAGIC_LINE,
		SYOHIMP_LINE,
		ITEMANALYZE_LINE,
		BPHURIWAKE_LINE,	///< 力の振り分けメッセージ用(攻撃力)
		SPHURIWAKE_LINE,	///< 力の振り分けメッセージ用(すばやさ)
		WINTYPE_36,			///< 必殺時のポーズ抜け(攻撃力)
		WINTYPE_38,			///< 必殺時のポーズ抜け(すばやさ)
		WINTYPE_40,			///< 必殺時のポーズ抜け(力すばやさプラス)
		DQ_WINTYPE_TUYOSA_PARAM,	//!<追加　強さ表示の強さの全体に使います

		DQ_WINTYPE_EXT_CUSTOM	= (11),		//!<追加　11から追加　強さ表示の強さの全体に使います
	}

	private enum MENU_MES_PRIM
	{
		NOMRAL = 0,
	}

	public enum MES_CHKSTATE
	{
		CONTINUE = 0,
		END = 1,
		GOPAGE = 2,
	}

	/// <summary>
	/// Bit flags tested with &amp; against the syssnd argument of CheckMessageState; MES_KEYSND_ALL
	/// sets both the END and PAGE bits.
	/// </summary>
	public const int MES_KEYSND_NON = (0x000000000);	///< キー入力によるSE再生無し
	public const int MES_KEYSND_END = (0x000000001);	///< キー入力によるSE再生end
	public const int MES_KEYSND_PAGE = (0x000000002);	///< キー入力によるSE再生page
	public const int MES_KEYSND_ALL = (0x00000FFFF);	///< キー入力によるSE再生all

	/// <summary>
	/// Bits combined by GetMessageOkuri; a result of 3 means both the page and the skip buttons are
	/// held.
	/// </summary>
	public const int MESOKURI_PAGE = (0x00000001);
	public const int MESOKURI_SKIP = (0x00000002);


	public enum DQMES_ADJBIT
	{
		MES_ADJ_R_RIGHT			= (1 << 0),
		MES_ADJ_R_LEFT			= (1 << 1),

		MES_ADJ_L_RIGHT			= (1 << 2),
		MES_ADJ_L_LEFT			= (1 << 3),

		MES_ADJ_TOP_DOWN		= (1 << 4),
		MES_ADJ_TOP_UP			= (1 << 5),

		MES_ADJ_BTM_DOWN		= (1 << 6),
		MES_ADJ_BTM_UP			= (1 << 7),

		MES_ADJ_SIZE_W_SAME		= (1 << 14),	///< 左右のサイズを合わせる
		MES_ADJ_SIZE_H_SAME		= (1 << 15),	///< 上下のサイズを合わせる

		MES_ADJ_SIZE_PAGEMARKOR	= (1 << 18),	///< ページマーカー追加してとっておく

		MES_ADJ_MODE_0			= (1 << 24),	///< 合わせ方モード0
		MES_ADJ_MODE_1			= (1 << 25),	///< 合わせ方モード1

		MES_ADJ_LIMIT_HOR		= (1 << 30),	///< 横画面オーバーで止まる
		/// <summary>
		/// Sets only the sign bit, so this member's int value is negative, unlike the other flags.
		/// </summary>
		MES_ADJ_LIMIT_VER		= unchecked((int)(1 << 31)),	///< 縦画面オーバーで止まる
	}

	public enum DQMES_ADJUST
	{
		NORMAL,
		CURSOR,
		CENTER,
	}

	public const int NRL_YESNO_X  = (400);
	public const int NRL_YESNO_Y  = (250);

	/// <summary>
	/// Counts pages advanced since the last MessageAddOkuri; CheckMessageState increments it and
	/// MesPageCnt reads it.
	/// </summary>
	public static short local_mes_page_cnt;
	/// <summary>
	/// Character whose mouth animation MenuCtrlMesTalk toggles; null disables that toggling.
	/// </summary>
	public static CCharacter MenuCtrlMesChara;

	public const uint DQMES_FONT_PINCHI_COLOR = (0x80326480);//!<追加
	public const uint DQMES_FONT_HINSHI_COLOR = (0x80324B73);//!<追加

	////////////////よく使う色/////////////////
	public const uint DQMES_FONT_DEAD_COLOR = (0x80333366);//!<追加

	// コマンド戦闘用追加定数
	public const int DQMES_BATTLECMD_MESOFFSET = (1000);	//!<戦闘コマンドはメッセージスクリプトの番号は1000以降を使っている

	public const float DQMES_BTLSPEED_DEF = (2.0f);
	public const float DQMES_SHOPSPEED_DEF = (1.8f);

	// 数値系メッセージ表記の際にデフォルトで付けたいスペースの数
	// フォントによって、このDEFは変える。
	public const int DQMES_NUMBER_CLEARANCE = (0);

	/// <summary>
	/// Two font heights plus MENU_FONT_H + 1, so with FontH 24 the height is 24*2+25 = 73.
	/// </summary>
	public static int MES_EQPINFO_H(CDQMes _o) { return _o.FontH * 2 + MENU_FONT_H + 1; }

	public static int MMSG_ITEMCTRL(int _num) { return _num; }
	/// <summary>
	/// Maps a 1-based index to a message number: MMSG_STRCTRL(1) is 200 and MMSG_STRCTRL(5) is 204.
	/// </summary>
	public static int MMSG_STRCTRL(int _num) { return 200 + _num - 1; }
	public static int MMSG_ENEMYLIST_NO(int _num) { return 35 + _num - 1; }
	public static int MMSG_SKILLLIST_NO(int _id) { return 1120 + _id; }

	public const int DQ_FONT_MENU_H = 25;
	public const int WIN_DRAWLINE_MODE_INDEX_H = 29;
	public const int WIN_DRAWLINE_MODE_MAGIC_H = 28;

	// 装備表示によるkariタイプ用のｙ補正値
	public const int DQEQUIPMENT_DISP_NORMALX = (-12);
	public const int DQEQUIPMENT_DISP_NORMALY = (6);
	public const int DQEQUIPMENT_DISP_KETASOROEX = (-10);

	public const uint DQMES_FONT_BLACK = (0x80060606);

	public const int DQMES_CHARANUM_LIMMIT = (9);
	public const int DQMES_NRLACT_CHR_LIMMIT = (7);

	public const int DQMES_ITEM_COMMENT_WINW = (7 * 22);
////////////////////////////////////////////////////////////////
	public const int ITEMANAME_CAP = 1;

	//font/cfont.hから侵食
	/////////////////////////////////////
	public const int MENU_FONT_W = 15;
	public const int MENU_FONT_H = 24;

	public const int DQMES_DELTA_OFFSETX = (4);
	public const int DQMES_DELTA_OFFSETY = (3);

	/// <summary>
	/// Returns BytePtr.Null when ftop is empty, otherwise an MES_STRING_X_TABLE whose msg list
	/// holds messages in file order, built in a single forward scan of the decoded text.
	/// </summary>
	public static object LoadIDMessageText(mgCStack stack, BytePtr ftop, int fsize, bool utf8 = true)
	{
		if (!ftop)
			return BytePtr.Null;

		// ("IDM".Length >> 4) + 1 is 1, so the head is one 16-byte block holding the UTF-16 bytes
		// of "IDM" (6 bytes) followed by zeros.
		var head_num = ("IDM".Length >> 4) + 1;
		var buff = new MES_STRING_X_TABLE() { head = new BytePtr(new byte[head_num * (16)]) };
		var header = Encoding.Unicode.GetBytes("IDM");
		Buffer.BlockCopy(header, 0, buff.head.bytes, buff.head.pos, header.Length);

		// Decodes fsize bytes as UTF-8 or as another encoding chosen by the utf8 flag; all further
		// parsing works on characters.
		var buffString = ftop.GetString(fsize, utf8);

		int idOffset = 0;
		MESSAGE_TEXT lastMessage = null;
		for (int i = 0; i < buffString.Length; )
		{
			// Only an '@' that has at least one character after it starts a tag; everything else
			// between tags is skipped one character at a time.
			if (buffString[i] != '@' || i + 1 >= buffString.Length)
			{
				++i;
				continue;
			}

			// An "@I" tag sets the id offset: it skips eight characters counted from the '@',
			// reads the digits there and keeps that number for every following message.
			if (buffString[i + 1] == 'I')
			{
				i += 8;
				int idOffsetBegin = i;
				while ('0' <= buffString[i] && buffString[i] <= '9')
					++i;

				var id = buffString.Substring(idOffsetBegin, i - idOffsetBegin);
				idOffset = Conversion.atoi(id, 0);

				continue;
			}
			else
			{
				// Each other tag makes a new node and links it after the previous one; the first
				// node becomes the list head.
				var mes = new MESSAGE_TEXT() { mes_id = 0, text = null, next = null };
				if (lastMessage != null) lastMessage.next = mes;
				if (buff.msg == null) buff.msg = mes;

				++i; // '@'
				int id_begin = i;
				while (i < buffString.Length && ('0' <= buffString[i] && buffString[i] <= '9'))
					++i;
				var id_number = buffString.Substring(id_begin, i - id_begin);
				// The digits right after '@' plus the current offset give the id, so with offset
				// 100 the tag "@5" yields id 105; with no digits atoi gets an empty string.
				mes.mes_id = Conversion.atoi(id_number, 0) + idOffset;

				// The rest of the tag line is ignored; text begins on the next line, and a tag
				// with no newline after it ends the parse.
				i = buffString.IndexOf('\n', i);
				if (i < 0) break;
				++i;

				// Parse the rest
				var text = new StringBuilder();
				// Collects characters, newlines included, until a newline directly followed by
				// '@'; that newline is not appended, and the loop leaves i on it so the outer scan
				// finds the next tag.
				for (; i < buffString.Length; ++i)
				{
					// '\r' + '\n'.
					if (buffString[i] == '\r')
						++i;

					// '//' mean commented.
					if (i + 1 < buffString.Length && buffString[i] == '/' && buffString[i + 1] == '/')
					{
						// Skip the comment.
						i = buffString.IndexOf('\n', i);
						// A "//" comment on the last line ends all parsing, because i is -1 here.
						if (i < 0) break;
						// If the line after the comment starts a tag, the message ends; otherwise
						// the comment's own newline is dropped by the loop's ++i.
						if (i + 1 < buffString.Length && buffString[i + 1] == '@') break;
						continue;
					}

					if (i + 1 < buffString.Length && buffString[i] == '\n' && buffString[i + 1] == '@')
						break;

					text.Append(buffString[i]);
				}

				mes.text = text.ToString();

				lastMessage = mes;
				// Ends the outer scan when a comment search ran off the end of the text.
				if (i < 0) break;
			}
		}
		return buff;
	}

	/// <summary>
	/// Walks the list from the head and returns the text of the first node whose id matches, so
	/// with duplicate ids the earliest one wins; a missing id or an object of another type gives
	/// null.
	/// </summary>
	public static string GetIDMessageText(object buff, int mes_id)
	{
		if (buff == null)
			return null;

		var bufferTable = buff as MES_STRING_X_TABLE;
		if (bufferTable != null)
		{
			for (var it = bufferTable.msg; it != null; it = it.next)
				if (mes_id == it.mes_id)
					return it.text;
		}

		return null;
	}

	public static MESSAGE_TEXT GetMessageTextForDebug(string buff)
	{
		return null;
	}


	/* ------------------------------------------------------------------
	 * コマンド戦闘用環境定義
	 * ---------------------------------------------------------------- */
	public static void prim_env_menu_mes(mgCDrawPrim dprim, int envtype)
	{
	}

	public enum MES_USERSTS { NORMAL, DEAD, DOKU_HIGH, DOKU, CURSE, };

	public class MES_STRING_VAR
	{
		public int id;
		public uint adr;	//U4*

		public MES_STRING_VAR() { }

		public void Load(ref BytePtr p)
		{
			id = p.GetInt32();
			adr = p.GetUInt32();
		}
	};

	public class MES_STRING_VAR_TABLE : CppClass
	{
		public int num;  ///< テーブル数
		public int len;  ///< テーブル全体の長さ（バイトサイズ）
		public MES_STRING_VAR[] data;

		public MES_STRING_VAR_TABLE() { }

		/// <summary>
		/// Reads num and len as two int32 values, then num entries, each an int32 id and a uint32
		/// read in that order by MES_STRING_VAR.Load.
		/// </summary>
		public static MES_STRING_VAR_TABLE LoadCreate(BytePtr p, mgCStack stack)
		{
			MES_STRING_VAR_TABLE mes_data = new MES_STRING_VAR_TABLE();
			mes_data.num = p.GetInt32();
			mes_data.len = p.GetInt32();
			// The GetInt32 calls advance p past the header made of num and len.
			// The entry table is assumed to hold constructed objects before Load is called on each
			// one.
			mes_data.data = mg_memory.NEW_TABLE<MES_STRING_VAR>(null, mes_data.num);
			for (int i = 0; i < mes_data.num; i++)
				mes_data.data[i].Load(ref p);

			return mes_data;
		}
	};

	/// <summary>
	/// Unit 0 gets message 1048 and every other id gets 1236.
	/// </summary>
	public static int GetCurseMesNo(int unit_id)
	{
		if (unit_id == 0)
		{ /* 主人公 */
			return 1048;
		}
		else
		{ /* 仲間とか */
			return 1236;
		}
	}

	/*******************************************************************************
	* 状態情報チェック
	* @param return
	* @param) MES_USERSTS 返し値。
	****************************************************************************/
	public static MES_USERSTS _status_check(int unit_id)
	{
		// Checked in a fixed order: no data gives NORMAL, HP below 1 gives DEAD, and otherwise
		// status bits are tested.
		DQ_PERSON_STATUS_PARAM p_data = dq_main.SaveData.UserData.GetUnitParamCharaID(unit_id);

		if (p_data == null)
		{
			return MES_USERSTS.NORMAL;
		}
		else if (p_data.GetHp() < 1)
		{
			return MES_USERSTS.DEAD;
		}
		else
		{
			MES_USERSTS	ret = MES_USERSTS.NORMAL;

			// The first matching bit wins, so a unit with both bits set reports DOKU_HIGH; unit 0
			// can never get CURSE.
			if (p_data.CheckStatusInfo(0x200000L) != 0)
			{ /* 2倍? */
				ret = MES_USERSTS.DOKU_HIGH;
			}
			else if (p_data.CheckStatusInfo(0x400000L) != 0)
			{ /* 毒 */
				ret = MES_USERSTS.DOKU;
			}
			else if (unit_id != 0 &&
					p_data.CheckStatusInfo(0x2000000L) != 0) /* 主人公は呪い無い */
			{ /* 呪い*/
				ret = MES_USERSTS.CURSE;
			}

			return ret;
		}
	}

	/*******************************************************************************
	* キャラクターIDから名前のメッセージIDを返す(ゲームメッセージ用)
	* @param return
	* @param) int		名前IDからメッセージIDに変換して返す
	****************************************************************************/
	public static int	GetDQCharacterNameID(int unit_id)
	{
		// Ids in 0..UNIT_ID_MAX-1 map to the base name message plus the id, so id 2 gives base+2;
		// any other id returns 0.
		int ret = 0;

		if (0 <= unit_id &&
			unit_id < (int)CUserData.UNIT_ID_NO.UNIT_ID_MAX)
		{
			ret = (unit_id + (int)MESS_CS_CHARANAME.MSG_CS_CHARA_AROUSU_RIKU);
		}

		return ret;
	}

	/// <summary>
	/// Each direction moves select by one only when its key is down and check_keyinput_loop_stop
	/// does not block it; both checks run, so two keys in one call can cancel out.
	/// </summary>
	public static void dq_input_keyctrl(ref int select, int min, int max)
	{
		if (menuutil.CheckKeyDown(4096) &&
			!menuutil.check_keyinput_loop_stop(4096, select, -1, min, max))
		{
			select = select - 1;
		}

		if (menuutil.CheckKeyDown(16384) &&
			!menuutil.check_keyinput_loop_stop(16384, select, 1, min, max))
		{
			select = select + 1;
		}
	}

	/// <summary>
	/// InitDQMes runs before SetBuff, so the buffer is set on an already initialized message.
	/// </summary>
	public static CDQMes CreateDQMes(mgCStack stack, byte[] buff)
	{
		CDQMes mes = new CDQMes(new NullMessageControl());
		mes.InitDQMes();
		mes.SetBuff(buff);
		return mes;
	}

	public static void InitMenuCtrlMesChara()
	{
		MenuCtrlMesChara = null;
	}

	public static void AssignMenuCtrlMesChara(CCharacter2 chara)
	{
		MenuCtrlMesChara = chara;
	}

	/// <summary>
	/// Does nothing when no character is assigned; otherwise it turns the default mouth-flap
	/// texture animation on or off.
	/// </summary>
	public static void MenuCtrlMesTalk(bool flag)
	{
		if (!MenuCtrlMesChara)
			return;

		if (flag)
			MenuCtrlMesChara.TexAnimeOn("デフォルト口パク");
		else
			MenuCtrlMesChara.TexAnimeOff("デフォルト口パク");
	}

	/// <summary>
	/// Samples pad buttons 16 and 17 on each call and packs them into MESOKURI_PAGE and
	/// MESOKURI_SKIP.
	/// </summary>
	public static int GetMessageOkuri()
	{
		CPadControl pad = mloop.GetMainPadCtrl();
		bool page = pad.Btn(16);
		bool skip = pad.Btn(17);
		return (page ? MESOKURI_PAGE : 0) | (skip ? MESOKURI_SKIP : 0);
	}

	public static int MesPageCnt()
	{
		return local_mes_page_cnt;
	}

	/// <summary>
	/// Showing the page mark clears the close flag first, and hiding it sets the close flag last.
	/// </summary>
	public static void MessageOkuriSwitch(CMessage mes, bool flag)
	{
		if (flag)
		{
			mes.SetWindowCloseFlg(false);
			mes.DrawOkuri = true;
		}
		else
		{
			mes.DrawOkuri = false;
			mes.SetWindowCloseFlg(true);
		}
	}

	/// <summary>
	/// MakeMesNo is set to -1 before the message is added, and the page counter restarts at 0.
	/// </summary>
	public static void MessageAddOkuri(CMessage mes, int mes_no, bool flag = true)
	{
		mes.MakeMesNo = -1;
		mes.MakeMesWinAdd(mes_no);
		MessageOkuriSwitch(mes, flag);
		local_mes_page_cnt = 0;
	}

	/// <summary>
	/// Shows the page mark only while State() is 5 and hides it in every other state.
	/// </summary>
	public static void CheckOkuriStatus(CMessage mes)
	{
		if (!mes)
			return;

		int state = mes.State();
		if (state == 5)
			MessageOkuriSwitch(mes, true);
		else
			MessageOkuriSwitch(mes, false);
	}

	/// <summary>
	/// Polled per update: returns GOPAGE after advancing a page, END once the message is dismissed,
	/// and CONTINUE otherwise; a null message counts as END.
	/// </summary>
	public static MES_CHKSTATE CheckMessageState(CMessage mes, bool key_comp, int syssnd)
	{
		if (!mes)
			return MES_CHKSTATE.END;

		int state = mes.State();
		int okuri = GetMessageOkuri();

		// In state 5 the page mark is shown and talking stops; any page or skip input advances the
		// page, bumps the counter, restarts talking and plays SE 0 when the PAGE sound bit is set.
		if (state == 5)
		{
			MessageOkuriSwitch(mes, true);
			MenuCtrlMesTalk(false);
			if (okuri != 0)
			{
				local_mes_page_cnt++;
				mes.GoNextPage();
				MenuCtrlMesTalk(true);
				if ((syssnd & MES_KEYSND_PAGE) != 0)
					dq_sound.SystemSePlay(0);
				return MES_CHKSTATE.GOPAGE;
			}
		}
		else if (state == 3)
		{
			// In state 3 input or key_comp closes the window; the end SE plays only with the END
			// bit set and the item transfer phase not at equip confirm.
			MenuCtrlMesTalk(false);
			if (okuri != 0 || key_comp)
			{
				MessageOkuriSwitch(mes, false);
				if ((syssnd & MES_KEYSND_END) != 0 &&
					fldcmd_item._transfer_item_phase != fldcmd_item.eTRANSFERITEM_EXEMODE.TRNSITEM_EXE_EQUIP_CONFIRM)
					dq_sound.SystemSePlay(0);
				return MES_CHKSTATE.END;
			}
		}
		else
		{
			MenuCtrlMesTalk(true);
		}

		return MES_CHKSTATE.CONTINUE;
	}

	/// <summary>
	/// Positions the window before building the yes/no message, then fits the window to the cursor,
	/// selects the first choice and plays menu SE 3.
	/// </summary>
	public static void open_yesmes(CDQMes yesno_mes, int x = NRL_YESNO_X, int y = NRL_YESNO_Y)
	{
		SetMesAbs(yesno_mes, x, y);
		yesno_mes.MakeMesYesNo(90);
		yesno_mes.AdjustWinRect(DQMES_ADJUST.CURSOR);
		yesno_mes.SetSelectCursor(0);
		menuutil.MenuSePlay(3);
	}

	/// <summary>
	/// Returns 0 while undecided, 1 for the first choice, and 2 for the second choice, a cancel
	/// press, or a null message.
	/// </summary>
	public static int yesno_select(CDQMes mes)
	{
		if (!mes)
			return 2;

		int ret = 0;
		// Buttons are checked only when AddSelectCursor returns false in this call.
		if (!mes.AddSelectCursor(0, 1))
		{
			if (input.GamePad.Down(449))
			{
				ret = 2;
			}
			else if (menuutil.MenuPadDown(564, 0))
			{
				int sel = mes.GetNowSelect();
				ret = 1;
				if (sel == 1)
					ret = 2;
			}
		}
		return ret;
	}

	/// <summary>
	/// Dispatches on the runtime type; only the X table is searched, and the other two typed
	/// overloads return null.
	/// </summary>
	public static string GetMesStringData(object head, int id)
	{
		if (head == null)
		{
			return null;
		}

		if (head is MES_STRING_X_TABLE)
		{
			return GetIDMessageText(head as MES_STRING_X_TABLE, id);
		}

		if (head is MES_STRING_TABLE)
		{
			var mst = head as MES_STRING_TABLE;
			return GetMesStringData(mst, id);
		}
		else if (head is MES_STRING_VAR_TABLE)
		{
			var mst = head as MES_STRING_VAR_TABLE;
			return GetMesStringData(mst, id);
		}
		return null;
	}

	public static string GetMesStringData(MES_STRING_TABLE head, int id)
	{
		return null;
	}

	public static string GetMesStringData(MES_STRING_VAR_TABLE head, int id)
	{
		return null;
	}


	//
	//メッセージ：取得関係
	//

	public class MES_STRING
	{
		public short id;  // メッセージID
		public short table_id;///< テーブルID(0 or 1)

		public MES_STRING()
		{
		}
		public MES_STRING(short id, short table_id)
		{
			this.id = id;
			this.table_id = table_id;
		}
	}
	
	public class MES_STRING_TABLE
	{
		public int num;  ///< テーブル数
		public int len;  ///< テーブル全体の長さ（バイトサイズ）
		public int[] dmy = new int[2];  ///< ダミー（卓袱台返し技）
		public MES_STRING data = new MES_STRING(); ///< メッセージID情報配列の数だけ作る。
		public MES_STRING_TABLE()
		{
		}
		/// <summary>
		/// Reads num, len, two filler ints and then only one id/table_id pair from the start of the
		/// bytes.
		/// </summary>
		public MES_STRING_TABLE(byte[] bytes)
		{
			var bp = new BytePtr(bytes);
			num = bp.GetInt32();  
			len = bp.GetInt32();  
			bp.GetInt32Array(dmy);
			data.id = bp.GetInt16();  // メッセージID
			data.table_id = bp.GetInt16(); ///< テーブルID(0 or 1)
		}

	}
	public class MES_STRING_X_TABLE
	{
		public BytePtr head;
		public MESSAGE_TEXT msg; ///< メッセージID情報配列の数だけ作る。

		public MES_STRING_X_TABLE() { }
	}

	public class MESSAGE_TEXT
	{
		public int mes_id;
		public string text;
		public MESSAGE_TEXT next;
		public MESSAGE_TEXT() { }
	}

	public class MES_TEXT_INFO
	{
		public int size;            ///< iメッセージ全体のサイズ（ヘッダー含む）
		public BytePtr buff;		///< iメッセージデータ全体へのポインタ

		public MES_TEXT_INFO() { } //! CStack対応。
	};

	//--------------------------------------------------------------

	///////////////////////////////////////////////////////////////////////////////
	//各メッセージの拡張
	///////////////////////////////////////////////////////////////////////////////

	public static void ConvIntToStr(int val, ref string str, bool force_2byte = false)
	{
	}

	public static void ConvIntToStr(int val, string str, int dir, int keta, bool force_2byte = false)
	{
	}

	public static void StrCatGaijiCtrlCode(string src, int add_code)
	{
	}

	/// <summary>
	/// Overwrites buff with "[lv]", optional padding and the converted digits, and returns 0.
	/// </summary>
	public static int GetLvString(ref string buff, int lv, bool add_space_f = true)
	{
		string	convBuff = string.Empty;

		menuutil.ConvertNumberToStringNumber(ref convBuff, lv);

		buff = "[lv]";

		// Pads two spaces per missing digit up to three: level 7 gets 4, 99 gets 2, 100 gets 0,
		// and four or more digits give a negative count, so no padding.
		int spaceNum = 2 * (3- menuutil.GetNumberKeta(lv));
		if (add_space_f)
		{
			for (int i=0; i < spaceNum; ++i)
			{
				buff += " ";
			}
		}

		buff += convBuff;

		return 0;
	}

	/// <summary>
	/// Width 15 is used only for Japanese; every other language gets 16.
	/// </summary>
	public static int GetDefaultFontW()
	{
		if (lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_NIPPON)
			return MENU_FONT_W;
		else
			return 16;
	}

	public static string GetTacticsString(int tac_id)
	{
		return MsgUtility.GetBattleTacticsString((PLAYER_AI_TYPE)tac_id);
	}

	/*------------------------------------------------------------------
	 * サイズをウィンドウサイズ単位の丁度良いサイズに切り上げる
	 * ----------------------------------------------------------------*/
	public static void AdjustWindowRect(mgIRECT pRect)
	{
		// Rounds right and bottom up to whole cells and leaves left and top alone: right 40 gives
		// 40/18 = 2 with remainder 4, so 3 cells, or 54.
		int Val = (pRect.right / CMDMES_WINCELLW);

		if (pRect.right % CMDMES_WINCELLW != 0)
			Val++;

		pRect.right = Val * CMDMES_WINCELLW;
		
		Val = (pRect.bottom / CMDMES_WINCELLH);

		if (pRect.bottom % CMDMES_WINCELLH != 0)
			Val++;

		pRect.bottom = Val * CMDMES_WINCELLH;
	}

	//
	// バナーウィンドウ用
	//
	public static string GetMessageString(int mes_no, MES_TEXT_INFO mes_txt)
	{
		string buff = CMessage.GetBuffMesIdPtr(mes_txt.buff.ToString(), mes_txt.size, mes_no);
		return buff;
	}

	public static void MakeDQMesText(CMessage mescls, int mes_no, MES_TEXT_INFO mes_txt)
	{
		// Without a message object only a debug log is written; the party-wipe sound for message
		// 10 still plays.
		if (mescls)
			mescls.MakeMesWin(mes_no);
		else
			UIDebug.Log(string.Format("not make  {0}  !!", mes_no));

		// Message 10 marks a full party wipe. The window position is set only when mescls exists.
		if (mes_no == 10 /*MARK_DEAD*/)
		{ /* PT全滅専用 */
			dq_sound.SystemSePlay((short)SEQ_SE_SYSTEM.SYS_DEAD);
			if (mescls)
				mescls.SetDQWinCP(0.850f, 0.635f);
		}
	}

	public static void scene_message_off(dqCScene scene)
	{
		CMessage mescls = scene.GetMessage((int)dqCScene.MES_TYPE.MES_TYPE_NORMAL);
		if (mescls)
		{
			// The close flag is set before the window is closed.
			mescls.SetWindowCloseFlg(true);
			mescls.CloseMesWin();
		}
	}

	//
	// メニュー用
	//


	/* コメント描画補助処理 */
	public static void item_commentmes_line(CDQMes p_mes, int bx, int by, int start_gyou)
	{
		// Places three lines side by side with an 8-pixel gap: from bx 10 with widths 50 and 30,
		// the lines start at 10, 68 and 106.
		int x = bx;
		for (int i = 0; i < 3; ++i)
		{
			p_mes.SetMovePos(start_gyou + i, x, by);
			x += (p_mes.GetGyouW(start_gyou + i) + 8);
		}
	}

	/// <summary>
	/// Scans up to 16 messages, stopping at the first null, and returns 1 if any of them is
	/// clipping, else 0.
	/// </summary>
	public static int CheckClipDQMes(CDQMes[] mes)
	{
		int ng = 0;

		for (int i = 0; i < 16; i++)
		{
			if (!mes[i])
				break;
			if (mes[i].IsClipNow())
				ng = 1;
		}

		return ng;
	}

	public static void MakeMessageEquipStatus(CDQMes p_mes, int unit_id, int x, int y)
	{	
		CUserData UserData = dq_main.SaveData.UserData;
		CPartyItemData pItemData = dq_main.SaveData.UserData.PartyItemData;
	
		if (p_mes == null ||
			pItemData == null)
			return;

		p_mes.ResetMesParam();

		// Fixed width 170; the height fits five font rows plus one menu font height.
		p_mes.DQSetWinRect(x, y, 170, p_mes.FontH * 5 + MENU_FONT_H);

		/* リセット後にウィンドウWrap情報も初期化しないとおかしなことにｗ */
		SetMesAbs(p_mes, x + 20,
			             y + MENU_FONT_H/2 );

		// A negative unit id builds message 0 in the window and skips the equipment lookup.
		if (unit_id < 0)	// IDがぬけているキャラがいる場合は表示させない
		{	
			p_mes.MakeMesWinForce(0);
			return;
		}
		int[]  ItemNo = new int[5];

		pItemData.GetEquipItemNoList(unit_id, ItemNo);

		for (int i = 0; i < 5; i++)
			p_mes.SetGameItemString(i, ItemNo[i], ITEMANAME_CAP);

		// Five equipped item names go into string slots 0 to 4, and MMSG_STRCTRL(5), message 204,
		// lays them out.
		p_mes.MakeMesWinForce(MMSG_STRCTRL(5));

		p_mes.SetPersonStatusFontColor(UserData.CheckHpRate(unit_id));
		return;
	}

	//!< お名前振り分けウィンドウ


	public static void MakeMesssageEquipPerson(CDQMes p_mes, CDQMes mes)
	{
		// Slots 0 to 3 get party names and slots 1 to 4 get the matching party members' status.
		if (p_mes == null)
			return;

		CUserData UserData = dq_main.SaveData.UserData;
	
		p_mes.PresetMesType(CDQMes._DQMES_WINTYPE._DQMES_WINTYPE_TITLE);

		for (int i = 0; i < 4; i++)
		{
			//なまえせっと
			p_mes.SetCharaNameParty(i, i);

			p_mes.SetPersonStatus(1+i, UserData.GetPartyOrder(i), 0);
		}
		// The message number grows with the party count, so a three-member party uses 342.
		p_mes.MakeMesWinForce(339 + user_param.CheckNowPartyExistNum());

		// With a reference window, the flags place this one left of it and below its top in adjust
		// mode 1; the flag values are distinct bits, so adding them equals OR-ing them.
		if (mes!=null)
			p_mes.AdjustWinRect(mes, (((int)DQMES_ADJBIT.MES_ADJ_L_LEFT) + ((int)DQMES_ADJBIT.MES_ADJ_TOP_DOWN) + ((int)DQMES_ADJBIT.MES_ADJ_MODE_1)));
		else
			p_mes.AdjustWinRect(DQMES_ADJUST.CURSOR);
	}

	public static void MakeMessageNowEquipEnable(CDQMes p_mes, CDQMes adj_mes, int now_equip_type, PICKUP_ITEMINFO list, int listup_num)
	{
	}

	//================================================================


	public static void SetMesAbs(CMessage mes, int x, int y)
	{
		if (mes == null)
			return;

		// Coordinates are narrowed to short before they are passed on.
		mes.SetAbsWinXY((short)x, (short)y);
	}
	
	public static void ResetMesAbs(CMessage mes)
	{
		if (mes == null)
			return;

		mes.ResetAbsWinXY();
	}

	public static int GetTextLength(CMessage mes, string txt)
	{
		return 0;
	}

	/// <summary>
	/// Checks line indexes 0 to 99 and returns the widest line width, or 0 for a null message.
	/// </summary>
	public static int GetMessMaxW(CMessage mes)
	{
		if (mes==null)
			return 0;

		int max = 0;
		for (int i = 0; i < 100; i++)
		{
			if (max < mes.GetGyouW(i))
				max = mes.GetGyouW(i);
		}
		return max;
	}

	public static void convert_kaijyou_dbg(string buff)
	{
	}
}
