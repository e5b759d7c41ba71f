using UnityEngine;

/// <summary>
/// The battle message system. Its work area is a pool of message list entries, chained as a free
/// list when the work is allocated. The battle makes its messages into the list (the monsters'
/// appearance, each action's message and results: MakeMsgAction, keyed by the action's unique
/// id); StepNext shows the next one in the main message window, where it stays for its wait time
/// (a tap ends it sooner). While an action is played (SetRegulation), only its own messages are
/// shown.
/// </summary>
public class CBtlMessage
{
	public const int	MESLIST_NUM		= 32;	// メッセージリスト数.

	/*
	 *	メッセージリスト.
	 */
	public class MESLIST : CppClass
	{
		public	MESLIST		next;		// 次のメッセージ.
		public	LVUP_INFO	p_lvup;		// レベルアップ情報.
		public	string		text;		// メッセージ.
		public	int			unique_id;	// 行動のユニークＩＤ（-1: 行動なし）.
		public	int			wait;		// 表示時間（フレーム）.
		public	bool		se_high;	// 高い声の効果音.
	}

	private	MESLIST[]	m_MesListWork;	// メッセージリスト領域.
	private	MESLIST		m_FreeList;		// 空きリスト.

	public CBtlMessage()
	{
		m_MesListWork	= null;
		m_FreeList		= null;
	}

	/*
	 *	ワーク確保.
	 */
	public void AllocWork( mgCStack stack )
	{
		m_MesListWork = mg_memory.NEW_TABLE<MESLIST>( stack, MESLIST_NUM );
		for( int i = 0; i < MESLIST_NUM - 1; i++ )
		{
			m_MesListWork[ i ].next = m_MesListWork[ i + 1 ];
		}
		m_MesListWork[ MESLIST_NUM - 1 ].next = null;
		m_FreeList = m_MesListWork[ 0 ];
	}

	public const float	BTLMES_DRAW_SPEED	= 2.0f;		// 文字速度（menu_mes.DQMES_BTLSPEED_DEF）.
	public const int	MONSTER_GROUP_TOP	= 2;		// モンスターグループの先頭.
	public const int	MONSTER_GROUP_NUM	= 4;		// モンスターグループ数.

	/*
	 *	名前情報.
	 */
	public struct CBTLMES_NAMEINFO
	{
		public	GROUP_ABSID	m_side;				// 陣営.
		public	string		m_name;				// 名前.
		public	int			m_num;				// 人数.
		public	int			m_unit_id;			// ユニットＩＤ.
		public	sbyte		sub_id;				// 同じモンスターの区別（A, B, ...）.
		public	int			m_avoid_article;	// 冠詞をつけない.
		public	int			m_sex_id;			// 性別（eWORD_INFO_SEXID）.
		public	WORD_INFO	pWordInfo;			// 単語情報.

		public static CBTLMES_NAMEINFO	empty;

		public void Init()
		{
			m_side			= GROUP_ABSID.PLAYER;
			m_name			= string.Empty;
			m_num			= 0;
			m_unit_id		= 0;
			sub_id			= 0;
			m_avoid_article	= 0;
			m_sex_id		= 0;
			pWordInfo		= null;
		}

		/*
		 *	名前の単語情報（冠詞、性別）を引く.
		 */
		public void SetWordInfo()
		{
			pWordInfo = lang_func.SearchHashWordInfo( m_name );
			m_sex_id = ( pWordInfo != null && pWordInfo.sex != eWORD_INFO_SEXID.WORD_INFO_SEX_NONE ) ? (int)pWordInfo.sex : 0;
		}
	}

	/*
	 *	冠詞つきの名前.
	 */
	public class CBTLMESS_EXTRACT_NAMEINFO
	{
		public	string	base_name;		// 冠詞なし.
		public	string	def_name;		// 定冠詞.
		public	string	indef_name;		// 不定冠詞.

		public CBTLMESS_EXTRACT_NAMEINFO()
		{
			Init();
		}

		public void Init()
		{
			base_name	= string.Empty;
			def_name	= string.Empty;
			indef_name	= string.Empty;
		}
	}

