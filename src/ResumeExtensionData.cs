using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The extra data of a boss resume: the map objects whose places are kept (their positions) and
/// the function points that are shown again when the game resumes. Scripts register them; the
/// boss resume save (Resume) writes them into the suspend data, where the resumed game reads them.
/// </summary>
public static class ResumeExtensionData
{
	static List<CSuspendData.EOH_POS> mapObjs = new List<CSuspendData.EOH_POS>();
	static List<CSuspendData.FUNC_POINT> funcPoints = new List<CSuspendData.FUNC_POINT>();

	/// <summary>Registers a map object (by number, or by label when obj_no is -1) whose place is kept.</summary>
	public static void RegistMapObj(int obj_no, string label_name, string scene_label)
	{
		mapObjs.RemoveAll(o => o.obj_id == obj_no && o.label_name == label_name && o.scene_label == scene_label);
		CSuspendData.EOH_POS pos = new CSuspendData.EOH_POS();
		pos.obj_id = obj_no;
		pos.label_name = label_name;
		pos.scene_label = scene_label;
		mapObjs.Add(pos);
	}

	/// <summary>
	/// Registers whether a function point is shown on resume; with is_save it goes into the
	/// suspend data at once, else with the next boss resume save.
	/// </summary>
	public static void SetFuncPointShow(int func_id, string label_name, string scene_label, bool is_show, bool is_save)
	{
		CSuspendData.FUNC_POINT fp = new CSuspendData.FUNC_POINT();
		fp.func_id = func_id;
		fp.label_name = label_name;
		fp.scene_label = scene_label;
		fp.is_show = is_show;
		SetFuncPoint(funcPoints, fp);
		if (is_save) {
			SetFuncPoint(dq_main.SaveData.SuspendData.func_point, fp);
		}
	}

	static void SetFuncPoint(List<CSuspendData.FUNC_POINT> list, CSuspendData.FUNC_POINT fp)
	{
		list.RemoveAll(f => f.func_id == fp.func_id && f.label_name == fp.label_name && f.scene_label == fp.scene_label);
		list.Add(fp);
	}

	/// <summary>
	/// The boss resume save: writes the registered function points and the registered map
	/// objects, at their places in the active scene's map now, into the suspend data.
	/// </summary>
	public static void Resume(CSuspendData data)
	{
		CMap map = null;
		dqCScene scene = dq_main.GetActiveScene();
		if (scene != null) {
			map = scene.GetMainMap();
		}
		data.eoh_pos.Clear();
		foreach (CSuspendData.EOH_POS o in mapObjs) {
			CSuspendData.EOH_POS pos = new CSuspendData.EOH_POS();
			pos.obj_id = o.obj_id;
			pos.label_name = o.label_name;
			pos.scene_label = o.scene_label;
			CMapParts parts = null;
			if (map != null) {
				parts = (o.obj_id >= 0) ? map.GetPlaceParts(o.obj_id) : map.SearchParts(o.label_name);
			}
			if (parts != null) {
				Vector3 p = parts.GetPosition();
				pos.x = p.x;
				pos.y = p.y;
				pos.z = p.z;
			}
			data.eoh_pos.Add(pos);
		}
		foreach (CSuspendData.FUNC_POINT f in funcPoints) {
			SetFuncPoint(data.func_point, f);
		}
	}

	/// <summary>The kept place of a map object in the suspend data; false (pos unchanged) when it has none.</summary>
	public static bool GetResumeEohPos(CSuspendData data, int obj_id, string label_name, string scene_label, ref Vector3 pos)
	{
		foreach (CSuspendData.EOH_POS o in data.eoh_pos) {
			if (o.obj_id == obj_id && o.label_name == label_name && o.scene_label == scene_label) {
				pos = new Vector3(o.x, o.y, o.z);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Whether a function point is in the suspend data, and whether it is shown; with is_erase the
	/// point is taken out once found.
	/// </summary>
	public static bool GetResumeFuncPoint(CSuspendData data, int func_id, string label_name, string scene_label, bool is_erase, ref bool is_show)
	{
		CSuspendData.FUNC_POINT fp = data.func_point.Find(f => f.func_id == func_id && f.label_name == label_name && f.scene_label == scene_label);
		if (fp == null) {
			return false;
		}
		is_show = fp.is_show;
		if (is_erase) {
			data.func_point.Remove(fp);
		}
		return true;
	}
}
