/// <summary>
/// The colour of each monster's spell effect (btl_splcolor.bin): an i32 count, then that many
/// {i32 unique_id, u8 r, g, b, a} rows.
/// </summary>
public class CMonsSpelColorInfo : CppClass
{
	private	int[]		m_MonsID;		// モンスターユニークＩＤ.
	private	byte[][]	m_Color;		// 呪文色 (r, g, b, a).

	public CMonsSpelColorInfo()
	{
		Init( null );
	}

	/*
	 *	初期化. Empties the table.
	 */
	public void Init( mgCStack stack )
	{
		m_MonsID	= new int[ 0 ];
		m_Color		= new byte[ 0 ][];
	}

	/*
	 *	ロード.
	 */
	public void Load( FileBytePtr read_buff )
	{
		int		read_size;

		if( @file.LoadFile2( dq_battle_data.BTL_MONS_SPELL_COLOR_FILEPATH, ref read_buff, out read_size ) )
		{
			// 最大サイズチェック.
			if( dq_battle_data.BTL_MONS_SPELL_COLOR_FILESIZE <= read_size )
				Debug.AssertMsg( false, "\n\n\n\nSPELL_COLOR.bin SIZEOVER!!!! size:" + read_size + "byte\n\n\n\n" );

			BytePtr	rawData	= read_buff;
			int		num		= rawData.GetInt32();
			m_MonsID	= new int[ num ];
			m_Color		= new byte[ num ][];
			for( int i = 0; i < num; i++ )
			{
				m_MonsID[ i ]	= rawData.GetInt32();
				m_Color[ i ]	= new byte[ 4 ];
				rawData.GetByteArray( m_Color[ i ] );
			}
		}
	}
}