	/*
	 *	メッセージ作成の引数.
	 */
	public class BTL_MESMAKE_ARGINFO
	{
		public	VIS_COMMAND_OBJ					visobj;					// 行動.
		public	bool							for_selfreaction;		// 自分への反応のメッセージ.
		public	BTL_CHARA_INFO					action_chara;			// 行動者.
		public	int								summary_action_effect;	// まとめる効果（0: すべて）.
		public	btl_mess.VAL_ARRAY_2<int>		team_id;				// チームＩＤ（-1: なし）.
		public	btl_mess.VAL_ARRAY_2<string>	ptr_vowel;				// 母音チェックの名前（行動者、対象）.

		public void Copy( ref BTL_MESMAKE_ARGINFO src )
		{
			visobj					= src.visobj;
			for_selfreaction		= src.for_selfreaction;
			action_chara			= src.action_chara;
			summary_action_effect	= src.summary_action_effect;
			team_id					= src.team_id;
			ptr_vowel				= src.ptr_vowel;
		}
	}

	/*
	 *	メッセージ作成情報: the names and values a message's tags are filled with.
	 */
	public class BTL_MESMAKE_INFO
	{
		public const int VALUE_NUM = 4;

		public	BTL_MESMAKE_ARGINFO				m_MakeArgInfo		= new BTL_MESMAKE_ARGINFO();
		public	CBTLMES_NAMEINFO				actor_name;
		public	CBTLMES_NAMEINFO				target_name;
		public	CBTLMES_NAMEINFO				target_top;
		public	CBTLMES_NAMEINFO				item_name;
		public	string							action;
		public	string							avg_header;
		public	btl_mess.VAL_ARRAY_4<int>		num_values;
		public	btl_mess.VAL_ARRAY_4<string>	str_values;
		public	string							team_caption;
		public	string							team_name;
		public	string							team_owner;
		public	string							nick_name;
		public	string							player_top;
		public	string							alive_player_top;
		public	string							alive_players;
		public	string							cause_item;
		public	string							steal_item;
		public	int								action_chara_num;
		public	int								target_chara_num;
		public	int								party_chara_num;
		public	bool							mixed_unit;

		public BTL_MESMAKE_INFO()
		{
			Clear();
		}

		public void Clear()
		{
			m_MakeArgInfo = new BTL_MESMAKE_ARGINFO();
			actor_name.Init();
			target_name.Init();
			target_top.Init();
			item_name.Init();
			action				= string.Empty;
			avg_header			= string.Empty;
			for( int i = 0; i < VALUE_NUM; i++ )
			{
				num_values[ i ] = 0;
				str_values[ i ] = string.Empty;
			}
			team_caption		= string.Empty;
			team_name			= string.Empty;
			team_owner			= string.Empty;
			nick_name			= string.Empty;
			player_top			= string.Empty;
			alive_player_top	= string.Empty;
			alive_players		= string.Empty;
			cause_item			= string.Empty;
			steal_item			= string.Empty;
			action_chara_num	= 0;
			target_chara_num	= 0;
			party_chara_num		= 0;
			mixed_unit			= false;
		}

		/*
		 *	行動名をセット（名前のない行動は空）.
		 */
		public void SetActionName( ACTION_LIST_E action_id )
		{
			action = btl_mess.GetActionName( action_id ) ?? string.Empty;
		}

		/*
		 *	数値をセット: <VALUE{no}>; keta above 0 pads it with zeros to that many digits.
		 */
		public void SetValue( int no, int value, int keta )
		{
			string	str;
			btl_mess.convert_num_to_str( out str, value, keta );
			num_values[ no ] = value;
			str_values[ no ] = str;
		}
	}

	private	MESLIST		m_MesTop;		// 未表示の先頭（表示中があればそれ）.
	private	MESLIST		m_MesTail;		// 末尾.
	private	MESLIST		m_MesNow;		// 表示中.
	private	int			m_Regulation = -1;	// 表示する行動（-1: すべて）.
	private	int			m_WaitCount;	// 表示の残り時間.
	private	bool		m_KeyInput;		// このフレームのキー入力.
	private	CMessage	m_Mes;			// 表示ウィンドウ.

	/*
	 *	ワーク解放: the battle's messages go back to the pool and the window closes.
	 */
	public void ReleaseWork()
	{
		FreeAll();
		if( m_Mes != null )
			m_Mes.CloseMesWin();
	}

	/*
	 *	初期化.
	 */
	public void Initialize()
	{
		FreeAll();
		m_Regulation	= -1;
		m_WaitCount		= 0;
		m_KeyInput		= false;
		if( m_Mes == null )
			m_Mes = new CMessage();
		m_Mes.Init();
		m_Mes.SetDrawSpeed( BTLMES_DRAW_SPEED );
		m_Mes.SetWindowCloseFlg( false );
	}

