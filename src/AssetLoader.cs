/*
 * Holds one asset bundle and its reference count for the asset manager. Accessors raise the count
 * with RentAccessor and lower it with BorrowAccessor. While a delete lock is set, releases are
 * stored in stockCounter instead. Update applies them once the lock is cleared and returns false
 * when the count drops to zero or below, so the manager removes the loader. Destroy unloads the
 * bundle together with its loaded objects and clears the path.
 */
using System;
using UnityEngine;

public class AssetLoader
{
	private int counter;

	private int groupId;

	private AssetBundle asset;

	private AssetLoader.Flag flag;

	private bool locking;

	private int stockCounter;

	private bool delFlag;

	public AssetLoader(string filepath, AssetLoader.Flag flag, int group)
	{
		this.filepath = filepath;
		this.flag = flag;
		this.counter = 0;
		this.groupId = group;
		this.asset = null;
		this.locking = false;
		this.stockCounter = 0;
	}

	public bool IsFlag(AssetLoader.Flag flagMask)
	{
		return (this.flag & flagMask) == flagMask;
	}

	public string filepath { get; private set; }

	public void SetDeleteLock(bool flg)
	{
		this.locking = flg;
	}

	public bool isLoaded
	{
		get
		{
			return Caching.ready && this.asset != null;
		}
	}

	public UnityEngine.Object getMainObject
	{
		get
		{
			return (!(this.asset != null)) ? null : this.asset.mainAsset;
		}
	}

	public T[] getSubObjects<T>() where T : class
	{
		if (this.asset != null)
		{
			UnityEngine.Object[] array = this.asset.LoadAll(typeof(T));
			T[] array2 = new T[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				// Objects that do not cast to T become null entries, so the array keeps the same
				// length as LoadAll's result.
				array2[i] = (array[i] as T);
			}
			array = null;
			return array2;
		}
		return null;
	}

	public T getSubObject<T>(string name) where T : class
	{
		if (this.asset != null)
		{
			return this.asset.Load(name, typeof(T)) as T;
		}
		return null;
	}

	public int referenceCounter
	{
		get
		{
			return this.counter;
		}
	}

	public int group
	{
		get
		{
			return this.groupId;
		}
	}

	public void Done(AssetBundle asset)
	{
		if (asset != null)
		{
			this.asset = asset;
		}
	}

	public void Destroy()
	{
		if (this.asset != null)
		{
			// Unload(true) also destroys objects already loaded from the bundle; Unload below
			// passes false and leaves them alive.
			this.asset.Unload(true);
			this.asset = null;
		}
		this.filepath = string.Empty;
		this.counter = 0;
	}

	public void Unload(bool sceneOnly)
	{
		if (sceneOnly)
		{
			if (this.IsFlag(AssetLoader.Flag.Scene) && this.asset != null)
			{
				this.asset.Unload(false);
				this.asset = null;
			}
		}
		else if (this.asset != null)
		{
			this.asset.Unload(false);
			this.asset = null;
		}
	}

	public bool Update()
	{
		// A locked loader is kept whatever its count.
		if (this.locking)
		{
			return true;
		}
		if (this.stockCounter > 0)
		{
			this.counter -= this.stockCounter;
			this.stockCounter = 0;
			if (this.counter <= 0)
			{
				return false;
			}
		}
		return true;
	}

	public void RentAccessor()
	{
		this.counter++;
	}

	public void BorrowAccessor()
	{
		if (this.counter <= 0)
		{
			return;
		}
		// While any force delete is active, a single release removes the loader at once, even if
		// other accessors still hold it.
		if (App.assetManager.forceDeleteCounter > 0)
		{
			App.assetManager.RemoveAsset(this);
			this.counter = 0;
		}
		else if (this.locking)
		{
			this.stockCounter++;
		}
		else
		{
			// With a count of 2, two releases take it to 1 and then 0, and the second release
			// removes the loader.
			this.counter--;
			if (this.counter <= 0)
			{
				App.assetManager.RemoveAsset(this);
			}
		}
	}

	[Flags]
	public enum Flag
	{
		Scene = 1
	}
}
