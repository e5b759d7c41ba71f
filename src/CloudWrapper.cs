/*
 * Backs up the game's save files to the app-data folder of a Google Drive account as one packed
 * file named backup.bin, and restores them from it. SignIn, SignOut, Load and Save each start a
 * coroutine only when idle, and callers poll isBusy and result to learn the outcome. A backup
 * holds a version and a file count, then for each file an id, a length and its bytes, with every
 * int stored little-endian in four bytes. Loading unpacks into the temporary cache and checks
 * every unpacked file before copying them over the live save files.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class CloudWrapper : MonoBehaviour
{
	public enum eResult
	{
		SUCCESS,					// 完成系
		ERROR,						// 一般的なエラー
		ERROR_VERSION,				// バージョンが新しすぎる
		ERROR_SAVE_BROKE,			// セーブするデータが壊れている
		ERROR_LOAD_BROKE,			// 読み込んだデータが壊れている
	}

	public enum eFileId
	{
		SAVEDATA_BIN = 0,
		SAVEDATA0_BIN,
		SAVEDATA1_BIN,
		SAVEDATA2_BIN,
		SAVEDATA3_BIN,
		SAVEDATA4_BIN,
		SAVEDATA5_BIN,

		FILE_MAX,
	}

	private enum eState
	{
		IDLE,
		SIGNIN,
		SIGNOUT,
		LOAD,
		SAVE,
	}

	private const string BACKUP_NAME = "backup.bin";
	private const string MIME = "application/octet-stream";
	private const int INT_SIZE = 4;
	/// <summary>
	/// Each file entry puts its id at byte 0, its length at 4 and its data from 8; the whole backup
	/// puts the version at 0, the file count at 4 and the entries from 8.
	/// </summary>
	private const int FILE_HEADER_ID_OFFSET = 0;
	private const int FILE_HEADER_ID_SIZE = INT_SIZE;
	private const int FILE_HEADER_LENGTH_OFFSET = FILE_HEADER_ID_OFFSET + FILE_HEADER_ID_SIZE;
	private const int FILE_HEADER_LENGTH_SIZE = INT_SIZE;
	private const int FILE_HEADER_SIZE = FILE_HEADER_LENGTH_OFFSET + FILE_HEADER_LENGTH_SIZE;
	private const int FILE_DATA_OFFSET = FILE_HEADER_SIZE;
	private const int FILES_HEADER_VERSION_OFFSET = 0;
	private const int FILES_HEADER_VERSION_SIZE = INT_SIZE;
	private const int FILES_HEADER_COUNT_OFFSET = FILES_HEADER_VERSION_OFFSET + FILES_HEADER_VERSION_SIZE;
	private const int FILES_HEADER_COUNT_SIZE = INT_SIZE;
	private const int FILES_HEADER_SIZE = FILES_HEADER_COUNT_OFFSET + FILES_HEADER_COUNT_SIZE;
	private const int FILES_DATA_OFFSET = FILES_HEADER_SIZE;

	private eState mState;
	private eResult mResult;

	private GoogleDrive mGoogleDrive;

	/**
	 * 初期化
	 */
	void Start ()
	{
		mState = eState.IDLE;
		
		// Start must run before any request or any read of authenticated, since both use this
		// object.
		mGoogleDrive = new GoogleDrive();
		
		string clientID = "YOUR_CLIENT_ID.apps.googleusercontent.com";
		
		mGoogleDrive.ClientID = clientID;
	}

	/**
	 * ログインリクエスト
	 */
	public void SignIn()
	{
		if( authenticated == true ){
			return;
		}
		if (mState != eState.IDLE) {
			return;
		}
		StartCoroutine (SignInCoroutine ());
	}

	private IEnumerator SignInCoroutine()
	{
		mState = eState.SIGNIN;
		
		IEnumerator authorization = mGoogleDrive.Authorize();
		
		// Failure shows as the nested coroutine's last value being a GoogleDrive.Exception, not as
		// a thrown exception.
		yield return StartCoroutine(authorization);
		
		if (authorization.Current is GoogleDrive.Exception)
		{
			mState = eState.IDLE;
			
			mResult = eResult.ERROR;
			
			yield break;
		}

		mState = eState.IDLE;
		
		mResult = eResult.SUCCESS;
	}

	/**
	 * ログアウトリクエスト
	 */
	public void SignOut()
	{
		if( authenticated == false ){
			return;
		}
		if (mState != eState.IDLE) {
			return;
		}
		StartCoroutine (SignOutCoroutine ());
	}
	
	private IEnumerator SignOutCoroutine()
	{
		mState = eState.SIGNOUT;
		
		IEnumerator unauthorization = mGoogleDrive.Unauthorize();
		
		yield return StartCoroutine(unauthorization);
		
		if (unauthorization.Current is GoogleDrive.Exception)
		{
			mState = eState.IDLE;
			
			mResult = eResult.ERROR;
			
			yield break;
		}

		mState = eState.IDLE;
		
		mResult = eResult.SUCCESS;
	}

	/**
	 * ロードリクエスト
	 */
	public void Load()
	{
		if( authenticated == false ){
			return;
		}
		if (mState != eState.IDLE) {
			return;
		}
		// The state is set before the coroutine starts, so a second call in the same frame is
		// refused.
		mState = eState.LOAD;
		StartCoroutine (LoadRequest());
	}

	/**
	 * セーブリクエスト
	 */
	public void Save()
	{
		if( authenticated == false ){
			return;
		}
		if (mState != eState.IDLE) {
			return;
		}
		mState = eState.SAVE;
		StartCoroutine (SaveRequest());
	}

	private IEnumerator LoadRequest()
	{
		IEnumerator listFiles = mGoogleDrive.ListFiles(mGoogleDrive.AppData);
		
		yield return StartCoroutine(listFiles);
		if (listFiles.Current is GoogleDrive.Exception)
		{
			RequestError();
			yield break;
		}
		
		var files = GoogleDrive.GetResult<List<GoogleDrive.File>>(listFiles);
		// An empty listing, a listing without backup.bin, or a failed download each end as ERROR;
		// the first file with that title is the one used.
		if (files == null || files.Count == 0)
		{
			RequestError();
			yield break;
		}
		
		GoogleDrive.File file = null;
		foreach (GoogleDrive.File tmpFile in files)
		{
			if(string.Equals(tmpFile.Title, BACKUP_NAME)){
				file = tmpFile;
				break;
			}
		}
		if (file == null)
		{
			RequestError();
			yield break;
		}
		
		IEnumerator download = mGoogleDrive.DownloadFile(file);
		
		yield return StartCoroutine(download);
		
		if (download.Current is GoogleDrive.Exception)
		{
			RequestError();
			yield break;
		}

		byte[] data = GoogleDrive.GetResult<byte[]>(download);
		mState = eState.IDLE;
		if (data != null) {
			mResult = MakeLoadArray (data);
		} else {
			mResult = eResult.ERROR;
		}
	}

	private IEnumerator SaveRequest()
	{
		// Local files are checked before packing, so a missing or rejected save file stops the
		// upload with ERROR_SAVE_BROKE.
		if (!CheckFile (true)) {
			RequestError(eResult.ERROR_SAVE_BROKE);
			yield break;
		}
		byte[] data = MakeSaveArray();
		
		if (data == null) {
			RequestError();
			yield break;
		}
		
		IEnumerator upload = mGoogleDrive.UploadFile(BACKUP_NAME, MIME, mGoogleDrive.AppData, data);
		
		yield return StartCoroutine(upload);
		
		if (upload.Current is GoogleDrive.Exception)
		{
			RequestError();
			yield break;
		}

		mState = eState.IDLE;
		
		mResult = eResult.SUCCESS;
	}

	/**
	 * リクエストエラー
	 */
	private void RequestError()
	{
		mState = eState.IDLE;
		
		mResult = eResult.ERROR;
	}

	/**
	 * リクエストエラー指定
	 */
	private void RequestError(eResult result)
	{
		mState = eState.IDLE;
		
		mResult = result;
	}

	/**
	 * 配列を作る ロード時
	 */
	private eResult MakeLoadArray(byte[] files)
	{
		try{
			// A backup made by a newer app version is refused; GetVersion packs "1.2.3" as 1002003
			// for this comparison.
			int version = GetInt(files, 0);
			// 取り込むバージョンが保存バージョンより新しい時はあかん
			if( version > GetVersion() )
			{
				return eResult.ERROR_VERSION;
			}
			int N = GetInt(files, 4);
			int offset = 8;
			// 配列が帰ってきたものを身の回りに吐き出す
			for (int i = 0;i < N;i++) {
				int id = GetInt(files, offset);
				int length = GetInt(files, offset + 4);
				// An id outside the file range has no temporary name, so its bytes are skipped
				// while the offset still moves past them.
				string tmpName = Id2TmpName((eFileId)id); // id2TmpNameで固定だけど一応...
				if (tmpName != null) {
					if (System.IO.File.Exists(tmpName)) {
						System.IO.File.Delete(tmpName);
					}
					FileStream fw = System.IO.File.Create(tmpName);
					try {
						fw.Write(files,offset + 8,length);
					} finally {
						if (fw != null) {
							fw.Dispose();
						}
					}
				}
				// Each entry spans 8 header bytes plus its data, and a length that reaches past
				// the array throws and ends as ERROR.
				offset += 8 + length;
			}
			// ここからチェック回してもったいないので別ループ
			if (!CheckFile(false)) {
				return eResult.ERROR_LOAD_BROKE;
			}
			// Here the loop index serves as the file id, and only temporary files that exist are
			// copied.
			for (int i = 0;i < N;i++) {
				string tmpName = Id2TmpName((eFileId)i);
				string newName = Id2Name((eFileId)i);
				if (System.IO.File.Exists(tmpName)){
					if (System.IO.File.Exists(newName)) {
						System.IO.File.Delete(newName);
					}
					System.IO.File.Copy(tmpName,newName);
				}
			}
		} catch (Exception) {
			return eResult.ERROR;
		} finally {
			// 一時ファイルの削除
			for (int i = 0;i < (int)eFileId.FILE_MAX;i++) {
				string tmpName = Id2TmpName((eFileId)i);
				if (System.IO.File.Exists(tmpName)) {
					System.IO.File.Delete(tmpName);
				}
			}
		}
		return eResult.SUCCESS;
	}

	/**
	 * 配列を作る セーブ時
	 */
	private byte[] MakeSaveArray()
	{
		byte[] ret = null;
		try {
			// Every file id must have a readable file; a missing one throws in File2Byte and the
			// method returns null.
			byte[][] files = new byte[(int)eFileId.FILE_MAX][];
			int datasize = 0;
			// ファイルの合計サイズ求める
			for (int i = 0;i < (int)eFileId.FILE_MAX;i++) {
				files[i] = File2Byte((eFileId)i);
				datasize += files[i].Length;
			}
			// 配列を作る
			int size = GetFilesSize(datasize);
			// The size is 8 plus each entry's 8-byte header and data, so seven 100-byte files give
			// 8 + 7 * 108 = 764 bytes.
			ret = new byte[size];
			// バージョン番号をセット
			int version = GetVersion();
			SetArray(version,ret,0);
			// ファイル数を登録
			SetArray((int)eFileId.FILE_MAX,ret,4);
			// ファイルの配列を作る
			int offset = FILES_DATA_OFFSET;
			for (int i = 0;i < (int)eFileId.FILE_MAX;i++) {
				int length = files[i].Length;
				// ファイルデータを結合する
				Buffer.BlockCopy(files[i],0,ret,offset,length);
				offset += length;
			}
		} catch (Exception) {
			ret = null;
		}
		return ret;
	}

	// 変なデータを読み込まないように
	// 変なデータを書き込まないように
	// ファイルのチェック
	private bool CheckFile(bool isSave)
	{
		try {
			for (int i = 0;i < (int)eFileId.FILE_MAX;i++) {
				// Saving checks the live files and loading checks the unpacked temporary ones; a
				// missing file, a rejection or any exception gives false.
				string filename = isSave? Id2Name((eFileId)i): Id2TmpName((eFileId)i);
				if (System.IO.File.Exists(filename)) {
					using (FileStream fs = System.IO.File.Open(filename,FileMode.Open))
					{
						if (!StorageAccessor.CheckFile(fs)) {
							return false;
						}
					}
				} else {
					return false;
				}
			}
		} catch (Exception) {
			return false;
		}
		return true;
	}

	// バージョンを作る
	private int GetVersion()
	{
		// Reads the Android package version name through JNI, so it only works on Android; each
		// dot-separated part shifts the total three decimal places, and a non-numeric part throws.
		int ret = 0;
		// android
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = ajc.GetStatic<AndroidJavaObject>("currentActivity");
		// get packagename
		string packageName = context.Call<string>("getPackageName");
		// get package manager
		AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager");
		int pmGET = new AndroidJavaClass("android.content.pm.PackageManager"). GetStatic<int>("GET_META_DATA");
		AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, pmGET);
		// get versionname
		string textversion = packageInfo.Get<string>("versionName");
		string[] splited = textversion.Split('.');
		foreach (string word in splited) {
			ret *= 1000;
			// 単に数字認識しているだけなのでデタラメな文字をいれると落っこちる罠
			ret += int.Parse(word);
		}
		return ret;
	}
	
	/**
	 * ファイルをバイト配列にする
	 */
	private byte[] File2Byte(eFileId id)
	{
		byte[] ret = null;
		string name = Id2Name (id);
		if (name != null) {
			using (FileStream fs = System.IO.File.OpenRead(name)) {
				int datasize = (int)fs.Length;
				// サイズを確保
				ret = new byte[GetFileSize(datasize)];
				// The header carries the id and byte length, and the file's contents are read in
				// after it.
				SetArray (((int)id), ret, FILE_HEADER_ID_OFFSET);
				SetArray (datasize, ret, FILE_HEADER_LENGTH_OFFSET);
				// で、fileの中身をretの8以降に入れる
				int readbyte = fs.Read(ret, FILE_DATA_OFFSET, datasize);
			}
		}
		return ret;
	}

	/**
	 * FileIDから名前へ
	 */
	private string Id2Name(eFileId id)
	{
		string ret;
		if (id == eFileId.SAVEDATA_BIN) {
			ret = StorageAccessor.getBinaryFilename ();
		} else if (eFileId.SAVEDATA0_BIN <= id && id < eFileId.FILE_MAX) {
			// Ids SAVEDATA0_BIN to SAVEDATA5_BIN map to save slots 0 to 5, so SAVEDATA3_BIN reads
			// slot 3.
			eSaveCommonProcess save = (eSaveCommonProcess)((int)id - (int)eFileId.SAVEDATA0_BIN);
			ret = StorageAccessor.getBinaryFilenameFromSlot (save);
		} else {
			ret = null;
		}
		return ret;
	}
	
	/**
	 * FileIDからTemp名へ
	 */
	private string Id2TmpName(eFileId id)
	{
		string ret;
		if (0 <= id && id < eFileId.FILE_MAX) {
			// For example, id 2 becomes tmpbackup2.bin in the application's temporary cache
			// folder.
			ret = tmpPath + "/" + "tmpbackup" + ((int)id).ToString() + ".bin";
		} else {
			ret = null;
		}
		return ret;
	}
	
	private void SetArray(int v, byte[] a, int offset)
	{
		for (int i = 0; i < sizeof(int);i++) {
			// Lowest byte first, so 258 is written as 02 01 00 00.
			a[offset + i] = (byte)((v >> (i * 8)) & 0xff);
		}
	}

	private int GetInt(byte[] a, int offset)
	{
		int ret = 0;
		for (int i = 0;i < sizeof(int);i++) {
			// Reassembles the bytes in the same low-first order, so negative values round-trip
			// too.
			ret += (((int)a[offset + i] & 0xFF) << (i * 8 & 0x1F));
		}
		return ret;
	}
	
	private int GetFileSize(int datasize)
	{
		return FILE_HEADER_SIZE + datasize;
	}
	
	private int GetFilesSize(int datasize)
	{
		return FILES_HEADER_SIZE + datasize;
	}

	// ログイン状態
	public bool authenticated
	{
		get { return mGoogleDrive.IsAuthorized; }
	}

	// ビジーかどうか
	public bool isBusy
	{
		get { return (mState != eState.IDLE); }
	}

	// 最終結果
	public eResult result
	{
		get { return mResult; }
	}

	private string tmpPath
	{
		get { return Application.temporaryCachePath; }
	}
}
