/*
 * Stores one system record and one record per slot as files under the persistent data path,
 * written and read with BinaryFormatter. Each file written here starts with a 16-byte header and a
 * 16-byte MD5 of the payload, which SaveFileHeader fills in after serialization and checks before
 * deserialization; header-less files are accepted when they still deserialize. The public save,
 * load, delete and exist calls map directly onto private binary methods, which log and return
 * false on exceptions instead of throwing. VersionDeserializationBinder resolves stored type names
 * against the running assembly.
 */
using System;
using System.IO;
using System.Text;

//! ストレージアクセサ
//! セーブ＆ロード＆削除時に用いる
//! 基本的にセーブとロードでシステムデータとセーブデータをごっちゃにすると、
//! パフォーマンス低下の要因になるのでそういうことはしないこと。
public class StorageAccessor
{
	#region public methods
	////////////////////////////////////////////////////////////////////////////////////////
	// システムデータ操作
	////////////////////////////////////////////////////////////////////////////////////////
	
	//! システムデータセーブ
	public static bool save(CSystemSaveData _SystemSaveData)
	{	
		return saveBinary(_SystemSaveData);
	}
	
	//! セーブデータセーブ
	public static bool save(eSaveCommonProcess _SaveSlot, CDqSaveData _SaveData)
	{
		Debug.Assert( SaveCommonProcess.IsIegalSlot( _SaveSlot ) );

		return saveBinary(_SaveSlot, _SaveData);
	}
	
	//! システムデータロード
	public static bool load(CSystemSaveData _SystemSaveData)
	{	
		// 一旦リセットしてから読み込む
		_SystemSaveData.Initialize();
		// The target is reset first, so on a failed read it holds initialized values rather than
		// stale ones.
		return loadBinary(_SystemSaveData);
	}
	
	//! セーブデータロード
	public static bool load(eSaveCommonProcess _SaveSlot, CDqSaveData _SaveData)
	{
		Debug.Assert( SaveCommonProcess.IsIegalSlot( _SaveSlot ) );

		// 一旦リセットしてから読み込む
		_SaveData.Initialize();
		return loadBinary(_SaveSlot, _SaveData);
	}
	
	//! システムデータデリート
	public static bool delete()
	{	
		return deleteBinary();
	}
	
	//! セーブデータデリート
	public static bool delete(eSaveCommonProcess _SaveSlot)
	{
		Debug.Assert( SaveCommonProcess.IsIegalSlot( _SaveSlot ) );

		return deleteBinary(_SaveSlot);
	}
	
	//! システムデータ存在チェック
	public static bool exist()
	{
		return existBinary();
	}
	
	//! セーブデータ存在チェック
	public static bool exist(eSaveCommonProcess _SaveSlot)
	{
		Debug.Assert( SaveCommonProcess.IsIegalSlot( _SaveSlot ) );

		return existBinary(_SaveSlot);
	}
	
	public static string getBinaryFilename()
	{
		string _mediaPath = UnityEngine.Application.persistentDataPath + "/savedata.bin";
		return _mediaPath;
	}
	
	public static string getBinaryFilenameFromSlot(eSaveCommonProcess _SaveSlot)
	{
		// The slot's enum value is its file number: a slot whose value is 3 maps to savedata3.bin.
		string _mediaPath = UnityEngine.Application.persistentDataPath + "/savedata" + ((int)_SaveSlot).ToString() + ".bin";
		return _mediaPath;
	}

	//! ファイルが壊れていないかチェック
	public static bool CheckFile(System.IO.Stream stream)
	{
		// On success the stream is left where deserialization should begin: just past the header
		// and hash, or back at the start for a header-less file.
		return SaveFileHeader.BreakCheck(stream);
	}
	#endregion

	#region private methods
	////////////////////////////////////////////////////////////////////////////////////////
	// メイン的な
	////////////////////////////////////////////////////////////////////////////////////////
	
	//! システムデータバイナリ形式で保存
	private static bool saveBinary(CSystemSaveData _SystemSaveData)
	{
		string _mediaPath = getBinaryFilename();

		Debug.Log( "CDqSaveData::saveBinary() - path = " + _mediaPath );

		try {
			// FileMode.Create replaces any existing file, so each save rewrites the whole record.
			using (var stream = System.IO.File.Open( _mediaPath, System.IO.FileMode.Create ))
			{
				var binary = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				binary.Binder = new VersionDeserializationBinder();
			
				Debug.Log( "Writing binary data" );
				// SaveBegin reserves room for header and hash, Serialize writes the payload after
				// it, and SaveEnd fills the reserved room; the three must run in this order on the
				// same stream.
				SaveFileHeader.SaveBegin( stream );
				binary.Serialize(stream, _SystemSaveData);
				SaveFileHeader.SaveEnd(stream);
			}
			return true;

		}catch(System.Exception ex){

		    Debug.Log( "Can't save data in file: " + _mediaPath );
			Debug.Log( "exception: " + ex );
			Debug.Log( "inner exception: " + ex.InnerException );
		}
		return false;
	}
	
