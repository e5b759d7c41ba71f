using UnityEngine;

/// <summary>
/// The guide map of the field: where the black dog is on it.
/// </summary>
public static class guidmap
{
	static bool blackDogExist;
	static Vector3 blackDogPos;

	/// <summary>Places the black dog on the guide map (exist false takes it off).</summary>
	public static void SetBlackDogPos(bool exist, Vector3 pos)
	{
		blackDogExist = exist;
		blackDogPos = pos;
	}

	static bool s_open;
	static GUID_SUBI s_sub_map;

	/// <summary>Opens the guide map on part sub_map of the world (the map screen shows it).</summary>
	public static void InitGuidMap(dqCScene scene, mgCStack stack, int texno, int mode, GUID_SUBI sub_map)
	{
		s_open = true;
		s_sub_map = sub_map;
	}

	/// <summary>
	/// Steps the open guide map: a touch closes it. Nonzero once it is closed (the pad's key and
	/// stick states are not read: the screen is touched).
	/// </summary>
	public static int GuidMapKey(int key_stat, int pad_stat)
	{
		if (s_open && Input.GetMouseButtonDown(0)) {
			s_open = false;
		}
		return s_open ? 0 : 1;
	}

	/// <summary>1 when the black dog is on the map, its position in pos (zero when it is not).</summary>
	public static int GetBlackDogPos(out Vector3 pos)
	{
		pos = blackDogExist ? blackDogPos : Vector3.zero;
		return blackDogExist ? 1 : 0;
	}
}
