/*
 * Reads a text table where each line holds a key and two comma lists separated by colons, stores
 * each row as one flat string array, and hands out single cells chosen by the TYPE enum.
 * SettingTable must run before GetTable, since it creates the dictionary that LoadFileSync fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterAttribute
{
	/// <summary>
	/// Values are indexes into a row's flat array, and some names share an index, so SHADOW_NODE
	/// and CHR_MAX both read slot 2.
	/// </summary>
	public enum TYPE
	{
		TOP_NODE,
		SOUND,
		CHR_MAX,
		SHADOW_NODE = 2,
		SHADOW_SIZE,
		MAX,

		XLS_MAX = 2,
	}

	private Dictionary<string, string[]> mTable;

	public CharacterAttribute()
	{
	}

	/**
	 * ファイルから読み込むゾーン
	 */
	private bool LoadFileSync(string filepath)
	{
		try {
			string text = System.IO.File.ReadAllText(PathManager.GetDataCommonPath() + filepath);
			string[] lines = text.Split(new string[]{ "\n" }, StringSplitOptions.None);
			string[] sep0 = new string[]{ ":" };
			string[] sep1 = new string[]{ "," };
			foreach (string line in lines) {
				string[] words = line.Split(sep0, StringSplitOptions.None);
				if (words != null && words.Length >= 2) {
					string[] work1 = words[1].Split(sep1, StringSplitOptions.None);
					// A list with one item is padded to two, so "k:a:b,c" becomes [a, "", b, c]
					// and slot 2 still starts the second list.
					if (work1.Length == 1) {
						string word = work1[0];
						work1 = new string[2];
						for (int i = 0; i < work1.Length; ++i) {
							work1[i] = (i == 0) ? word : string.Empty;
						}
					}
					string[] work2 = words[2].Split(sep1, StringSplitOptions.None);
					if (work2.Length == 1) {
						string word = work2[0];
						work2 = new string[2];
						for (int i = 0; i < work2.Length; ++i) {
							work2[i] = (i == 0) ? word : string.Empty;
						}
					}
					string[] strs = new string[work1.Length + work2.Length];
					work1.CopyTo(strs, 0);
					work2.CopyTo(strs, 0 + work1.Length);
					// Any exception, such as a line with only one colon or a repeated key, ends
					// loading with false, and rows already added stay in the table.
					mTable.Add(words[0], strs);
				}
			}
			return true;
		} catch(Exception) {
			return false;
		}
	}

	/**
	 * テーブルの設定
	 */
	public bool SettingTable(string filepath)
	{
		mTable = new Dictionary<string, string[]>();
		bool ret = LoadFileSync(filepath);
		if (ret == false) {
			return false;
		}
		return true;
	}

	/**
	 * テーブルからの取得
	 */
	public string GetTable(string key, TYPE type)
	{
		int tabtype = (int)type;
		// Returns null before SettingTable, an empty string for an unknown key, and null for an
		// index past the end of the row.
		if (mTable == null) {
			return null;
		}
		string[] ret;
		if (mTable.TryGetValue(key, out ret) == false) {
			return string.Empty;
		}
		if (ret == null) {
			return null;
		}
		if (tabtype >= ret.Length || tabtype < 0) {
			return null;
		}
		return ret[tabtype];
	}
}
