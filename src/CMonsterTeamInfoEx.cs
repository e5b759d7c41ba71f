/// <summary>
/// The monster team table's extra parameters (bin_ext/btl_monster_team_ex_5.bin): an i32 count,
/// then that many MONSTER_TEAM_INFO_EX records.
/// </summary>
public class CMonsterTeamInfoEx : CppClass
{
	private	MONSTER_TEAM_INFO_EX[]	m_data;

	public CMonsterTeamInfoEx()
	{
		m_data = null;
	}

	/*
	 *	ロード.
	 */
	public void Load( FileBytePtr read_buff )
	{
		int		read_size;

		if( @file.LoadFile2( dq_battle_data.BTL_MONSTER_TEAM_EX_FILEPATH, ref read_buff, out read_size ) )
		{
			// 最大サイズチェック.
			if( dq_battle_data.BTL_MONSTER_TEAM_EX_BUFFSIZE <= read_size )
				Debug.AssertMsg( false, "\n\n\n\nMONSTER_TEAM_EX.bin SIZEOVER!!!! size:" + read_size + "byte\n\n\n\n" );

			BytePtr	rawData	= read_buff;
			int		num		= rawData.GetInt32();
			m_data = mg_memory.NEW_TABLE<MONSTER_TEAM_INFO_EX>( null, num );
			for( int i = 0; i < m_data.Length; i++ )
				m_data[ i ].Load( ref rawData );
		}
	}

	/*
	 *	モンスターのユニークＩＤから拡張パラメータを取得する. null when the id is not in the table.
	 */
	public MONSTER_TEAM_INFO_EX GetBattleMonsterTeamInfoEx( int unique_id )
	{
		if( m_data == null )	return null;

		for( int i = 0; i < m_data.Length; i++ )
		{
			if( m_data[ i ].unique_id == unique_id )
				return m_data[ i ];
		}
		return null;
	}
}
