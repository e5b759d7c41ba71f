/// <summary>
/// Where monsters live (bin_ext/Habitat_2.bin): which habitat area each map belongs to, and the
/// areas each monster lives in. The file holds an i32 count and that many {i16 map_no, i16
/// area_no} rows, then an i32 count and that many {i16 unique_id, i16 area_no} rows (one row per
/// monster and area).
/// </summary>
public class CMonsterHabitat : CppClass
{
	private	short[]		m_MapNo;		// マップ番号.
	private	short[]		m_MapArea;		// マップの生息地番号.
	private	short[]		m_MonsID;		// モンスターユニークＩＤ.
	private	short[]		m_MonsArea;		// モンスターの生息地番号.

	public CMonsterHabitat()
	{
		m_MapNo		= new short[ 0 ];
		m_MapArea	= new short[ 0 ];
		m_MonsID	= new short[ 0 ];
		m_MonsArea	= new short[ 0 ];
	}

	/*
	 *	ロード.
	 */
	public void Load( FileBytePtr read_buff, mgCStack stack )
	{
		int		read_size;

		if( @file.LoadFile2( dq_battle_data.BTL_MONSTER_HABITAT_FILEPATH, ref read_buff, out read_size ) )
		{
			// 最大サイズチェック.
			if( dq_battle_data.BTL_MONSTER_HABITAT_FILESIZE <= read_size )
				Debug.AssertMsg( false, "\n\n\n\nHABITAT.bin SIZEOVER!!!! size:" + read_size + "byte\n\n\n\n" );

			BytePtr	rawData = read_buff;

			int	map_num = rawData.GetInt32();
			m_MapNo		= new short[ map_num ];
			m_MapArea	= new short[ map_num ];
			for( int i = 0; i < map_num; i++ )
			{
				m_MapNo[ i ]	= rawData.GetInt16();
				m_MapArea[ i ]	= rawData.GetInt16();
			}

			int	mons_num = rawData.GetInt32();
			m_MonsID	= new short[ mons_num ];
			m_MonsArea	= new short[ mons_num ];
			for( int i = 0; i < mons_num; i++ )
			{
				m_MonsID[ i ]	= rawData.GetInt16();
				m_MonsArea[ i ]	= rawData.GetInt16();
			}
		}
	}

	/*
	 *	マップ番号から生息地番号を取得する. 0 for a map in no area.
	 */
	public int GetAreaNo( int map_no )
	{
		for( int i = 0; i < m_MapNo.Length; i++ )
		{
			if( m_MapNo[ i ] == map_no )
				return m_MapArea[ i ];
		}
		return 0;
	}

	/*
	 *	モンスターの生息地一覧を取得する.
	 *	Writes the areas in file order, at most max of them, and returns how many; the list is made
	 *	(max long) when the caller has none or a shorter one.
	 */
	public int GetHabitatByMonster( int unique_id, ref short[] area, int max )
	{
		if( area == null || area.Length < max )
			area = new short[ max ];

		int	num = 0;
		for( int i = 0; i < m_MonsID.Length && num < max; i++ )
		{
			if( m_MonsID[ i ] == unique_id )
				area[ num++ ] = m_MonsArea[ i ];
		}
		return num;
	}
}
