/*
 * Reads a setting file whose first line must equal SIGNATURE_CODE, and keeps each non-empty line
 * from the third line onward as an asset path. It then starts an asynchronous load of each path
 * through App.assetManager. LoadAsync runs the read, parse and load steps in that order.
 * IsLoadBusy is polled until every accessor reports loaded. ReleaseDeleteLock lifts the delete
 * lock that each accessor received when its load began.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

// SettingファイルをもとにAssetBundle一致で、Unity3Dアセットを、事前ロードするためのクラス

public class AssetBundleAnalysisObject
{
	/// <summary>
	/// Indexes of the fixed header lines; body paths start at index 2, so the Attribute line is
	/// skipped and never stored.
	/// </summary>
	private enum LINE
	{
		Signature = 0,
		Attribute,

		BodyStart
	}

	public const string SIGNATURE_CODE = "<Touch Setting File>";

	private string					mSettingPath;
	private string					mBody;
	private List<string>			mUnity3dPathList = new List<string>();
	/// <summary>
	/// Accessors are appended by AssetLoadAsyncAll, polled by IsAssetLoadBusy and unlocked by
	/// ReleaseDeleteLock.
	/// </summary>
	private List<AssetAccessor>		mAssetList = new List<AssetAccessor>();

	public AssetBundleAnalysisObject(string path)
	{
		this.mSettingPath = path;
	}
	
	/// <summary>
	/// preload is passed through as the asset manager's refCntIgnore flag. Returns false when the
	/// file text is empty or no paths are collected.
	/// </summary>
	public	bool	LoadAsync(bool preload)
	{
		if (ReadSettingFileSync(mSettingPath))
		{
			Execute();

			return AssetLoadAsyncAll(preload);
		}
		return false;
	}

	public bool IsLoadBusy()
	{
		return IsAssetLoadBusy();
	}

	public bool IsSamePath(string path)
	{
		return (this.mSettingPath == path);
	}

	private	bool	ReadSettingFileSync(string path)
	{
		mBody = File.ReadAllText(path);

		if( string.IsNullOrEmpty(mBody) )
		{
			return false;
		}

		// Without this step, a file with CRLF endings would leave a trailing '\r' on each line
		// after the split, and the signature comparison would fail.
		mBody = mBody.Replace("\r\n", "\n");

		return true;
	}
	
	private	bool	Execute()
	{
		if( this.mBody == null )
		{
			return false;
		}
			
		string[] lines = mBody.Split('\n');

		if (lines[(int)LINE.Signature] != SIGNATURE_CODE)
		{
			return false;
		}

		mUnity3dPathList.Clear();
		mUnity3dPathList.TrimExcess();

		for (int i = (int)LINE.BodyStart; i < lines.Length; i++)
		{
			if (lines[i] != string.Empty)
			{
				mUnity3dPathList.Add(lines[i]);
			}
		}


		return true;
	}

	private bool AssetLoadAsyncAll(bool refCntIgnore)
	{
		if( this.mBody == null )
		{
			return false;
		}
		if( mUnity3dPathList.Count == 0 )
		{
			return false;
		}

		foreach (var file in mUnity3dPathList)
		{
			string path = file.Replace("\\", "/");
			AssetAccessor accessor = App.assetManager.LoadDataAsync(path, refCntIgnore);
			if( accessor != null )
			{
				// Null accessors are neither locked nor tracked, so IsLoadBusy ignores them.
				accessor.SetDeleteLock(true);
				mAssetList.Add(accessor);
			}
		}

		return true;
	}

	/// <summary>
	/// True while any tracked accessor is still loading; false when all have loaded or none are
	/// tracked.
	/// </summary>
	private bool IsAssetLoadBusy()
	{
		foreach(var accessor in mAssetList)
		{
			if (!accessor.isLoaded)
			{
				return true;
			}
		}
		return false;
	}
	
	public void ReleaseDeleteLock()
	{
		foreach (var accessor in mAssetList)
		{
			accessor.SetDeleteLock(false);
		}
	}
}
