using UnityEngine;
/// <summary>
/// The save steps the game's flows share: StartSave asks for a save of the adventure in play,
/// UpdateSave writes it (busy for that frame), HasAnySaveError tells how it went and EndSave
/// closes it. Also the switches scripts set for suspend and map-change saves.
/// </summary>
public static class SaveCommonProcess
{
	enum eState
	{
		None,
		Request,
		Done,
	}

	static eState				s_state		= eState.None;
	static eSaveCommonProcess	s_slot;
	static eAutoSaveType		s_autoType;
	static int					s_mapNo;
	static bool					s_saveSystem;
	static bool					s_makeBackup;
	static bool					s_error;
	static bool					s_enableSuspend	= true;

	/// <summary>The next map change makes no auto save.</summary>
	public static bool SkipMapJumpAutoSave;

	/// <summary>Map changes make no auto save at all.</summary>
	public static bool DisableMapJumpAutoSave;

	/// <summary>True for the save slots (0 to 5, see eSaveCommonProcess).</summary>
	public static bool IsIegalSlot(eSaveCommonProcess slot)
	{
		return eSaveCommonProcess.Slot01 <= slot && (int)slot < (int)eSaveCommonProcess.AllSlotNum;
	}

	public static void EnableSuspendSave(bool enable)
	{
		s_enableSuspend = enable;
	}

	/// <summary>
	/// Asks for a save of dq_main.SaveData into slot. map_no >= 0 is stored as the save's map;
	/// save_system also writes the system save; make_backup hands the data in play to the
	/// accessor as the backup record. False when a save is running, the slot is not a save slot,
	/// or suspend saves are off.
	/// </summary>
	public static bool StartSave(eSaveCommonProcess slot, eAutoSaveType auto_type, int map_no, bool save_system, bool make_backup)
	{
		if (s_state == eState.Request || !IsIegalSlot(slot)) {
			return false;
		}
		if (slot == eSaveCommonProcess.SuspendSlot && !s_enableSuspend) {
			return false;
		}
		s_slot = slot;
		s_autoType = auto_type;
		s_mapNo = map_no;
		s_saveSystem = save_system;
		s_makeBackup = make_backup;
		s_error = false;
		s_state = eState.Request;
		return true;
	}

	/// <summary>
	/// Writes the requested save; true (busy) in the frame it writes, false once it is done.
	/// The file gets the play time so far: the save's time plus the time since it was loaded.
	/// </summary>
	public static bool UpdateSave()
	{
		if (s_state != eState.Request) {
			return false;
		}
		CDqSaveData data = new CDqSaveData();
		dq_main.SaveData.CopyTo(data);
		data.PlayTimeSec += mloop.GetPlayTimeSec();
		if (s_mapNo >= 0) {
			data.SaveMapNo = s_mapNo;
		}
		CDqSaveData backup = s_makeBackup ? dq_main.SaveData : null;
		bool ok = data.Save(s_slot, backup);
		if (ok && s_saveSystem) {
			ok = dq_main.SystemSaveData.Save();
		}
		s_error = !ok;
		if (ok) {
			// The save reminder counts from the last save.
			UrgeSaving.SetCheckPointTime(Time.realtimeSinceStartup);
		}
		UIDebug.Log("SaveCommonProcess: slot " + s_slot + " (" + s_autoType + ") " + (ok ? "saved" : "failed"));
		s_state = eState.Done;
		return true;
	}

	public static bool HasAnySaveError()
	{
		return s_error;
	}

	public static void EndSave()
	{
		s_state = eState.None;
		s_error = false;
	}

	/// <summary>Leaving the adventure for the title: the save state and the script switches are reset.</summary>
	public static void ReturnTitleScene()
	{
		EndSave();
		SkipMapJumpAutoSave = false;
		DisableMapJumpAutoSave = false;
		s_enableSuspend = true;
	}
}