	//! セーブデータバイナリ形式で保存
	private static bool saveBinary(eSaveCommonProcess _SaveSlot, CDqSaveData _SaveData)
	{
		string _mediaPath = getBinaryFilenameFromSlot(_SaveSlot);
		
		Debug.Log( "CDqSaveData::saveBinary() - path = " + _mediaPath );
		
		System.IO.Stream stream = null;
		
		try{
			
			stream = System.IO.File.Open(_mediaPath, System.IO.FileMode.Create);
			var binary = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			binary.Binder = new VersionDeserializationBinder();
		
			Debug.Log( "Writing binary data" );
			SaveFileHeader.SaveBegin( stream );
			binary.Serialize(stream, _SaveData);
			SaveFileHeader.SaveEnd(stream);
			
			return true;
			
		}catch(System.Exception ex){
			
		    Debug.Log( "Can't save data in file: " + _mediaPath );
			Debug.Log( "exception: " + ex );
			Debug.Log( "inner exception: " + ex.InnerException );
		}
		finally {
			// Closing in finally covers both the return and exception paths, matching the using
			// block of the system-data save.
			if(null != stream){
				stream.Close();
			}
		}
		return false;
	}
	
	//! システムデータバイナリ形式でロード
	private static bool loadBinary(CSystemSaveData _SystemSaveData)
	{
		string _mediaPath = getBinaryFilename();
		
		Debug.Log("CDqSaveData::loadBinary() - path = " + _mediaPath);
		
		if(existBinary() == true)
		{	
			try {
				using (var stream = System.IO.File.Open(_mediaPath, System.IO.FileMode.Open))
				{
					Debug.Log("Reading binary data");
					// CheckFile validates and positions the stream; a failed check is raised as an
					// exception so it takes the same logging and false-return path as a read
					// error.
					if( false == CheckFile( stream ) )
					{
						throw new System.Exception( "file break!" );
					}

					var binary = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					binary.Binder = new VersionDeserializationBinder();

					// Deserializes into a fresh object and copies it into the caller's instance,
					// which keeps the reference the caller holds.
					var check_data = (CSystemSaveData)binary.Deserialize(stream);
					check_data.CopyTo(_SystemSaveData);
				}
				
				return true;
				
			}catch(System.Exception ex){
				
			    Debug.Log("Can't load data in file: " + _mediaPath);
				Debug.Log("exception: " + ex);
				Debug.Log("inner exception: " + ex.InnerException);
			}
		}
		return false;
	}
	
	//! セーブデータバイナリ形式でロード
	private static bool loadBinary(eSaveCommonProcess _SaveSlot, CDqSaveData _SaveData)
	{
		string _mediaPath = getBinaryFilenameFromSlot(_SaveSlot);
		
		Debug.Log("CDqSaveData::loadBinary() - path = " + _mediaPath);
		
		bool bLoadSave = false;

		if(existBinary(_SaveSlot) == true)
		{	
			bLoadSave = loadBinaryDqSaveData(_mediaPath, _SaveData);
		}

		return bLoadSave;
	}
	
	//! セーブデータ(CDqSaveData)バイナリ形式でロード
	private static bool loadBinaryDqSaveData(string filepath, CDqSaveData _SaveData)
	{
		bool bLoadSave = false;

		System.IO.Stream stream = null;
		try
		{
			stream = System.IO.File.Open(filepath, System.IO.FileMode.Open);
				
			Debug.Log("Reading binary data");
			if( false == CheckFile( stream ) )
			{
				throw new System.Exception( "file break!" );
			}

			var binary = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			binary.Binder = new VersionDeserializationBinder();

			var check_data = (CDqSaveData)binary.Deserialize(stream);
			check_data.CopyTo(_SaveData);
			
			bLoadSave = true;
		}
		catch(System.Exception ex)
		{
			
		    Debug.Log("Can't load data in file: " + filepath);
			Debug.Log("exception: " + ex);
			Debug.Log("inner exception: " + ex.InnerException);
		}
		finally
		{
			if(stream != null){ stream.Close(); }
		}
		
		return bLoadSave;
	}
	