	private void FreeAll()
	{
		MESLIST	mes = m_MesTop;
		while( mes != null )
		{
			MESLIST	next = mes.next;
			Free( mes );
			mes = next;
		}
		m_MesTop	= null;
		m_MesTail	= null;
		m_MesNow	= null;
		m_WaitCount	= 0;
	}

	private void Free( MESLIST mes )
	{
		mes.text		= null;
		mes.unique_id	= -1;
		mes.wait		= 0;
		mes.se_high		= false;
		mes.p_lvup		= new LVUP_INFO();
		mes.next		= m_FreeList;
		m_FreeList		= mes;
	}

	/*
	 *	メッセージ追加: text at the end of the list, for the action unique_id (-1: none), shown
	 *	for wait frames, its first letter a capital (a sentence may begin with a name's article). A
	 *	text that begins with <se_high> is spoken with the high sound. Null when the pool is used
	 *	up.
	 */
	public MESLIST AddMessage( string text, int unique_id, int wait )
	{
		MESLIST	mes = m_FreeList;
		if( mes == null )
		{
			BattleDebug.LogWarning( "battle message list full: " + text );
			return null;
		}
		m_FreeList = mes.next;

		const string	SE_HIGH = "<se_high>";
		mes.se_high		= text.StartsWith( SE_HIGH );
		mes.text		= mes.se_high ? text.Substring( SE_HIGH.Length ) : text;
		message.CapSyori( ref mes.text );
		mes.unique_id	= unique_id;
		mes.wait		= wait;
		mes.next		= null;
		if( m_MesTail != null )
			m_MesTail.next = mes;
		else
			m_MesTop = mes;
		m_MesTail = mes;
		return mes;
	}

	/*
	 *	ラウンド初期化: the last round's messages are dropped.
	 */
	public void RoundInit()
	{
		FreeAll();
	}

	/*
	 *	ラウンド終了: the messages are dropped and the window closes; keep_list keeps them (with
	 *	their level-up information) and the window.
	 */
	public void RoundEnd( bool keep_list = false )
	{
		m_Regulation = -1;
		if( keep_list )
			return;
		FreeAll();
		if( m_Mes != null )
			m_Mes.CloseMesWin();
	}

	public void SetRegulation( int unique_id )
	{
		m_Regulation = unique_id;
	}

	public void ResetRegulation()
	{
		m_Regulation = -1;
	}

	public MESLIST GetMesListNow()
	{
		return m_MesNow;
	}

	/*
	 *	次のメッセージへ: step_num messages on, as far as the list (and the regulation) lets.
	 */
	public void StepNext( int step_num = 1 )
	{
		for( int i = 0; i < step_num; i++ )
		{
			if( !StepNextOne( true ) )
				break;
		}
	}

	/*
	 *	禁止を外して次へ: the next message is shown whatever action it belongs to, once the one
	 *	shown has ended.
	 */
	public void StepMesKinshiOff()
	{
		if( IsMesEnd() )
			StepNextOne( false );
	}

	private bool StepNextOne( bool check_regulation )
	{
		MESLIST	next = ( m_MesNow != null ) ? m_MesNow.next : m_MesTop;
		if( next == null )
			return false;
		if( check_regulation && 0 <= m_Regulation && next.unique_id != m_Regulation )
			return false;

		if( m_MesNow != null )
		{
			m_MesTop = next;
			Free( m_MesNow );
		}
		m_MesNow	= next;
		m_WaitCount	= next.wait;
		m_Mes.MakeMesWin( next.text );
		BattleDebug.Log( "message: " + next.text );
		return true;
	}

	/*
	 *	表示中のメッセージが終わったか: its time is up (or a tap ended it) and its text is drawn.
	 */
	private bool IsMesEnd()
	{
		if( m_MesNow == null )
			return true;
		int	state = m_Mes.State();
		return m_WaitCount <= 0 && ( state == MES_STS.MES_STS_DRAW_END || state == MES_STS.MES_STS_WAIT || state == MES_STS.MES_STS_NONE );
	}

	/*
	 *	表示中のメッセージ終了チェック: 1 when the message shown has ended (or none is shown).
	 */
	public int CheckEnd()
	{
		return IsMesEnd() ? 1 : 0;
	}

