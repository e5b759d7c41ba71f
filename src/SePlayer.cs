using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects held as audio sources by the registered SeHolder objects.
/// </summary>
public static class SePlayer
{
	public enum SeId
	{
		SYS_J_004,
		DUMMY = -1
	}

	public enum HolderId
	{
		System
	}

	static readonly Dictionary<HolderId, SeHolder> _holders = new Dictionary<HolderId, SeHolder>();

	/// <summary>False when another holder already has the id.</summary>
	public static bool SetSeHolder(HolderId id, SeHolder holder)
	{
		if (_holders.ContainsKey(id)) {
			return false;
		}
		_holders[id] = holder;
		return true;
	}

	public static bool RemoveSeHolder(HolderId id, SeHolder holder)
	{
		SeHolder current;
		if (!_holders.TryGetValue(id, out current) || current != holder) {
			return false;
		}
		return _holders.Remove(id);
	}

	public static void Play(SeId id)
	{
		foreach (SeHolder holder in _holders.Values) {
			AudioSource source = holder.GetSe(id);
			if (source != null) {
				Debug.Log("[sound] se " + id);
				source.Play();
				return;
			}
		}
	}
}
