using UnityEngine;

/// <summary>
/// The field as the game loop runs it after the title: the field's tabs (view Common/Top_Left_parts)
/// and the field menu's view (Field/Menu/FieldMenuUI, whose menu button opens the menu) are made;
/// what the menu ends with (dq_menu's driver) is carried out: ME_STAY goes on in the field, ME_TITLE
/// leaves the field for the title.
/// </summary>
public static class FieldMenuScene
{
	const string TAB_VIEW = "NGUI/Common/Top_Left_parts";
	const string MENU_VIEW = "NGUI/Field/Menu/FieldMenuUI";

	static GameObject tabRoot;
	static GameObject menuRoot;
	static bool isLoading;
	static bool isRunning;

	public static bool IsRunning
	{
		get { return isRunning; }
	}

	/// <summary>The field begins: its views are asked for (they are made once loaded).</summary>
	public static void Begin()
	{
		// The menu's spell and skill lists read the action table of the battle data.
		mloop.LoadBattleDataForField();
		NGUIResource.Instance.Load(TAB_VIEW);
		NGUIResource.Instance.Load(MENU_VIEW);
		isLoading = true;
		isRunning = true;
		FieldGUIMenu.IsEndMenu = true;
		UIDebug.Log("[field] begin");
	}

	/// <summary>One frame of the field; false once it has ended (the title is next).</summary>
	public static bool Step()
	{
		if (!isRunning) {
			return false;
		}
		if (isLoading) {
			if (!NGUIResource.Instance.IsLoaded(TAB_VIEW) || !NGUIResource.Instance.IsLoaded(MENU_VIEW)) {
				return true;
			}
			tabRoot = Create(TAB_VIEW);
			menuRoot = Create(MENU_VIEW);
			App.GUIRoot = menuRoot.GetComponent<FieldNGUI>();
			isLoading = false;
			UIDebug.Log("[field] ready");
		}

		ME_E act;
		bool close;
		if (dq_menu.GetMenuDriver().TakeDrive(out act, out close)) {
			menu_event_table.Begin(act);
			switch (act) {
			case ME_E.ME_TITLE:
				End();
				return false;
			case ME_E.ME_STAY:
				if (FieldGUIMenu.IsOpen && FieldGUIManager.GUIMenu != null) {
					FieldGUIManager.GUIMenu.CallCloseButton();
				}
				break;
			default:
				UIDebug.Log("[field] menu ended with " + act);
				break;
			}
		}
		menu_event_table.Step();
		menuutil.UpdateTouchPad();
		return true;
	}

	static GameObject Create(string path)
	{
		GameObject prefab = NGUIResource.Instance.GetPrefabResource(path);
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		return go;
	}

	/// <summary>The field ends: its views go.</summary>
	static void End()
	{
		if (FieldGUIMenu.IsOpen && FieldGUIManager.GUIMenu != null) {
			FieldGUIManager.GUIMenu.CallCloseButton();
			dq_menu.GetMenuDriver().TakeDrive(out _, out _);
		}
		if (menuRoot != null) {
			// The dimming the menu's flows still hold (and its input lock) ends with the field.
			foreach (StateFlowBase flow in menuRoot.GetComponentsInChildren<StateFlowBase>(true)) {
				flow.ForceResetScreenBrightness();
			}
			Object.Destroy(menuRoot);
		}
		if (tabRoot != null) {
			Object.Destroy(tabRoot);
		}
		NGUIResource.Instance.Unload(TAB_VIEW);
		NGUIResource.Instance.Unload(MENU_VIEW);
		App.GUIRoot = null;
		menuRoot = null;
		tabRoot = null;
		isRunning = false;
		UIDebug.Log("[field] end");
	}
}
