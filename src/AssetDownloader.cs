/*
 * Runs one WWW bundle download for the asset manager. Start opens the request for a loader, and
 * Update polls it each frame. When the request is done, Update hands the bundle to that loader and
 * disposes the request, which frees this slot for the next queued load.
 */
using UnityEngine;

public class AssetDownloader
{
	private WWW www;

	private AssetLoader loader;

	public AssetDownloader()
	{
	}

	public bool isLoading
	{
		get
		{
			return !(this.loader == null);
		}
	}

	public bool isSameLoader(AssetLoader loader)
	{
		return this.loader == loader;
	}

	public void Start(string fullpath, AssetLoader loader, ThreadPriority threadPrio, bool cache)
	{
		fullpath = PathManager.GetAssetPrefixPath() + fullpath;
		if (cache)
		{
			// With caching on, the bundle is fetched through Unity's cache under version 1, so a
			// cached copy stored under that version is reused.
			this.www = WWW.LoadFromCacheOrDownload(fullpath, 1);
		}
		else
		{
			this.www = new WWW(fullpath);
		}
		this.www.threadPriority = threadPrio;
		this.loader = loader;
	}

	public void Update()
	{
		if (this.www == null)
		{
			return;
		}
		if (this.isLoading && this.www.isDone)
		{
			Debug.AssertMsg(string.IsNullOrEmpty(this.www.error), this.www.error, new object[0]);
			this.loader.Done(this.www.assetBundle);
			this.Dispose();
		}
	}

	public void Dispose()
	{
		if (!this.isLoading)
		{
			return;
		}
		if (this.www == null)
		{
			return;
		}
		this.www.Dispose();
		this.www = null;
		this.loader = null;
	}
}
