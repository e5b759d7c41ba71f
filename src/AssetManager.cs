/*
 * Keeps one AssetLoader per lowercase file name and drives their downloads through four
 * AssetDownloader slots. LoadSceneAsync and LoadDataAsync find or create a loader, queue each new
 * one and return an AssetAccessor. Update must run every frame: it advances downloads, removes
 * loaders whose deferred releases brought their count to zero, and starts queued requests in order
 * on free slots. Each loader is tagged with the current group, set by PushGroup and PopGroup, so a
 * whole group can be removed at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetManager
{
	private AssetDownloader[] downloaders = new AssetDownloader[4];

	private Stack<AssetManager.Group> groupStack;

	private Dictionary<string, AssetLoader> assetList;

	private List<AssetLoader> loadRequests;

	private List<AssetLoader> removeLists;

	public const int DL_THREAD_MAX = 4;

	public AssetManager()
	{
		this.groupStack = new Stack<AssetManager.Group>();
		this.assetList = new Dictionary<string, AssetLoader>();
		this.loadRequests = new List<AssetLoader>();
		this.removeLists = new List<AssetLoader>();
		this.loadThreadPrio = ThreadPriority.BelowNormal;
		this.cacheEnable = !DebugDefs.UNITY_CACHE_DISABLE;
		for (int i = 0; i < this.downloaders.Length; i++)
		{
			this.downloaders[i] = new AssetDownloader();
		}
		this.isLoading = false;
		this.currentGroup = AssetManager.Group.Default;
	}

	public bool isLoading { get; private set; }

	public AssetManager.Group currentGroup { get; private set; }

	public int forceDeleteCounter { get; private set; }

	public ThreadPriority loadThreadPrio { get; private set; }

	public bool cacheEnable { get; private set; }

	public void Update()
	{
		// Downloads are polled first, so bundles finished this frame are handed over before the
		// loaders are checked and before freed slots are refilled.
		for (int i = 0; i < this.downloaders.Length; i++)
		{
			this.downloaders[i].Update();
		}
		this.removeLists.Clear();
		using (Dictionary<string, AssetLoader>.ValueCollection.Enumerator enumerator = this.assetList.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				AssetLoader assetLoader = enumerator.Current;
				// Loaders to drop are gathered first and removed after the loop, since removing
				// from the dictionary while enumerating it would throw.
				if (!assetLoader.Update())
				{
					this.removeLists.Add(assetLoader);
				}
			}
		}
		using (List<AssetLoader>.Enumerator enumerator2 = this.removeLists.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				AssetLoader loader = enumerator2.Current;
				App.assetManager.RemoveAsset(loader);
			}
		}
		this.removeLists.Clear();
		this.removeLists.TrimExcess();
		bool busy = false;
		for (int j = 0; j < this.downloaders.Length; j++)
		{
			if (!this.downloaders[j].isLoading)
			{
				if (this.loadRequests.Count > 0)
				{
					// Requests are served first in, first out; with four slots busy, a fifth
					// queued request waits until a download finishes.
					AssetLoader request = this.loadRequests[0];
					this.loadRequests.RemoveAt(0);
					this.downloaders[j].Start(request.filepath, request, this.loadThreadPrio, this.cacheEnable);
					busy = true;
					if (this.loadRequests.Count == 0)
					{
						this.loadRequests.TrimExcess();
					}
				}
			}
			else
			{
				busy = true;
			}
		}
		// isLoading stays true while any slot is busy, including one started in this call.
		this.isLoading = busy;
	}

	public void SetForceDeleter(bool flg)
	{
		if (flg)
		{
			this.forceDeleteCounter++;
		}
		else
		{
			this.forceDeleteCounter--;
		}
	}

	public void SetLoadThreadPrio(ThreadPriority prio)
	{
		this.loadThreadPrio = prio;
	}

	public void SetEnableCache(bool flg)
	{
		this.cacheEnable = flg;
	}

	public AssetAccessor LoadSceneAsync(string filepath, bool refCntIgnore = false)
	{
		string fullpath = file.GetDevAssetPath(filepath);
		AssetLoader assetLoader = this.GetAsset(fullpath);
		if (assetLoader == null)
		{
			// Unlike LoadDataAsync, no existence check is made here, so a scene path always gets a
			// loader and a queued request.
			assetLoader = this.NewAsset(fullpath, AssetLoader.Flag.Scene);
			this.loadRequests.Add(assetLoader);
			// Set at once so callers see loading before the next Update runs.
			this.isLoading = true;
		}
		return new AssetAccessor(assetLoader, refCntIgnore);
	}

	public AssetAccessor LoadDataAsync(string filepath, bool refCntIgnore = false)
	{
		string fullpath = file.GetDevAssetPath(filepath);
		// A missing file yields null and creates no loader.
		if (!PathManager.IsExistAsset(fullpath))
		{
			return null;
		}
		AssetLoader assetLoader = this.GetAsset(fullpath);
		if (assetLoader == null)
		{
			assetLoader = this.NewAsset(fullpath, 0);
			this.loadRequests.Add(assetLoader);
			this.isLoading = true;
		}
		return new AssetAccessor(assetLoader, refCntIgnore);
	}

	public AssetAccessor GetAssetAccessor(string filepath)
	{
		return this.LoadDataAsync(filepath, false);
	}

	public bool IsAssetExist(string filepath)
	{
		string fullpath = file.GetDevAssetPath(filepath);
		return PathManager.IsExistAsset(fullpath);
	}

	public void RemoveAsset(AssetLoader loader)
	{
		// A loader that is not yet loaded is either in a download slot, whose request is stopped,
		// or still in the queue, which it leaves.
		if (!loader.isLoaded)
		{
			AssetDownloader loadingLoader = this.GetLoadingLoader(loader);
			if (loadingLoader != null)
			{
				loadingLoader.Dispose();
			}
			else
			{
				this.loadRequests.Remove(loader);
			}
		}
		string key = Path.GetFileName(loader.filepath).ToLower();
		// Destroy runs only if the key was still registered.
		if (this.assetList.Remove(key))
		{
			loader.Destroy();
		}
	}

	public void RemoveAsset(AssetManager.Group gp, int refCnt = -1)
	{
		// Keys are collected first so the dictionary is not changed while it is being enumerated.
		List<string> list = new List<string>();
		bool destroyed = false;
		foreach (AssetLoader assetLoader in this.assetList.Values)
		{
			if (assetLoader.group == (int)gp)
			{
				string key = Path.GetFileName(assetLoader.filepath).ToLower();
				list.Add(key);
			}
		}
		foreach (string key2 in list)
		{
			AssetLoader asset = this.GetAsset(key2);
			if (asset != null)
			{
				// A negative refCnt removes every loader in the group; otherwise only loaders with
				// at most refCnt references go, so 0 removes just the unreferenced ones.
				if (refCnt < 0 || (refCnt >= 0 && asset.referenceCounter <= refCnt))
				{
					// As for a single loader: a queued or downloading one is cancelled first.
					this.RemoveAsset(asset);
					destroyed = true;
				}
			}
		}
		if (destroyed)
		{
			// Resource unloading and collection run only when at least one loader was removed.
			ResourceUnloader.CallDirect();
			GarbageCollectManager.CollectDirect();
		}
	}

	public void Reset()
	{
		this.loadRequests.Clear();
		foreach (AssetDownloader assetDownloader in this.downloaders)
		{
			assetDownloader.Dispose();
		}
		foreach (AssetLoader assetLoader in this.assetList.Values)
		{
			assetLoader.Destroy();
		}
		this.assetList.Clear();
	}

	public void PushGroup(AssetManager.Group gp)
	{
		this.groupStack.Push(this.currentGroup);
		this.currentGroup = gp;
	}

	public void PopGroup()
	{
		// Popping an empty stack leaves the current group unchanged.
		if (this.groupStack.Count <= 0)
		{
			return;
		}
		this.currentGroup = this.groupStack.Pop();
	}

	public string GetRelativeBaseDirName(string fullpath)
	{
		// For example, once the data path is removed, "event/a.unity3d" splits into "event" and
		// "a.unity3d", and "event" is returned. Split always yields at least one element, and that
		// first element is empty when the remaining path starts with a slash.
		string text = fullpath.Replace(PathManager.GetDataStandAlonePath(), string.Empty);
		string[] array = text.Split(new char[]
		{
			'/'
		});
		if (array != null && array.Length >= 1)
		{
			return array[0];
		}
		return null;
	}

	private AssetLoader NewAsset(string filepath, AssetLoader.Flag flag)
	{
		AssetLoader assetLoader = null;
		string relativeBaseDirName = this.GetRelativeBaseDirName(filepath);
		if (!string.IsNullOrEmpty(relativeBaseDirName))
		{
			// Assets under the "event" base folder always go to the Event group, whatever group is
			// current.
			if (relativeBaseDirName == "event")
			{
				assetLoader = new AssetLoader(filepath, flag, (int)AssetManager.Group.Event);
			}
		}
		if (assetLoader == null)
		{
			assetLoader = new AssetLoader(filepath, flag, (int)this.currentGroup);
		}
		string key = Path.GetFileName(filepath).ToLower();
		// Add throws on an existing key, so callers look the name up with GetAsset before creating
		// a loader.
		this.assetList.Add(key, assetLoader);
		return assetLoader;
	}

	private AssetLoader GetAsset(string filepath)
	{
		AssetLoader result;
		// Only the file name is used, so a bare key works too, which RemoveAsset by group relies
		// on. Two paths in different folders with the same file name share one loader.
		string key = Path.GetFileName(filepath).ToLower();
		if (this.assetList.TryGetValue(key, out result))
		{
			return result;
		}
		return null;
	}

	private AssetDownloader GetLoadingLoader(AssetLoader loader)
	{
		foreach (AssetDownloader assetDownloader in this.downloaders)
		{
			if (assetDownloader.isSameLoader(loader))
			{
				return assetDownloader;
			}
		}
		return null;
	}

	public enum Group
	{
		Default,
		Battle,
		BattleIni,
		MapJump,
		Villager,
		FieldMap,
		Event,
		StartCache,
		System,
		Max
	}
}
