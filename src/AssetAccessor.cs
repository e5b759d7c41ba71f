/*
 * Wraps an AssetLoader as a counted handle. Constructing one adds a reference to the loader unless
 * refCntIgnore is set. Dispose(ref) gives that reference back through BorrowAccessor, which can
 * remove the loader from the manager once its count reaches zero. Every getter reads straight from
 * the loader's bundle, so each one works only after the download has finished.
 */
using System;
using UnityEngine;

public class AssetAccessor
{
	private AssetLoader loader;

	public AssetAccessor(AssetLoader assetLoader, bool refCntIgnore = false)
	{
		this.loader = assetLoader;
		if (!refCntIgnore)
		{
			this.loader.RentAccessor();
		}
	}

	public void SetDeleteLock(bool flg)
	{
		this.loader.SetDeleteLock(flg);
	}

	public bool isLoaded
	{
		get
		{
			return this.loader.isLoaded;
		}
	}

	public UnityEngine.Object getMainObject
	{
		get
		{
			return this.loader.getMainObject;
		}
	}

	public AnimationClip[] getAnimationClips()
	{
		return this.loader.getSubObjects<AnimationClip>();
	}

	public AudioClip getAudioClip(string name)
	{
		return this.loader.getSubObject<AudioClip>(name);
	}

	public TextAsset getTextAsset(string name)
	{
		return this.loader.getSubObject<TextAsset>(name);
	}

	public Texture2D getTexture2D(string name)
	{
		return this.loader.getSubObject<Texture2D>(name);
	}

	public UnityEngine.Object getSubObject(string name)
	{
		return this.loader.getSubObject<UnityEngine.Object>(name);
	}

	public UnityEngine.Object[] getSubObjects()
	{
		return this.loader.getSubObjects<UnityEngine.Object>();
	}

	/// <summary>
	/// Clears the caller's variable as well, so a second call on the same variable does nothing
	/// instead of releasing the loader twice.
	/// </summary>
	public static void Dispose(ref AssetAccessor aa)
	{
		if (aa != null)
		{
			aa.Dispose();
			aa = null;
		}
	}

	public static void UnloadScene(AssetAccessor aa)
	{
	}

	public AssetAccessor CopyAccessor()
	{
		// A copy always takes a new reference, so each copy needs its own Dispose.
		return new AssetAccessor(this.loader, false);
	}

	public bool EqualAsset(AssetAccessor e)
	{
		return this.loader.filepath == e.loader.filepath;
	}

	private void Dispose()
	{
		if (this.loader != null)
		{
			this.loader.BorrowAccessor();
			this.loader = null;
		}
	}

	private void UnloadSceneOnly()
	{
		if (this.loader != null)
		{
			this.loader.Unload(true);
		}
	}

	public bool IsCorrectFilePath(string path)
	{
		return this.loader != null && this.loader.filepath == path;
	}
}
