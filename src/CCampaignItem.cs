using System;
using Fastpath;

/// <summary>
/// Present-code bookkeeping of the communication screen: CampaignItem's records (the codes and
/// rewards of the system save, the used flags of each slot) with rewards of several items. A code's
/// first CAMPAIGN_ID_LENGTH characters name its campaign; one code per campaign is taken on a device.
/// A reward is JSON whose "item" and "num" hold the item numbers and their counts, comma-separated
/// ({"item":"8,11","num":"1,5"}); the one-item form of CampaignItem is the same with one of each.
/// </summary>
public class CCampaignItem : CampaignItem
{
	public const int CAMPAIGN_ID_LENGTH = 4;

	public CCampaignItem()
	{
	}

	/// <summary>The campaign a code belongs to: its first CAMPAIGN_ID_LENGTH characters.</summary>
	public static string GetCampaignID(string code)
	{
		if (code == null || code.Length <= CAMPAIGN_ID_LENGTH) {
			return code;
		}
		return code.Substring(0, CAMPAIGN_ID_LENGTH);
	}

	/// <summary>True when the system save holds another code of the same campaign.</summary>
	public bool IsUsedCodeCampaign(string campaignCode)
	{
		string campaignID = GetCampaignID(campaignCode);
		foreach (string savedCode in dq_main.SystemSaveData.PresentCode.Code) {
			if (savedCode != null && savedCode != campaignCode && GetCampaignID(savedCode) == campaignID) {
				return true;
			}
		}
		return false;
	}

	/// <summary>Reads a reward into parallel arrays of item numbers and counts; returns how many items.</summary>
	public int GetItemByJson(string json_item, out int[] item, out int[] num)
	{
		FakeJSON json = FakeJSON.Parse(json_item);
		string[] items = json.GetValue("item").Split(',');
		string[] nums = json.GetValue("num").Split(',');
		if (items.Length != nums.Length) {
			throw new FormatException("reward: " + items.Length + " items but " + nums.Length + " counts");
		}
		item = new int[items.Length];
		num = new int[nums.Length];
		for (int i = 0; i < items.Length; i++) {
			item[i] = int.Parse(items[i].Trim());
			num[i] = int.Parse(nums[i].Trim());
		}
		return items.Length;
	}

	/// <summary>
	/// Gives every item of the reward to the slot's party, marks the code used there (when the
	/// system save holds it) and saves the slot.
	/// </summary>
	public new bool AddItemAndSave(string json_item, eSaveCommonProcess slot, string campaignCode)
	{
		int[] itemId;
		int[] itemNum;
		int count = GetItemByJson(json_item, out itemId, out itemNum);
		if (dq_main.SaveData.Load(slot) == false) {
			return false;
		}
		for (int i = 0; i < count; i++) {
			dq_main.SaveData.UserData.SetBitGotItem(itemId[i], 1);
			dq_main.SaveData.UserData.PartyItemData.GetItemHukuro((short)itemId[i], itemNum[i]);
			UIDebug.Log("CampaignItem: slot " + slot + " gets item " + itemId[i] + " x" + itemNum[i]);
		}
		int index = Array.IndexOf(dq_main.SystemSaveData.PresentCode.Code, campaignCode);
		if (index != -1) {
			dq_main.SaveData.UsedPresentCode.Set(index);
		}
		return dq_main.SaveData.Save(slot, null);
	}
}
