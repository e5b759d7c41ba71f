using System.Collections.Generic;

/// <summary>
/// The extended action names, read from action_name.txt (language file, relative to the current
/// directory) in the @-index text form: "@id" opens an action's block, its first line is the name,
/// "@999" ends the file.
/// </summary>
public static class action_name
{
	public const string	ACTION_NAME_EX_FILEPATH	= "action_name.txt";	// 命令名ファイル名.

	private static Dictionary<int, string>	s_ActionNameEx = new Dictionary<int, string>();

	/*
	 *	命令名テーブルをロードする.
	 */
	public static bool LoadActionNameEx( FileBytePtr read_buff, mgCStack stack )
	{
		int		read_size;

		s_ActionNameEx.Clear();
		if( !lang_func.LoadFile2_Lang( ACTION_NAME_EX_FILEPATH, ref read_buff, out read_size ) )
			return false;

		TextDataAnalyzer.AtMarkIndexFormat	name_info = new TextDataAnalyzer.AtMarkIndexFormat();
		bool	ret = name_info.Exec( read_buff.byteptr.GetFileString( read_size ) );
		Debug.Assert( ret );

		for( int i = 0; i < name_info.GetElementNum(); i++ )
		{
			TextDataAnalyzer.AtMarkIndexFormat.Element	form = name_info.GetElement( i );
			if( form.lines.Count > 0 )
				s_ActionNameEx[ form.index ] = form.lines[ 0 ];
		}
		return ret;
	}

	/*
	 *	命令名を取得する. Empty when the table has no name for the action.
	 */
	public static string GetActionNameEx( ACTION_LIST_E action_id )
	{
		string	name;
		if( s_ActionNameEx.TryGetValue( (int)action_id, out name ) )
			return name;
		return string.Empty;
	}
}
