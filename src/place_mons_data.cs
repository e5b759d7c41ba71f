using System;
using System.Collections.Generic;

/// <summary>
/// Wandering monsters' names, read from haikai_monster_name.txt (language file, relative to the
/// current directory): one tab-separated row per monster, "unique_id species_unit_id name"; a
/// line END ends the table.
/// </summary>
public static class place_mons_data
{
	public const string	HAIKAI_MONSTER_NAME_FILEPATH	= "haikai_monster_name.txt";	// 徘徊モンスター名ファイル名.

	private static List<HAIKAI_MONSTER_NAME>	s_HaikaiName = new List<HAIKAI_MONSTER_NAME>();

	/*
	 *	徘徊モンスター名ファイルをロードする.
	 */
	public static bool LoadHaikaiMonsterNameFile( FileBytePtr read_buff, mgCStack stack )
	{
		int		read_size;

		s_HaikaiName.Clear();
		if( !lang_func.LoadFile2_Lang( HAIKAI_MONSTER_NAME_FILEPATH, ref read_buff, out read_size ) )
			return false;

		string		str_buf		= read_buff.byteptr.GetFileString( read_size ).Replace( "\r", string.Empty );
		string[]	rowArray	= str_buf.Split( new string[]{ "\n" }, StringSplitOptions.RemoveEmptyEntries );
		foreach( string str in rowArray )
		{
			if( Conversion.strcmp( str, "END" ) == 0 )
				break;

			string[]	colmunArray = str.Split( '\t' );
			HAIKAI_MONSTER_NAME	info = new HAIKAI_MONSTER_NAME();
			info.unique_id			= int.Parse( colmunArray[ 0 ] );
			info.species_unit_id	= int.Parse( colmunArray[ 1 ] );
			info.name				= colmunArray[ 2 ];
			s_HaikaiName.Add( info );
		}
		return true;
	}

	/*
	 *	徘徊モンスター名情報を取得する. null when the monster has no own name.
	 */
	public static HAIKAI_MONSTER_NAME GetHaikaiMonsterName( int unique_id )
	{
		foreach( HAIKAI_MONSTER_NAME info in s_HaikaiName )
		{
			if( info.unique_id == unique_id )
				return info;
		}
		return null;
	}

	/*
	 *	徘徊モンスター名を取得する. name is empty (and the result false) when the monster has none.
	 */
	public static bool GetHaikaiMonsterName( int unique_id, out string name )
	{
		HAIKAI_MONSTER_NAME	info = GetHaikaiMonsterName( unique_id );
		name = ( info != null ) ? info.name : string.Empty;
		return info != null;
	}
}
