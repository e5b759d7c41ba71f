using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers of the battle record's windows: switching a window's buttons off while a press is
/// handled and on again afterwards, and text with tags made ready to show.
/// </summary>
public static class WindowUtility
{
	/// <summary>The colliders switched by EnableObjectCollider and the state each had before.</summary>
	static List<Collider> s_colliderList = new List<Collider>();
	static List<bool> s_colliderEnable = new List<bool>();

	/// <summary>
	/// Switches every collider under obj, remembering the state each had the first time, so that
	/// RevertObjectCollider gives it back.
	/// </summary>
	public static void EnableObjectCollider(GameObject obj, bool enable)
	{
		if (obj == null) {
			return;
		}
		foreach (Collider collider in obj.GetComponentsInChildren<Collider>(true)) {
			if (!s_colliderList.Contains(collider)) {
				s_colliderList.Add(collider);
				s_colliderEnable.Add(collider.enabled);
			}
			collider.enabled = enable;
		}
	}

	/// <summary>Gives back the state of every collider switched since the last revert or clear.</summary>
	public static void RevertObjectCollider()
	{
		for (int i = 0; i < s_colliderList.Count; i++) {
			if (s_colliderList[i] != null) {
				s_colliderList[i].enabled = s_colliderEnable[i];
			}
		}
		ClearColliderListInfo();
	}

	/// <summary>Forgets the colliders switched, leaving them as they are.</summary>
	public static void ClearColliderListInfo()
	{
		s_colliderList.Clear();
		s_colliderEnable.Clear();
	}

	/// <summary>Text with its tags in one form and the simple tags replaced by their characters.</summary>
	public static string ParseTag(string str)
	{
		return message.ReplaceSimpleTag(message.TagUnification(str));
	}
}