	/*
	 *	行動のメッセージ終了チェック: true when no message of the action is left to show.
	 */
	public bool CheckEnd( int unique_id )
	{
		for( MESLIST mes = ( m_MesNow != null ) ? m_MesNow.next : m_MesTop; mes != null; mes = mes.next )
		{
			if( mes.unique_id == unique_id )
				return false;
		}
		return m_MesNow == null || m_MesNow.unique_id != unique_id || IsMesEnd();
	}

	/*
	 *	全メッセージ終了チェック.
	 */
	public bool CheckAllEnd()
	{
		MESLIST	next = ( m_MesNow != null ) ? m_MesNow.next : m_MesTop;
		return next == null && IsMesEnd();
	}

	public bool IsBusy()
	{
		return !IsMesEnd();
	}

	/*
	 *	キー入力: a tap ends the message shown at once.
	 */
	public void KeyInput()
	{
		m_KeyInput = Input.GetMouseButtonDown( 0 );
		if( m_KeyInput && m_MesNow != null )
		{
			m_WaitCount = 0;
			m_Mes.MoveMesWinTbl_forward_skipbutton();
		}
	}

	public bool IsKeyInput()
	{
		return m_KeyInput;
	}

	public void OkuriCursorSwitch( bool off )
	{
		if( m_Mes != null )
			m_Mes.DrawOkuri = !off;
	}

	public void Step()
	{
		if( m_MesNow == null )
			return;
		if( 0 < m_WaitCount )
			m_WaitCount--;
		m_Mes.Step();
	}

	public void Draw()
	{
		if( m_Mes != null )
			m_Mes.Draw();
	}

	/*
	 *	メッセージを作ってリストへ.
	 */
	private void AddMakeMessage( string src, ref BTL_MESMAKE_INFO inf, int unique_id, int wait )
	{
		if( string.IsNullOrEmpty( src ) )
			return;
		string	des = string.Empty;
		btl_mess.make_btl_message( src, ref des, ref inf, null );
		AddMessage( des, unique_id, wait );
	}

	/*
	 *	出現メッセージ: one message for each monster group ("<TARGET> appears!", its count in
	 *	<VALUE>), then who strikes first (not in an event battle).
	 */
	public void MakeMsgAppear( FIRST_ATTACK first_attack, bool is_event )
	{
		BTL_CHARA_INFO[]	list = new BTL_CHARA_INFO[ CBattleCharaMan.SCENE_ID_MONSTER_MAX ];
		for( int g = MONSTER_GROUP_TOP; g < MONSTER_GROUP_TOP + MONSTER_GROUP_NUM; g++ )
		{
			int	num = dq_battle.btlChrMan.ChooseGroup( (GROUP_ID)g, list, list.Length, true, false, false, -1, false );
			if( num <= 0 )
				continue;
			BTL_MESMAKE_INFO	inf = new BTL_MESMAKE_INFO();
			btl_mess.automake_chara_name( list[ 0 ].unit_id, list[ 0 ], ref inf.target_name, num == 1 );
			inf.target_name.m_side	= GROUP_ABSID.MONSTER;
			inf.target_name.m_num	= num;
			inf.SetValue( 0, num, 0 );
			AddMakeMessage( btl_msg_act.GetBtlExtMessageText( BTLMES_ID.APPEAR ), ref inf, -1, btl_mess.BTLMES_WAITTIME_CNT_APPEAR );
		}
		if( is_event )
			return;
		BTLMES_ID	first_mes;
		switch( first_attack )
		{
		case FIRST_ATTACK.PLAYER:	first_mes = BTLMES_ID.FIRST_ATTACK_P;	break;
		case FIRST_ATTACK.MONSTER:	first_mes = BTLMES_ID.FIRST_ATTACK_M;	break;
		default:					return;
		}
		BTL_MESMAKE_INFO	first_inf = new BTL_MESMAKE_INFO();
		btl_mess.automake_player_name( out first_inf.player_top, false, false );
		AddMakeMessage( btl_msg_act.GetBtlExtMessageText( first_mes ), ref first_inf, -1, btl_mess.BTLMES_WAITTIME_CNT_FIRST_ATTACK );
	}

