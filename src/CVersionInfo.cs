/// <summary>
/// The version block at the head of a battle data file: the version string and the date the file
/// was made, each in a fixed text field of 128 bytes (256 bytes in all).
/// </summary>
public class CVersionInfo : CppClass
{
	public const int	VERSION_LEN	= 128;	// バージョン文字列長.
	public const int	DATE_LEN	= 128;	// 日付文字列長.

	public string	m_Version;				// バージョン.
	public string	m_CreatedDateTime;		// 作成日時.

	public CVersionInfo()
	{
		m_Version			= string.Empty;
		m_CreatedDateTime	= string.Empty;
	}

	/*
	 *	ロード. rawData moves past the block.
	 */
	public void Load( ref BytePtr rawData )
	{
		m_Version			= rawData.GetString( VERSION_LEN, false );
		m_CreatedDateTime	= rawData.GetString( DATE_LEN, false );
	}
}
