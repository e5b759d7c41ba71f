using UnityEngine;

/// <summary>
/// Helpers for the interface: switching objects, their colliders and their brightness. Files that
/// name it GUIUtility reach it through an alias or through UnityEngine.GUIUtility.
/// </summary>
public class GUIUtility3
{
	static ColorChanger enableColorChanger = new ColorChanger();

	/// <summary>Sets the object and every object under it active or inactive.</summary>
	public static void SetActiveRecursively(GameObject obj, bool enable)
	{
		if (obj == null) {
			return;
		}
		obj.SetActive(enable);
		foreach (Transform child in obj.transform) {
			SetActiveRecursively(child.gameObject, enable);
		}
	}

	/// <summary>Switches every collider of the object and of the objects under it.</summary>
	public static void SetEnableCollider(GameObject obj, bool enable)
	{
		if (obj == null) {
			return;
		}
		foreach (Collider collider in obj.GetComponentsInChildren<Collider>(true)) {
			collider.enabled = enable;
		}
	}

	/// <summary>
	/// Makes a button usable or not: its colliders switch, and its widgets are shown at full
	/// brightness or dimmed.
	/// </summary>
	public static void EnableObject(GameObject obj, bool enable)
	{
		if (obj == null) {
			return;
		}
		SetEnableCollider(obj, enable);
		enableColorChanger.ChangeBrightness(obj.GetComponentsInChildren<UIWidget>(true), enable ? 1f : ColorChangerSettings.DEFAULT_DARKNESS_RATE);
	}

	/// <summary>Switches the colliders under an object only (its look stays).</summary>
	public static void EnableObjectCollider(GameObject obj, bool enable)
	{
		SetEnableCollider(obj, enable);
	}

	public static void SetUIWidgetColor(UIWidget[] widgets, Color color)
	{
		foreach (UIWidget w in widgets) {
			if (w != null) {
				w.color = color;
			}
		}
	}

	// ---- the party as the interface sees it (party places 0 to 3; 4 is the bag) ----

	static CUserData PartyUserData
	{
		get { return dq_main.SaveData.UserData; }
	}

	/// <summary>The unit id at a party place (4 is the bag), -1 when the place is empty.</summary>
	public static int GetUnitIDByOrder(int order)
	{
		return PartyUserData.GetPartyOrder(order);
	}

	/// <summary>True when the place is one of the party's and holds a member.</summary>
	public static bool IsPlayerIndex(int order)
	{
		return 0 <= order && order < CUserData.PARTY_NUM && GetUnitIDByOrder(order) >= 0;
	}

	public static bool IsPlayerIndexDead(int order)
	{
		return IsPlayerIndex(order) && PartyUserData.GetHp(GetUnitIDByOrder(order), GETUSER_PARAM.GETUSER_PARAM_NOW) <= 0;
	}

	public static void AssertPartyOrderIndex(int order)
	{
		Debug.AssertMsg(IsPlayerIndex(order), "party order {0} holds no member", order);
	}

	public static DQ_PERSON_STATUS_PARAM GetPersonStatusParam(int order)
	{
		return PartyUserData.GetUnitParamCharaID(GetUnitIDByOrder(order));
	}

	public static string GetNameByOrder(int order)
	{
		return PartyUserData.GetName(GetUnitIDByOrder(order));
	}

	public static int GetCurrentPartyPlayerNum()
	{
		return user_param.CheckNowPartyExistNum();
	}

	static float GetRateByUnit(int unit_id)
	{
		int max = PartyUserData.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_MAX);
		if (max <= 0) {
			return 0.0f;
		}
		return (float)PartyUserData.GetHp(unit_id, GETUSER_PARAM.GETUSER_PARAM_NOW) / max;
	}

	/// <summary>Current over maximum HP of the member at a party place (0 for an empty place).</summary>
	public static float GetRateByHP(int order)
	{
		return GetRateByUnit(GetUnitIDByOrder(order));
	}

	/// <summary>
	/// An instance of the loaded interface prefab at path under parent, on layer layerName (when
	/// it is a known layer); keepLocalTransform false places it at the parent's origin at scale 1.
	/// Null when the prefab is not loaded.
	/// </summary>
	public static GameObject CreatePrefabUI(GameObject parent, string path, string layerName, bool keepLocalTransform)
	{
		GameObject prefab = NGUIResource.Instance.GetPrefabResource(path);
		if (prefab == null) {
			return null;
		}
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		if (!keepLocalTransform) {
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
		}
		int layer = LayerMask.NameToLayer(layerName);
		if (layer >= 0) {
			go.layer = layer;
		}
		return go;
	}

	/// <summary>The font colour of a member's HP state (NGUIGlobalSetting).</summary>
	public static Color GetHPColor(int unit_id)
	{
		return NGUIGlobalSetting.GetFontColorByHpRate(GetRateByUnit(unit_id));
	}

	// ---- what a member can use ----

	/// <summary>The actions of a kind a member (party place) has learnt that work where radius says.</summary>
	static ACTION_LIST_E[] GetUsableActionList(int order, ACTION_RADIUS radius, ACTION_TYPE type)
	{
		System.Collections.Generic.List<ACTION_LIST_E> list = new System.Collections.Generic.List<ACTION_LIST_E>();
		int unit_id = GetUnitIDByOrder(order);
		if (0 <= unit_id && unit_id < CUserData.UNIT_NUM) {
			int[] learnt = new int[user_param.DQ_AI_PARAM.ACTION_MAX];
			int num = player_grow.GetLearntActionList(unit_id, learnt);
			for (int i = 0; i < num; i++) {
				ACTION_DATA data = btl_act.bactGetActionData((ACTION_LIST_E)learnt[i]);
				if (data != null && data.actionType == type && (data.actionRadius & radius) != 0) {
					list.Add((ACTION_LIST_E)learnt[i]);
				}
			}
		}
		return list.ToArray();
	}

	/// <summary>The spells a member has learnt that work where radius says (in the order learnt).</summary>
	public static ACTION_LIST_E[] GetUsableMagicList(int order, ACTION_RADIUS radius)
	{
		return GetUsableActionList(order, radius, ACTION_TYPE.MAGIC);
	}

	/// <summary>The skills a member has learnt that work where radius says (in the order learnt).</summary>
	public static ACTION_LIST_E[] GetUsableSkillList(int order, ACTION_RADIUS radius)
	{
		return GetUsableActionList(order, radius, ACTION_TYPE.SKILL);
	}
}
