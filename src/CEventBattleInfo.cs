/// <summary>
/// Event battle information (btl_eventinfo.bin): an i32 count, then that many
/// BTL_EVENT_BATTLE_INFO records.
/// </summary>
public class CEventBattleInfo : CppClass
{
	private	BTL_EVENT_BATTLE_INFO[]	m_data;

	public CEventBattleInfo()
	{
		m_data = null;
	}

	/*
	 *	ロード.
	 */
	public void Load( FileBytePtr read_buff )
	{
		int		read_size;

		if( @file.LoadFile2( dq_battle_data.BTL_EVENT_BATTLE_INFO_FILEPATH, ref read_buff, out read_size ) )
		{
			// 最大サイズチェック.
			if( dq_battle_data.BTL_EVENT_BATTLE_INFO_FILESIZE <= read_size )
				Debug.AssertMsg( false, "\n\n\n\nEVENT_BATTLE_INFO.bin SIZEOVER!!!! size:" + read_size + "byte\n\n\n\n" );

			BytePtr	rawData	= read_buff;
			int		num		= rawData.GetInt32();
			m_data = mg_memory.NEW_TABLE<BTL_EVENT_BATTLE_INFO>( null, num );
			for( int i = 0; i < m_data.Length; i++ )
				m_data[ i ].Load( ref rawData );
		}
	}

	/*
	 *	タイル番号から情報を検索する. null when the tile has no entry.
	 */
	public BTL_EVENT_BATTLE_INFO Search( int tile_no )
	{
		if( m_data == null )	return null;

		for( int i = 0; i < m_data.Length; i++ )
		{
			if( m_data[ i ].tile_no == tile_no )
				return m_data[ i ];
		}
		return null;
	}

	/// <summary>The entry of an event battle (its tile number is the event battle's).</summary>
	public BTL_EVENT_BATTLE_INFO Search( EV_BTL ev_btl )
	{
		return Search( (int)ev_btl );
	}
}
