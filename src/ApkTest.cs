/*
 * Runs a frame-by-frame test of reading a packaged data file and writes its progress into a
 * message that OnGUI draws each frame. Update switches on m_seq. Start sets m_seq to 200, so the
 * WWW branch runs first. States with no case, such as 30, 500 and 999, leave the sequence idle.
 */
using UnityEngine;

public class ApkTest : MonoBehaviour
{
	AssetManager	m_assetManager;
	string 			m_testMess;
	/// <summary>
	/// Sequence state read by Update; a value with no matching case stops all further work.
	/// </summary>
	int				m_seq = 0;
	AssetAccessor	m_assetAccessor;
	WWW				m_www;
	
	Color			m_textColor	= new Color( 1, 1, 1 );
	string			m_fileName = "chara/a_ku.chr";
	// Use this for initialization
	void Start()
	{
		m_seq = 200;
		m_testMess = Application.dataPath;
		m_assetManager = new AssetManager();
		mgfs.InitFileSystem();
	}
	
	// Update is called once per frame
	void Update()
	{
		string	path = PathManager.GetDataCommonPath() + m_fileName;
		
		switch( m_seq )
		{
			case 0:
				m_testMess = path;
				m_assetAccessor = m_assetManager.LoadDataAsync( m_fileName, false );
				if( m_assetAccessor != null ) {
					m_testMess += "\nLoad Start!!";
					m_seq = 10;
				} else {
					m_testMess += "\nLoad Failed";
					m_seq = 500;
				}
				break;
			case 10:
				// The manager must be pumped every frame for the async load to advance and set
				// isLoaded.
				m_assetManager.Update();
				m_testMess = path + "\nLoading...";
				if( m_assetAccessor.isLoaded ) {
					m_seq = 20;
				}
				break;
			case 20:
				m_testMess = path + "\nLoad Succuess!!";
				m_seq = 30;
				break;
			case 100:
				m_testMess = path;
				int		fileSize;
				// A positive return counts as success, and the out value is then shown as the
				// size.
				if( @file.GetFileSize( m_fileName, out fileSize ) > 0 ) {
					m_testMess += "\nFile Size = " + fileSize;
					m_seq = 999;
				} else {
					m_testMess += "\nLoad Failed";
					m_seq = 999;
				}
				break;
			case 200:
				m_testMess = path;
				m_www = new WWW( "jar:file://" + path );
				if( m_www != null ) {
					m_testMess += "\nLoad Start!";
					m_seq = 210;
				} else {
					m_testMess += "\nLoad Failed!";
					m_seq = 999;
				}
				break;
			case 210:
				m_testMess = path;
				m_testMess += "\n" + m_www.error;
				// error is redrawn every frame while polling. Once done, the first two bytes print
				// as hex, so bytes 0x0A and 0xFF show "0AFF". Null bytes keep the state at 210,
				// and polling continues.
				if( m_www.isDone ) {
					if( m_www.bytes != null ) {
						m_testMess += "\nLoad Success!";
						m_testMess += "\n" + m_www.bytes[0].ToString( "X2" ) + m_www.bytes[1].ToString( "X2" );
						m_seq = 999;
					} else {
						m_testMess += "\nData is Null!!";
					}
				}
				break;
		}
	}
	
	void OnGUI()
	{
		GUI.color = m_textColor;
		GUI.Label( new Rect( 0, 0, 300, 100 ), m_testMess );
	}
}
