/// <summary>
/// The monsters' battle parameters (bin_ext/btl_monster_param_10.bin): the header, then at its
/// monster_param_offset one 128-byte BTL_MONSTER_PARAM record per monster.
/// </summary>
public class CMonsterParam : CppClass
{
	private	BTL_MONSTER_PARAM_HEADER	m_header;	// ヘッダー.
	private	BTL_MONSTER_PARAM[]			m_param;	// モンスターパラメータ.

	public CMonsterParam()
	{
		m_header	= null;
		m_param		= null;
	}

	/*
	 *	ロード.
	 */
	public void Load( BytePtr read_buff )
	{
		FileBytePtr	buff = (FileBytePtr)read_buff;
		int			read_size;

		if( @file.LoadFile2( dq_battle_data.BTL_MONSTER_PARAM_FILEPATH, ref buff, out read_size ) )
		{
			// 最大サイズチェック.
			if( dq_battle_data.BTL_MONSTER_PARAM_BUFFSIZE <= read_size )
				Debug.AssertMsg( false, "\n\n\n\nMONSTER_PARAM.bin SIZEOVER!!!! size:" + read_size + "byte\n\n\n\n" );

			BytePtr	rawData = buff;
			m_header = new BTL_MONSTER_PARAM_HEADER();
			m_header.Load( ref rawData );
			BattleDebug.Log( string.Format( "monster_param : ver {0} : date : {1}\n", m_header.VersionInfo.m_Version, m_header.VersionInfo.m_CreatedDateTime ) );

			// The offset counts from the start of the file, where the header is.
			rawData.pos	= m_header.monster_param_offset;
			m_param		= mg_memory.NEW_TABLE<BTL_MONSTER_PARAM>( null, m_header.monster_num );
			for( int i = 0; i < m_param.Length; i++ )
				m_param[ i ].Load( ref rawData );
		}
	}

	/*
	 *	ユニークＩＤからパラメータを取得する. null when the id is not in the table.
	 */
	public BTL_MONSTER_PARAM GetMonsterParam( int unique_id )
	{
		if( m_param == null )	return null;

		for( int i = 0; i < m_param.Length; i++ )
		{
			if( m_param[ i ].unique_id == unique_id )
				return m_param[ i ];
		}
		return null;
	}
}
