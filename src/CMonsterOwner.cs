/// <summary>
/// Monster owners (bin_ext/mos_owner_1.bin): an i32 count, then that many {i16 unique_id, i16
/// owner_id} rows giving the owner of each monster that has one.
/// </summary>
public class CMonsterOwner : CppClass
{
	private	short[]		m_MonsID;		// モンスターユニークＩＤ.
	private	short[]		m_OwnerID;		// オーナＩＤ.

	public CMonsterOwner()
	{
		m_MonsID	= new short[ 0 ];
		m_OwnerID	= new short[ 0 ];
	}

	/*
	 *	ロード.
	 */
	public void Load( FileBytePtr read_buff, mgCStack stack )
	{
		int		read_size;

		if( @file.LoadFile2( dq_battle_data.BTL_MONSTER_OWNER_FILEPATH, ref read_buff, out read_size ) )
		{
			// 最大サイズチェック.
			if( dq_battle_data.BTL_MONSTER_OWNER_FILESIZE <= read_size )
				Debug.AssertMsg( false, "\n\n\n\nMONSTER_OWNER.bin SIZEOVER!!!! size:" + read_size + "byte\n\n\n\n" );

			BytePtr	rawData	= read_buff;
			int		num		= rawData.GetInt32();
			m_MonsID	= new short[ num ];
			m_OwnerID	= new short[ num ];
			for( int i = 0; i < num; i++ )
			{
				m_MonsID[ i ]	= rawData.GetInt16();
				m_OwnerID[ i ]	= rawData.GetInt16();
			}
		}
	}
}