	//! システムデータバイナリ形式でデリート
	private static bool deleteBinary()
	{
		// Removes the file outright and returns false when it was already missing, unlike
		// SaveDataAccessor's delete methods, which write an empty record.
		if(existBinary() == true)
		{
			string _mediaPath = getBinaryFilename();
			
			Debug.Log("CDqSaveData::deleteBinary() - path = " + _mediaPath);
		
			System.IO.File.Delete(_mediaPath);
			return true;
		}
		return false;
	}
	
	//! セーブデータバイナリ形式でデリート
	private static bool deleteBinary(eSaveCommonProcess _SaveSlot)
	{
		if(existBinary(_SaveSlot) == true)
		{
			string _mediaPath = getBinaryFilenameFromSlot(_SaveSlot);
			
			Debug.Log("CDqSaveData::deleteBinary() - path = " + _mediaPath);
		
			System.IO.File.Delete(_mediaPath);
			return true;
		}
		return false;
	}
	
	//! データバイナリ形式で存在チェック
	private static bool existBinary()
	{
		string _mediaPath = getBinaryFilename();

		Debug.Log("CDqSaveData::existBinary() - path = " + _mediaPath);

		return System.IO.File.Exists(_mediaPath);
	}
	
	//! セーブデータバイナリ形式で存在チェック
	private static bool existBinary(eSaveCommonProcess _SaveSlot)
	{
		string _mediaPath = getBinaryFilenameFromSlot(_SaveSlot);

		Debug.Log("CDqSaveData::existBinary() - path = " + _mediaPath);

		return System.IO.File.Exists(_mediaPath);
	}
	#endregion

