using System.Collections.Generic;

/// <summary>
/// The battle's action messages, read from bin_ext in the @-index text form ("@id" opens a block,
/// "@999" ends the file). The two data files give, per action id (act_mes_data.txt) or per effect
/// type (act_eff_mes_data.txt), one message number per line, a line for each message scene in
/// order. The three text files (language files) give each message number's text, its lines
/// joined with line breaks: act_mes.txt, act_eff_mes.txt and act_ext_mes.txt (the extra messages
/// the battle text is built from).
/// </summary>
public static class btl_msg_act
{
	public const string	ACTION_MESSAGE_DATA_FILEPATH		= "act_mes_data.txt";		// 命令メッセージデータ.
	public const string	ACTION_EFF_MESSAGE_DATA_FILEPATH	= "act_eff_mes_data.txt";	// 効果メッセージデータ.
	public const string	ACTION_MESSAGE_TEXT_FILEPATH		= "act_mes.txt";			// 命令メッセージ.
	public const string	ACTION_EFF_MESSAGE_TEXT_FILEPATH	= "act_eff_mes.txt";		// 効果メッセージ.
	public const string	ACTION_EXT_MESSAGE_TEXT_FILEPATH	= "act_ext_mes.txt";		// 拡張メッセージ.

	private static Dictionary<int, int[]>	s_ActionMessageData		= new Dictionary<int, int[]>();
	private static Dictionary<int, int[]>	s_ActionEffMessageData	= new Dictionary<int, int[]>();
	private static Dictionary<int, string>	s_ActionMessageText		= new Dictionary<int, string>();
	private static Dictionary<int, string>	s_ActionEffMessageText	= new Dictionary<int, string>();
	private static Dictionary<int, string>	s_ActionExtMessageText	= new Dictionary<int, string>();

	public static bool LoadActionMessageData( FileBytePtr read_buff, mgCStack stack )
	{
		return LoadMessageData( ACTION_MESSAGE_DATA_FILEPATH, read_buff, s_ActionMessageData );
	}

	public static bool LoadActionEffMessageData( FileBytePtr read_buff, mgCStack stack )
	{
		return LoadMessageData( ACTION_EFF_MESSAGE_DATA_FILEPATH, read_buff, s_ActionEffMessageData );
	}

	public static bool LoadActionMessageText( FileBytePtr read_buff, mgCStack stack )
	{
		return LoadMessageText( ACTION_MESSAGE_TEXT_FILEPATH, read_buff, s_ActionMessageText );
	}

	public static bool LoadActionEffMessageText( FileBytePtr read_buff, mgCStack stack )
	{
		return LoadMessageText( ACTION_EFF_MESSAGE_TEXT_FILEPATH, read_buff, s_ActionEffMessageText );
	}

	public static bool LoadActionExtMessageText( FileBytePtr read_buff, mgCStack stack )
	{
		return LoadMessageText( ACTION_EXT_MESSAGE_TEXT_FILEPATH, read_buff, s_ActionExtMessageText );
	}

	/*
	 *	@-index形式を解析する. null when the file is missing.
	 */
	private static TextDataAnalyzer.AtMarkIndexFormat ReadAtMarkFile( string name, FileBytePtr read_buff, bool lang )
	{
		int		read_size;
		bool	loaded = lang
			? lang_func.LoadFile2_Lang( name, ref read_buff, out read_size )
			: @file.LoadFile2( name, ref read_buff, out read_size );
		if( !loaded )
			return null;

		TextDataAnalyzer.AtMarkIndexFormat	info = new TextDataAnalyzer.AtMarkIndexFormat();
		bool	ret = info.Exec( read_buff.byteptr.GetFileString( read_size ) );
		Debug.AssertMsg( ret, name + " has no @999 end mark" );
		return info;
	}

	private static bool LoadMessageData( string name, FileBytePtr read_buff, Dictionary<int, int[]> table )
	{
		table.Clear();
		TextDataAnalyzer.AtMarkIndexFormat	info = ReadAtMarkFile( name, read_buff, false );
		if( info == null )
			return false;

		for( int i = 0; i < info.GetElementNum(); i++ )
		{
			TextDataAnalyzer.AtMarkIndexFormat.Element	form = info.GetElement( i );
			List<int>	mes_no = new List<int>();
			foreach( string line in form.lines )
			{
				string	str = line.Trim();
				if( str.Length > 0 )
					mes_no.Add( int.Parse( str ) );
			}
			table[ form.index ] = mes_no.ToArray();
		}
		return true;
	}

	private static bool LoadMessageText( string name, FileBytePtr read_buff, Dictionary<int, string> table )
	{
		table.Clear();
		TextDataAnalyzer.AtMarkIndexFormat	info = ReadAtMarkFile( name, read_buff, true );
		if( info == null )
			return false;

		for( int i = 0; i < info.GetElementNum(); i++ )
		{
			TextDataAnalyzer.AtMarkIndexFormat.Element	form = info.GetElement( i );
			table[ form.index ] = string.Join( "\n", form.lines ).TrimEnd( '\n' );
		}
		return true;
	}

	/*
	 *	拡張メッセージを取得する. null when the table has no such message.
	 */
	public static string GetBtlExtMessageText( BTLMES_ID mes_id )
	{
		string	text;
		if( s_ActionExtMessageText.TryGetValue( (int)mes_id, out text ) )
			return text;
		return null;
	}

	/*
	 *	命令メッセージ番号を取得する: the number on the scene's line of the action's block; 0 when
	 *	the action has no block or no message for the scene.
	 */
	public static int GetActionMessageNo( ACTION_LIST_E action_id, ACTION_MESSAGE_SCENE_TYPE scene )
	{
		return GetMessageNo( s_ActionMessageData, (int)action_id, scene );
	}

	/*
	 *	効果メッセージ番号を取得する: as GetActionMessageNo, by the action's effect type.
	 */
	public static int GetActionEffMessageNo( ACTION_EFFECT_E effect, ACTION_MESSAGE_SCENE_TYPE scene )
	{
		return GetMessageNo( s_ActionEffMessageData, (int)effect, scene );
	}

	private static int GetMessageNo( Dictionary<int, int[]> table, int id, ACTION_MESSAGE_SCENE_TYPE scene )
	{
		int[]	mes_no;
		if( !table.TryGetValue( id, out mes_no ) || (int)scene >= mes_no.Length )
			return 0;
		return mes_no[ (int)scene ];
	}

	/*
	 *	命令メッセージを取得する. null when the table has no such message.
	 */
	public static string GetActionMessageText( int mes_no )
	{
		string	text;
		if( s_ActionMessageText.TryGetValue( mes_no, out text ) )
			return text;
		return null;
	}

	/*
	 *	効果メッセージを取得する. null when the table has no such message.
	 */
	public static string GetActionEffMessageText( int mes_no )
	{
		string	text;
		if( s_ActionEffMessageText.TryGetValue( mes_no, out text ) )
			return text;
		return null;
	}
}
