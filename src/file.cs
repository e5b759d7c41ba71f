using System.IO;
using UnityEngine;

/// <summary>
/// The game's file access: whole files read from the data folder (relative to the current
/// directory set by ChangeDir), and asset paths of the development layout. Sound banks are art: a
/// missing one reads as an empty placeholder.
/// </summary>
public static class @file
{
	static string _currentDir = string.Empty;

	/// <summary>The full asset path of a path relative to the data folder.</summary>
	public static string GetDevAssetPath(string relativePath)
	{
		return PathManager.GetDataStandAlonePath() + relativePath;
	}

	/// <summary>Sets the directory later reads are relative to; null goes back to the data folder.</summary>
	public static void ChangeDir(string dir)
	{
		_currentDir = dir ?? string.Empty;
	}

	static string LocalPath(string name)
	{
		return WWW.LocalPath(PathManager.GetPrefixPath() + PathManager.GetDataCommonPath() + _currentDir + name);
	}

	static bool IsArt(string name)
	{
		return name.EndsWith(".snd");
	}

	public static bool LoadFile2(string name, ref FileBytePtr buff)
	{
		int size;
		return LoadFile2(name, ref buff, out size);
	}

	/// <summary>Reads a whole file into buff; false (and buff unchanged) when there is no such file.</summary>
	public static bool LoadFile2(string name, ref FileBytePtr buff, out int size)
	{
		string path = LocalPath(name);
		byte[] bytes;
		if (File.Exists(path)) {
			bytes = File.ReadAllBytes(path);
		} else if (Directory.Exists(path)) {
			// A pack read whole: its files one after the other (GetPackFile reads one of them).
			bytes = ReadPack(path);
		} else if (IsArt(name)) {
			Debug.Log("[file] placeholder for missing art " + name);
			bytes = new byte[0];
		} else {
			Debug.LogWarning("LoadFile2: no file " + _currentDir + name);
			size = 0;
			return false;
		}
		buff = new FileBytePtr(bytes);
		buff.filepath = _currentDir + name;
		size = bytes.Length;
		return true;
	}

	/// <summary>The size of a file of the data folder, 0 when there is none.</summary>
	public static int GetFileSize(string name, out int size)
	{
		string path = LocalPath(name);
		size = File.Exists(path) ? (int)new FileInfo(path).Length : 0;
		return size;
	}

	// ---- Background reads ----
	// A background read is queued by LoadFileBG and done by ReadBGStep, one file a frame, into the
	// pointer the caller gave; GetReadBGFile finds it again by name. A pack (.pak) is a folder of
	// files; GetPackFile reads one of them. Models, motions and effects (.chr), voices (.mwv) and
	// map bundles (.unity3d) are art: a missing one reads as an empty placeholder (with no files in
	// it).

	static System.Collections.Generic.List<BG_READ_INFO> _readBG = new System.Collections.Generic.List<BG_READ_INFO>();
	static int _readBGNext;

	static bool IsArtBG(string name)
	{
		return name.EndsWith(".chr") || name.EndsWith(".mwv") || name.EndsWith(".unity3d") || IsArt(name);
	}

	/// <summary>Starts a batch of background reads (those of the last batch stay readable until ClearReadBG).</summary>
	public static void StartReadBG()
	{
	}

	/// <summary>Drops the reads not done yet.</summary>
	public static void BreakReadBG()
	{
		_readBG.RemoveAll(r => !r.end_flag);
		_readBGNext = _readBG.Count;
	}

	/// <summary>Forgets every read.</summary>
	public static void ClearReadBG()
	{
		_readBG.Clear();
		_readBGNext = 0;
	}