	public sealed class VersionDeserializationBinder : System.Runtime.Serialization.SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Either name empty yields null without looking up a type.
			if ( !String.IsNullOrEmpty(assemblyName) && !String.IsNullOrEmpty(typeName) )
			{
				Type typeToDeserialize = null;
				
				// ここで同じAssemblyのバージョンに変更  
				assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName; 

				// バージョンを文字列に直して対象のAssemblyから型を取得  
				typeToDeserialize = Type.GetType( String.Format( "{0}, {1}", typeName, assemblyName ) );

				// The stored assembly name is replaced with the running assembly's full name, so a
				// type saved under a different assembly version resolves to the current one; a
				// name not found there makes Type.GetType return null.
				return typeToDeserialize;
			}
			return null;
		}
	}

	/**
	 * @brief 保存ファイルのヘッダ情報
	 * - header(16byte)
	 *   - ANSI   offset:0 size:4 "D9sv"
	 *   - int    offset:4 size:4 ファイルサイズ
	 *   - ushort offset:8 size:2 バージョン
	 * - hash(16byte)
	 *   - データのハッシュ値
	 * - data(~)
	 *   - 保存データ
	 */
	public static class SaveFileHeader
	{
	  //! ヘッダ(16byte)
	  const int HEADER_BYTESIZE = 16;
	  /// <summary>
	  /// The four signature bytes at offsets 0 to 3 mark a file as carrying this header; files
	  /// without them are treated as header-less.
	  /// </summary>
	  const byte HEADER_SIGNATURE_0 = (byte)'D';
	  const byte HEADER_SIGNATURE_1 = (byte)'9';
	  const byte HEADER_SIGNATURE_2 = (byte)'s';
	  const byte HEADER_SIGNATURE_3 = (byte)'v';
	  //! MD5付きヘッダーのバージョン
	  const ushort HEADER_VERSION_MD5 = 100;
	  //! ヘッダー列のバージョン
	  const ushort HEADER_VERSION = 100;
	  /// <summary>
	  /// 32 bytes in all: payload data starts this far past the header start.
	  /// </summary>
	  const int TOTAL_BYTESIZE = HEADER_BYTESIZE + MD5Checker.HashByteSize; //!ヘッダ(16byte) + ハッシュ(128bit)

		//! 開始位置
		static long pos_header;

		/**
		 * @brief 保存開始
		 * streamの位置(postion)はHEADER_BYTESIZE(16) + HASH_BYTESIZE(16)の所から保存開始
		 */
		public static void SaveBegin( System.IO.Stream stream )
		{
			// 開始位置
			pos_header = stream.Position;

	    // pos_header is static, so SaveBegin and SaveEnd must be paired on one stream with no
	    // other save starting in between; the 32 skipped bytes are filled in by SaveEnd.
	    stream.Position = pos_header + TOTAL_BYTESIZE;
		}

		/**
		 * @brief 保存終了
		 * streamの現在データ読み込み側は末尾から適当に位置に設定して問題なし
		 */
	  public static void SaveEnd( System.IO.Stream stream )
		{
			// 終了位置
			long pos_end = stream.Position;

			// ハッシュ値
			// 最初に保存したheaderの後のデータから求める
			stream.Position = pos_header + TOTAL_BYTESIZE;
			// GetHashBytes hashes from here to the end of the stream, covering only the serialized
			// payload.
			byte[] hash_byte = MD5Checker.GetHashBytes( stream );
			
			// headerをとりあえず保存しておく
			// header = [signature, data_size, version]
			var header = new byte[HEADER_BYTESIZE];// = signature[bytes4] + size[bytes4] + version[bytes2] + padding[bytes6] 
			
	    // D9sv
	    header[0] = HEADER_SIGNATURE_0;
	    header[1] = HEADER_SIGNATURE_1;
	    header[2] = HEADER_SIGNATURE_2;
	    header[3] = HEADER_SIGNATURE_3;
			
			// size is int
			int data_size = ( int )stream.Length;
			// The stored size is the whole stream length, header and hash included: a 1000-byte
			// payload written from position 0 records 1032. BitConverter uses the machine's byte
			// order both here and when BreakCheck reads it back.
			var size_byte = System.BitConverter.GetBytes( data_size );
			header[4] = size_byte[0];
			header[5] = size_byte[1];
			header[6] = size_byte[2];
			header[7] = size_byte[3];
			
			// version is ushort
			ushort version = HEADER_VERSION_MD5;
			var version_byte = System.BitConverter.GetBytes(version);
			header[8] = version_byte[0];
			header[9] = version_byte[1];
			
			//
			// 先頭をheaderとhash_byteで上書きする。 
			//
			stream.Position = pos_header;

			// header
			stream.Write( header, 0, header.Length );
			// hash
			stream.Write( hash_byte, 0, hash_byte.Length );
			
			// Writing the 16-byte header then the 16-byte hash lands exactly at the payload start.
			Debug.Assert( pos_header + TOTAL_BYTESIZE == stream.Position );
			
			// 終わりの位置に
			stream.Position = pos_end;
		}
		
		/**
		 * @brief D9svかファイルが壊れているかをチェック
		 */
	  public static bool BreakCheck( System.IO.Stream stream )
		{
			long pos = stream.Position;
			
			// 先頭バイトチェック
			var header = new byte[HEADER_BYTESIZE];
			stream.Read( header, 0, header.Length );

	    if( header[ 0 ] == HEADER_SIGNATURE_0 && header[ 1 ] == HEADER_SIGNATURE_1 && header[ 2 ] == HEADER_SIGNATURE_2 && header[ 3 ] == HEADER_SIGNATURE_3 )
	    {
	      // Size and version are read from the same offsets SaveEnd wrote them to, 4 and 8.
	      var datasize = System.BitConverter.ToInt32( header, sizeof( byte ) * 4 );
	      var feature = System.BitConverter.ToUInt16( header, sizeof( byte ) * 8 );

	      // サイズは合っている？
	      if( stream.Length != datasize ) return false;

	      // バージョン別に
	      if( feature == HEADER_VERSION_MD5 ) {
	        // ハッシュ値を求める
	        var hashByte = new byte[TOTAL_BYTESIZE - HEADER_BYTESIZE];
	        // Reading the stored hash leaves the stream at the payload start, which is where
	        // Verify begins hashing; Verify restores that position, so after a successful check
	        // the caller deserializes from there.
	        stream.Read( hashByte, 0, TOTAL_BYTESIZE - HEADER_BYTESIZE );

	        // データが正しいかチェック(ハッシュ値との比較)
	        var result = MD5Checker.Verify( stream, hashByte );
	        if( false == result ) return false;
	      }
	      else {
	        // バージョンが違う
	        return false;
	      }
	    }
	    else
	    {
				// 古いBinaryFormatterで保存されたファイルはヘッダを持たないため、従来通りのデータを開いてみて、失敗なら破損。成功なら正常とみなします。
				try
	      {
	        // With no signature the file is taken as a header-less save: it is deserialized from
	        // the position it started at with the result discarded, and any exception marks it
	        // broken.
	        var depecated_formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
	        depecated_formatter.Binder = new VersionDeserializationBinder();

	        stream.Position = pos;
	        depecated_formatter.Deserialize(stream);

	        // Rewinds so the caller's own deserialization reads the file again from the start.
	        stream.Position = pos;
	      } catch {
	        return false;
	      }
			}
			
			return true;
		}
	}
}