	/*
	 *	特殊出現メッセージ: the enemy of the event battle running (ev_btl) by its own name; an
	 *	event battle with no such name shows the plain appearance.
	 */
	public void MakeMsgSpecialAppear( EV_BTL ev_btl )
	{
		BTL_MESMAKE_INFO	inf = new BTL_MESMAKE_INFO();
		if( !btl_mess.GetEventBattleEnemyName( ref inf.target_name ) )
		{
			MakeMsgAppear( FIRST_ATTACK.NG, true );
			return;
		}
		BattleDebug.Log( "special appear: " + ev_btl );
		inf.target_name.m_side	= GROUP_ABSID.MONSTER;
		inf.target_name.m_num	= 1;
		inf.SetValue( 0, 1, 0 );
		AddMakeMessage( btl_msg_act.GetBtlExtMessageText( BTLMES_ID.APPEAR ), ref inf, -1, btl_mess.BTLMES_WAITTIME_CNT_APPEAR );
	}

	/*
	 *	レベルアップメッセージ: the member lv.unit_id is at level lv.level; the entry keeps lv.
	 */
	public void MakeMsgLevelUp( LVUP_INFO lv )
	{
		BTL_MESMAKE_INFO	inf = new BTL_MESMAKE_INFO();
		inf.target_name.m_side		= GROUP_ABSID.PLAYER;
		inf.target_name.m_unit_id	= btl_chrinfo.UNIT_ID_HERO_TOP + lv.unit_id;
		inf.target_name.m_name		= lang_func.GetSystemWordPlayerName( lv.unit_id );
		inf.target_name.m_num		= 1;
		inf.target_name.SetWordInfo();
		inf.SetValue( 0, lv.level, 0 );
		string	des = string.Empty;
		btl_mess.make_btl_message( btl_msg_act.GetBtlExtMessageText( BTLMES_ID.LEVEL_UP ), ref des, ref inf, null );
		MESLIST	mes = AddMessage( des, -1, btl_mess.BTLMES_WAITTIME_CNT_INIT_NORMAL );
		if( mes != null )
			mes.p_lvup = lv;
	}

	/*
	 *	勝利メッセージ: the experience each member standing gains (exp) and the gold the party finds
	 *	(gold); a message of 0 is left out.
	 */
	public void MakeMsgWin( int exp, int gold )
	{
		BTL_MESMAKE_INFO	inf = new BTL_MESMAKE_INFO();
		if( exp > 0 )
		{
			inf.SetValue( 0, exp, 0 );
			AddMakeMessage( btl_msg_act.GetBtlExtMessageText( BTLMES_ID.WIN_EXP ), ref inf, -1, btl_mess.BTLMES_WAITTIME_CNT_INIT_NORMAL );
		}
		if( gold > 0 )
		{
			inf.SetValue( 0, gold, 0 );
			AddMakeMessage( btl_msg_act.GetBtlExtMessageText( BTLMES_ID.WIN_GOLD ), ref inf, -1, btl_mess.BTLMES_WAITTIME_CNT_INIT_NORMAL );
		}
	}

	/*
	 *	行動メッセージ: the action's own message (scene ACT), then for each target its result
	 *	(the scene btl_mess.GetMessageSceneType picks, or the reaction's message) and its death,
	 *	all keyed by the action's unique id. A scene the action has no message for falls back to
	 *	a more general scene, then to the messages of its effect type.
	 */
	public void MakeMsgAction( VIS_COMMAND_OBJ visobj )
	{
		BTL_MESMAKE_ARGINFO	arg = new BTL_MESMAKE_ARGINFO();
		arg.visobj			= visobj;
		arg.action_chara	= visobj.p_chara_info;
		arg.team_id[ 0 ]	= btl_monsterteam.GetCharaTeamID( visobj.p_chara_info );	// a monster team's member names its team
		BTL_MESMAKE_INFO	inf = new BTL_MESMAKE_INFO();
		btl_mess.convert_mesmake_info( ref arg, ref inf );

		ACTION_LIST_E	action_id = visobj.action_tagid;
		if( (int)action_id >= 3000 )
			action_id = (ACTION_LIST_E)( (int)action_id % 3000 );
		AddMakeMessage( btl_msg_act.GetActionMessageText( btl_msg_act.GetActionMessageNo( action_id, ACTION_MESSAGE_SCENE_TYPE.ACT ) ),
			ref inf, visobj.unique_id, btl_mess.BTLMES_WAITTIME_CNT_INIT_ACTION );

		VIS_COMMAND_OBJ	one = new VIS_COMMAND_OBJ();
		for( int i = 0; i < visobj.target_idnum; i++ )
		{
			BTL_ACTION_TARGETINFO	target = visobj.target_info[ i ];
			if( !target.p_chara_info || target.msg_info.hide_msg )
				continue;
			one.Copy( visobj );
			one.target_idnum = 1;
			one.target_info[ 0 ].Copy( target );
			arg.visobj = one;
			btl_mess.convert_mesmake_info( ref arg, ref inf );

			string	text = btl_mess.get_reaction_str( (int)target.reaction, ref arg, target );
			if( text == null && !target.msg_info.show_blank_msg )
				text = GetSceneMessage( action_id, target );
			AddMakeMessage( text, ref inf, visobj.unique_id, btl_mess.BTLMES_WAITTIME_CNT_INIT_EFFECT );

			if( target.reaction == BTL_DMG_REACT.DEAD || target.reaction == BTL_DMG_REACT.DEAD2 )
			{
				BTLMES_ID	dead_mes = ( target.p_chara_info.IsSide() == GROUP_ABSID.PLAYER ) ? BTLMES_ID.DEAD_P : BTLMES_ID.DEFEAT_M;
				AddMakeMessage( btl_msg_act.GetBtlExtMessageText( dead_mes ), ref inf, visobj.unique_id, btl_mess.BTLMES_WAITTIME_CNT_DEAD );
			}
		}
	}

