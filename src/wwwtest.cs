/*
 * Reads one packaged data file through WWW once and shows its path, its size, and either its first
 * four bytes in hex or the error text. Start builds the URL prefix and data path; Update runs the
 * test only while m_testSeq is 0 and then sets it to 999.
 */
using UnityEngine;

/**
 * WWWクラスによるファイル読み込みテスト
 */
public class WwwTest : MonoBehaviour
{
	// -----------------------------------------------
	// Private
	// -----------------------------------------------
	private enum ePlatform
	{
		UNITY,
		IPHOME,
		ANDROID,
	}

	// 動作環境
	private ePlatform m_platform;

	// テストデータファイル
	private readonly string m_fileName = "event/text/vtalk_2.pac";

	// WWWオブジェクト
	private WWW m_testWWW;

	// テストメッセージ
	private string m_testMess = string.Empty;

	// テスト進捗(０で停止・９９９で終了)
	private int m_testSeq;

	// url冒頭
	private string m_prePath;

	// フルパス
	private string m_assetPath;

	/**
	* 開始
	*/
	void Start ()
	{
		// 動作環境を設定
		m_platform = ePlatform.ANDROID;

		if (m_platform == ePlatform.ANDROID) {
			m_prePath = "jar:file://";
		} else {
			m_prePath = "file://";
		}
		// テストデータへのパス
		m_assetPath = PathManager.GetDataCommonPath ();

		// テストスタート
		m_testSeq = 0;
	}

	/**
	* 更新
	*/
	void Update ()
	{
		if (m_testSeq == 0) {
			// 検索パスを作成
			string filePath = m_prePath + m_assetPath + m_fileName;
			m_testMess = filePath + "\n";

			// WWWをオープン
			m_testWWW = new WWW (filePath);
			// Spins until the request completes, so the result is read in the same frame.
			while (m_testWWW.isDone == false) {
				// オープン完了待ち
			}

			m_testMess += "----------\n";
			m_testMess += "File Size = " + m_testWWW.size.ToString () + "\n";

			// ファイルサイズ確認
			int i;
			if (m_testWWW.size > 0) {
				// データ先頭データを表示
				for (i = 0; i < 4; i++) {
					// The X2 format prints each byte as two uppercase hex digits.
					m_testMess += m_testWWW.bytes [i].ToString ("X2") + " ";
				}
				m_testMess += "\n";

				m_testMess += "----------\n";
				m_testMess += "File Load Success!!\n";

			} else {
				m_testMess += m_testWWW.error;
			}

			// 終了
			m_testSeq = 999;
		}
	}

	/**
	* テストメッセージ表示
	*/
	void OnGUI ()
	{
		// テストメッセージを表示する
		GUI.Label (new Rect (0, 0, 400, 400), m_testMess);

	}

}
