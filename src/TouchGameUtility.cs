/*
 * Static helpers for UI-open flags, which Init resets to false, and for reading party data from
 * save data by display order.
 */
using System;
using UnityEngine;

public static class TouchGameUtility {
    public static void Init()
    {
        fieldMenuOpened = false;
        messageWindowOpened = false;
        mapWindowOpened = false;
    }
    public static bool fieldMenuOpened { get; set; }
    public static bool messageWindowOpened { get; set; }
    public static bool mapWindowOpened { get; set; }

	public static int GetPlayerIndexLevel (int playerIndex, int get_type = 0)
	{
		// The order index is mapped to a unit ID before the level lookup.
		int userID = GUIUtility.GetUnitIDByOrder(playerIndex);
		return dq_main.SaveData.UserData.GetLevel(userID, get_type);
	}

	public static int GetCurrentPartyPlayerNum ()
	{
		int checkList = dq_main.SaveData.UserData.CheckCharaNowPartyAll();
		int num = 0;
		// Counts set bits among the low four flags; 0b1011 gives 3, and higher bits are ignored.
		num += System.Convert.ToInt32((checkList & 1) != 0);
		num += System.Convert.ToInt32((checkList & 2) != 0);
		num += System.Convert.ToInt32((checkList & 4) != 0);
		num += System.Convert.ToInt32((checkList & 8) != 0);
		return num;
	}

}