	/*
	 *	対象の結果のメッセージ: null when neither the action nor its effect type has one.
	 */
	private static string GetSceneMessage( ACTION_LIST_E action_id, BTL_ACTION_TARGETINFO target )
	{
		ACTION_MESSAGE_SCENE_TYPE	scene = btl_mess.GetMessageSceneType( target );
		for( int s = (int)scene; s >= 0; s = GetFallbackScene( (ACTION_MESSAGE_SCENE_TYPE)s ) )
		{
			int	mes_no = btl_msg_act.GetActionMessageNo( action_id, (ACTION_MESSAGE_SCENE_TYPE)s );
			if( mes_no > 0 )
				return btl_msg_act.GetActionMessageText( mes_no );
		}
		for( int s = (int)scene; s >= 0; s = GetFallbackScene( (ACTION_MESSAGE_SCENE_TYPE)s ) )
		{
			int	mes_no = btl_msg_act.GetActionEffMessageNo( target.msg_info.default_effect, (ACTION_MESSAGE_SCENE_TYPE)s );
			if( mes_no > 0 )
				return btl_msg_act.GetActionEffMessageText( mes_no );
		}
		return null;
	}

	/*
	 *	代わりのシーン: a member's variant gives the party's, a variant of success, failure or
	 *	death the plain one; -1 when there is none.
	 */
	private static int GetFallbackScene( ACTION_MESSAGE_SCENE_TYPE scene )
	{
		if( ACTION_MESSAGE_SCENE_TYPE.P_NG_HERO <= scene && scene <= ACTION_MESSAGE_SCENE_TYPE.P_NG_KUKURU )
			return (int)ACTION_MESSAGE_SCENE_TYPE.P_NG;
		if( ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT_HERO <= scene && scene <= ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT_KUKURU )
			return (int)ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT;
		if( ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE_HERO <= scene && scene <= ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE_KUKURU )
			return (int)ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE;
		if( ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE_HERO <= scene && scene <= ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE_KUKURU )
			return (int)ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE;
		switch( scene )
		{
		case ACTION_MESSAGE_SCENE_TYPE.P_OK_P:			return (int)ACTION_MESSAGE_SCENE_TYPE.P_OK;
		case ACTION_MESSAGE_SCENE_TYPE.M_OK_P:			return (int)ACTION_MESSAGE_SCENE_TYPE.M_OK;
		case ACTION_MESSAGE_SCENE_TYPE.P_JIBAKU:		return (int)ACTION_MESSAGE_SCENE_TYPE.P_DEATH;
		case ACTION_MESSAGE_SCENE_TYPE.M_JIBAKU:		return (int)ACTION_MESSAGE_SCENE_TYPE.M_DEATH;
		case ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE:		return (int)ACTION_MESSAGE_SCENE_TYPE.P_NG;
		case ACTION_MESSAGE_SCENE_TYPE.M_CONTINUE:		return (int)ACTION_MESSAGE_SCENE_TYPE.M_NG;
		case ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE:		return (int)ACTION_MESSAGE_SCENE_TYPE.P_NG;
		case ACTION_MESSAGE_SCENE_TYPE.M_NG_NOMOVE:		return (int)ACTION_MESSAGE_SCENE_TYPE.M_NG;
		}
		return -1;
	}
}