	/// <summary>
	/// Queues the read of a file into adr and gives its size at once; false (nothing queued) when a
	/// data file is missing.
	/// </summary>
	public static bool LoadFileBG(string name, ref FileBytePtr adr, out int size)
	{
		string path = LocalPath(name);
		if (Directory.Exists(path)) {
			size = 0;
		} else if (File.Exists(path)) {
			size = (int)new FileInfo(path).Length;
		} else if (IsArtBG(name)) {
			size = 0;
		} else {
			Debug.LogWarning("LoadFileBG: no file " + _currentDir + name);
			size = 0;
			return false;
		}
		adr = new FileBytePtr();
		adr.filepath = _currentDir + name;
		BG_READ_INFO info = new BG_READ_INFO();
		info.Init();
		info.fname = name;
		info.adr = adr;
		info.size = size;
		_readBG.Add(info);
		return true;
	}

	/// <summary>Does the next queued read; true when this one was the last of the queue.</summary>
	public static bool ReadBGStep()
	{
		if (_readBGNext >= _readBG.Count) {
			return false;
		}
		BG_READ_INFO info = _readBG[_readBGNext++];
		string path = LocalPath(info.fname);
		if (File.Exists(path)) {
			info.adr.bytes = File.ReadAllBytes(path);
		} else {
			if (!Directory.Exists(path)) {
				Debug.Log("[file] placeholder for missing art " + info.fname);
			}
			info.adr.bytes = new byte[0];
		}
		info.adr.pos = 0;
		info.end_flag = true;
		return _readBGNext >= _readBG.Count;
	}

	/// <summary>True while queued reads are not done.</summary>
	public static bool IsReadBGBusy()
	{
		return _readBGNext < _readBG.Count;
	}

	/// <summary>The read of the file of this name (the latest one); null when it was not read.</summary>
	public static BG_READ_INFO GetReadBGFile(string name)
	{
		for (int i = _readBG.Count - 1; i >= 0; i--) {
			if (_readBG[i].fname == name) {
				return _readBG[i];
			}
		}
		return null;
	}

	public static FileBytePtr GetPackFile(FileBytePtr pack, string name)
	{
		int size;
		return GetPackFile(pack, name, out size);
	}

	/// <summary>A file of a pack that was read; a null pointer when the pack has no such file.</summary>
	public static FileBytePtr GetPackFile(FileBytePtr pack, string name, out int size)
	{
		size = 0;
		if (pack == null || pack.filepath == null) {
			return (FileBytePtr)BytePtr.Null;
		}
		string dir = WWW.LocalPath(PathManager.GetPrefixPath() + PathManager.GetDataCommonPath() + pack.filepath);
		string path = Path.Combine(dir, name);
		if (!Directory.Exists(dir) || !File.Exists(path)) {
			return (FileBytePtr)BytePtr.Null;
		}
		FileBytePtr p = new FileBytePtr(File.ReadAllBytes(path));
		p.filepath = pack.filepath + "/" + name;
		size = p.bytes.Length;
		return p;
	}

	static byte[] ReadPack(string dir)
	{
		string[] files = Directory.GetFiles(dir);
		System.Array.Sort(files, System.StringComparer.Ordinal);
		MemoryStream all = new MemoryStream();
		foreach (string f in files) {
			byte[] b = File.ReadAllBytes(f);
			all.Write(b, 0, b.Length);
		}
		return all.ToArray();
	}

	/// <summary>Queues the read of a file into adr (its size is not wanted).</summary>
	public static bool LoadFileBG(string name, ref FileBytePtr adr)
	{
		int size;
		return LoadFileBG(name, ref adr, out size);
	}

	/// <summary>Does the next queued read; true while reads are still queued after it.</summary>
	public static bool ReadBGSync()
	{
		ReadBGStep();
		return IsReadBGBusy();
	}

	/// <summary>Splits a path into its folder (with the last '/') and its file name.</summary>
	public static void DivPathName(string fname, out string path, out string name)
	{
		int pos = fname.LastIndexOf('/');
		path = fname.Substring(0, pos + 1);
		name = fname.Substring(pos + 1);
	}
}
