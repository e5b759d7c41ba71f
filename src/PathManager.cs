using UnityEngine;
using System;
using Flops_Lib;

public static class PathManager {
	public static string GetPrefixPath() {
		string pre = string.Empty;
		pre = "jar:file://";
		return pre;
	}
	
	public static string GetAssetPrefixPath() {
		if (IsAssetHttpDownload()) {
			return "http://";
		}
		return GetPrefixPath();
	}
	
	public static string GetDataCommonPath() {
		string path = Application.dataPath + "!/assets/Data/";
		return path;
	}
	
	public static string GetDataStandAlonePath() {
		// ネットワークアセット
		if (IsAssetHttpDownload()) {
			return DebugDefs.ASSET_ADDRESS + "/";
		}
		string path = Application.dataPath + "!/assets/Data/";
		return path;
	}

	public static string GetStreamingAssetsPath() {
		string path = Application.dataPath + "!/assets/";
		return path;
	}
	
	public static string GetDataPS2Path() {
		return GetDataCommonPath();
	}
	
	public static string[] GetRelativePathSeparator() {
		string[] rels = new string[] {
			"assets/Data/"
		};
		return rels;
	}
	
	public static bool IsExist(string path) {
		bool isExist = false;

		// Spins on isDone until the request ends, blocking the caller; any error counts as absent.
		WWW www = new WWW(GetPrefixPath() + path);
		if (www != null) {
			while(!www.isDone) {}
			isExist = (www.error == null);
			www.Dispose();
		}
		return isExist;
	}

	public static bool IsExistAsset(string path) {
		// ネットワークアセットの場合存在チェックできない
		if (IsAssetHttpDownload()) {
			// The result depends only on the path text, with no storage or network access.
			return debugIsExistsAssetBundle(path);
		}
		return debugIsExistsAssetBundle(path);
	}
	
	
	/// <summary>
	/// Debugs the is exists asset bundle.
	/// </summary>
	/// <returns><c>true</c> if this instance is exists asset bundle; otherwise, <c>false</c>.</returns>
	/// <param name="path">Path.</param>
	private static bool debugIsExistsAssetBundle(string path) {
		// blurファイル
		if (path.IndexOf("blur") >= 0) {
			return false;
		}

		// 存在しないチェーンファイル
		// キャラ死亡画像
		if (path.IndexOf("chara/dead.unity3d") >= 0) {
			return false;
		}
		// いかおちバトル
		if (path.IndexOf("chara/battle_ika_oti.unity3d") >= 0) {
			return false;
		}
		// 連金定番ボーナス
		if (path.IndexOf("effect/renkin_bowan.unity3d") >= 0) {
			return false;
		}
		// 連金こともこと
		if (path.IndexOf("effect/renkin_kotokoto.unity3d") >= 0) {
			return false;
		}
		// 魔法あげる_平背景ファイル
		if (path.IndexOf("effect/maho_ageru_bl.unity3d") >= 0) {
			return false;
		}
		
		// A path containing "blur" or any listed name is reported missing and everything else is
		// assumed present, so "chara/dead.unity3d" gives false and "chara/other.unity3d" gives
		// true.
		return true; 
	}

	static bool IsAssetHttpDownload() {
		return !String.IsNullOrEmpty(DebugDefs.ASSET_ADDRESS);
	}
}
