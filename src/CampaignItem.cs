/*
 * Tracks which present codes are recorded in system save data and, per game slot, which of them
 * have been redeemed, and grants their items. LoadSaveData must run first: it copies the code and
 * item-JSON arrays and, for three slots, a 500-entry used-code table plus a load flag. A code is
 * found by its position in the saved code list, and that position indexes both the item JSON and
 * each slot's used-code row. SaveGetCode records a code with its JSON in system data;
 * AddItemAndSave parses the JSON, grants the item and marks the code used in one slot.
 */
using UnityEngine;
using System;
using Fastpath;

public class CampaignItem
{
	private string[] mSavedCodes;
	private string[] mItemData;
	/// <summary>
	/// The row is the slot cast to int and the column is a code's position in the saved code list;
	/// a value of 1 means the code was used in that slot.
	/// </summary>
	private int[,]	 mUsedCodeIndex;
	private bool[] mIsLoadSuccess;		// ロード成功＝使用済み情報確認成功

	public CampaignItem ()
	{
	}

	public bool LoadSaveData()
	{
		// Stays true only if all three slots load; a slot that fails keeps the zeros of the new
		// array in its row.
		bool ret = true;

		mSavedCodes = dq_main.SystemSaveData.PresentCode.Code;
		mItemData = dq_main.SystemSaveData.PresentCode.Id;

		mUsedCodeIndex = new int[3, 500];
		mIsLoadSuccess = new bool[3];
		for (eSaveCommonProcess slot = eSaveCommonProcess.Slot01; slot<=eSaveCommonProcess.Slot03; slot++) {
			if (dq_main.SaveData.Load (slot) == true) {
				for (int i=0; i<500; i++) {
					mUsedCodeIndex [(int)slot, i] = dq_main.SaveData.UsedPresentCode.Code [i];
				}	
				mIsLoadSuccess [(int)slot] = true;
			} else {
				ret = false;
				mIsLoadSuccess [(int)slot] = false;
			}
		}

		return ret;
	}

	public bool IsLoadSuccess( int slot)
	{
		return mIsLoadSuccess [slot];
	}

	private int GetUsedCodeIndex(string campaignCode)
	{
		int index = 0;
		foreach (string savedCode in mSavedCodes) {
			if (savedCode == campaignCode) {
				return index;
			}
			index++;
		}
		return -1;
	}

	public bool IsUsedCode(string campaignCode)
	{
		foreach (string savedCode in mSavedCodes) {
			if (savedCode == campaignCode) {
				return true;
			}
		}
		return false;
	}

	public bool GetItemByUsedCode(string campaignCode, ref string item_json)
	{
		int index = GetUsedCodeIndex(campaignCode);
		// An index of -1 means the code is not saved; the length check covers a code list longer
		// than the item list.
		if ((index < mItemData.Length) && (index != -1)) {
			item_json = mItemData [index];
			return true;
		}
		return false;
	}
	public bool IsUsedCodeSave(int slot, string campaignCode)
	{
		int index = GetUsedCodeIndex(campaignCode);
		if ((index != -1) && (mUsedCodeIndex[slot, index] == 1)) {
			return true;
		}
		return false;
	}

	public bool SaveGetCode(string campaignCode, string json_item)
	{
		// システムデータにアイテム情報を保存する
		dq_main.SystemSaveData.PresentCode.Set (campaignCode, json_item);
		if (dq_main.SystemSaveData.Save () == true) {
			return true;
		}

		return false;
	}

	public bool AddItemAndSave(string json_item, eSaveCommonProcess slot, string campaignCode)
	{
		int itemId = 0;
		int num = 0;
		// json文字列からアイテムの情報を抜き取る
		GetItemByJson (json_item, ref itemId, ref num);	
		// Itemを取得する
		if (dq_main.SaveData.Load (slot) == false) {
			return false;
		}
		// フラグONと個数セットを行う
		dq_main.SaveData.UserData.SetBitGotItem (itemId, 1);
		dq_main.SaveData.UserData.PartyItemData.GetItemHukuro ((short)itemId, num);
		// 既に使われたかを記憶する
		int index = GetUsedCodeIndex (campaignCode);
		if( index != -1 ) {
			dq_main.SaveData.UsedPresentCode.Set(index);
		}

		// 保存する
		if (dq_main.SaveData.Save (slot, null) == true) {
			return true;
		}

		return false;

	}

	// tガチャで使われた、json文字列を受け取ってアイテム番号、個数に格納
	public void GetItemByJson(string json_item, ref int item, ref int num)
	{
		FakeJSON json;
		try {
			json = FakeJSON.Parse (json_item);
		} catch (FormatException e) {
			Debug.Log(e);
			throw e;
		}
		// Both fields must hold integer text, since int.Parse throws otherwise.
		item = int.Parse(json.GetValue ("item"));
		num = int.Parse(json.GetValue ("num"));
		Debug.Log ("item : " + item + " num : " + num);
	}
}
