// Plain stand-in for the Android expansion-file (OBB) plugin GooglePlayDownloader: it keeps the app's
// expansion files as files on this machine; nothing is downloaded from a store. The store is a
// folder holding the files it would hand out (GooglePlayDownloader.StoreFolder, else the environment
// variable OBB_STORE_DIR, else "obbstore" beside the data folder); the device's expansion folder is
// PERSISTENT_DATA/Android/obb/PACKAGE. The app uses expansion files when the store has a main file
// for its version. A fetch copies the missing files from the store, a step a frame.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	const long BYTES_PER_FRAME = 1024 * 1024;

	/// <summary>The folder standing for the store (null: the environment variable or the default).</summary>
	public static string StoreFolder;

	static bool s_fetching;
	static int s_fetchFrame;
	static long s_total;
	static string s_mounted;

	static string Store()
	{
		if (!string.IsNullOrEmpty(StoreFolder)) return StoreFolder;
		string env = Environment.GetEnvironmentVariable("OBB_STORE_DIR");
		if (!string.IsNullOrEmpty(env)) return env;
		string data = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar);
		return Path.Combine(Path.GetDirectoryName(data), "obbstore");
	}

	static string MainName()
	{
		return "main." + AndroidDevice.versionCode + "." + AndroidDevice.packageName + ".obb";
	}

	static string PatchName()
	{
		return "patch." + AndroidDevice.versionCode + "." + AndroidDevice.packageName + ".obb";
	}

	/// <summary>True when the store has a main expansion file for this version of the app.</summary>
	public static bool IsUseObb()
	{
		return File.Exists(Path.Combine(Store(), MainName()));
	}

	public static bool RunningOnAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	/// <summary>The device's expansion folder (made if missing), or null when storage is not there.</summary>
	public static string GetExpansionFilePath()
	{
		if (string.IsNullOrEmpty(Application.persistentDataPath) || !Directory.Exists(Application.persistentDataPath)) return null;
		string path = Path.Combine(Application.persistentDataPath, "Android", "obb", AndroidDevice.packageName);
		Directory.CreateDirectory(path);
		return path;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return Existing(expansionFilePath, MainName());
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return Existing(expansionFilePath, PatchName());
	}

	static string Existing(string folder, string name)
	{
		if (folder == null) return null;
		string path = Path.Combine(folder, name);
		return File.Exists(path) ? path : null;
	}

	/// <summary>Starts copying the store's expansion files that the device lacks; false when there is nothing to fetch.</summary>
	public static bool FetchOBB()
	{
		string exp = GetExpansionFilePath();
		if (exp == null || !IsUseObb()) return false;
		s_total = 0;
		foreach (string name in new[] { MainName(), PatchName() })
		{
			string src = Path.Combine(Store(), name);
			if (File.Exists(src) && !File.Exists(Path.Combine(exp, name))) s_total += new FileInfo(src).Length;
		}
		s_fetching = true;
		s_fetchFrame = Time.frameCount;
		Debug.Log("[obb] fetch " + s_total + " bytes from " + Store());
		return true;
	}

	/// <summary>Bytes fetched so far.</summary>
	public static long GetProgress()
	{
		if (!s_fetching) return 0;
		return Math.Min(s_total, (Time.frameCount - s_fetchFrame) * BYTES_PER_FRAME);
	}

	public static long GetTotal()
	{
		return s_total;
	}

	/// <summary>True once the fetch has all its bytes; the files are then in the expansion folder.</summary>
	public static bool IsEnd()
	{
		if (!s_fetching || GetProgress() < s_total) return false;
		string exp = GetExpansionFilePath();
		foreach (string name in new[] { MainName(), PatchName() })
		{
			string src = Path.Combine(Store(), name);
			string dst = Path.Combine(exp, name);
			if (File.Exists(src) && !File.Exists(dst)) File.Copy(src, dst);
		}
		s_fetching = false;
		Debug.Log("[obb] fetch done");
		return true;
	}

	/// <summary>Mounts the main expansion file of the device (logged; its contents are art).</summary>
	public static void MountObb()
	{
		string main = GetMainOBBPath(GetExpansionFilePath());
		if (main == null)
		{
			Debug.Log("[obb] mount: no main expansion file");
			return;
		}
		s_mounted = main;
		Debug.Log("[obb] mounted " + s_mounted);
	}
}
