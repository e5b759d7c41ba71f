using System.Linq;
using UnityEngine;

/// <summary>
/// The field as the game loop runs it after the title: the field's tabs (view Common/Top_Left_parts)
/// and the field menu's view (Field/Menu/FieldMenuUI, whose menu button opens the menu) are made;
/// what the menu ends with (dq_menu's driver) is carried out: ME_STAY goes on in the field, ME_TITLE
/// leaves the field for the title. The field also loads its world area and the save's map, draws
/// the map's parts near the control character, and builds the control character's object; all go
/// at its end.
/// </summary>
public static class FieldMenuScene
{
	const string TAB_VIEW = "NGUI/Common/Top_Left_parts";
	const string MENU_VIEW = "NGUI/Field/Menu/FieldMenuUI";

	/// <summary>The world area the field stands in.</summary>
	const FIELD_AREA WORLD_AREA = FIELD_AREA.L;
	/// <summary>How far from the control character (game units, five 20-unit blocks) a map part is drawn.</summary>
	const float PARTS_DRAW_DIST = 100.0f;

	static GameObject tabRoot;
	static GameObject menuRoot;
	static bool isLoading;
	static bool isRunning;

	static UnityWorldArea worldArea;
	static bool worldPlaced;
	static UnityMap fieldMap;
	/// <summary>The map's parts, nearest the control character first; null until the map is placed.</summary>
	static CMapParts[] mapParts;
	static string partsOn;
	static int charaID;
	static UnityCharacter.BuildData charaBuild;
	static bool charaBuilt;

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
		LoadMap();
		BuildControlChara();
	}

	/// <summary>
	/// The world area and the save's map are asked for; a map's scene and bundles are named
	/// "map" and its number in three digits (as dq_fieldmap reads the field map's file).
	/// </summary>
	static void LoadMap()
	{
		UnityMapManager maps = App.unityMain.mapManager;
		worldArea = (UnityWorldArea)maps.WorldAreaLoad(WORLD_AREA);
		worldPlaced = false;
		int map_no = dq_main.SaveData.SaveMapNo;
		SCN_LOADMAP_INFO2 info = new SCN_LOADMAP_INFO2();
		info.file_info.fname = string.Format("map{0:D3}", map_no);
		fieldMap = (UnityMap)maps.MapLoad(info, false);
		fieldMap.Init(map_no);
		mapParts = null;
		partsOn = null;
		UIDebug.Log("[field] world area " + worldArea.mapName + " and map " + map_no + " " + fieldMap.mapName + " (" + dq_mapinfo.GetMapTitle(map_no) + ") loading");
	}

	/// <summary>
	/// The party's control character is put in the scene (as the battle puts the party) and its
	/// object built: its body chara/pNNN.unity3d and its motions chara/pNNN_m00.unity3d, NNN its unit.
	/// </summary>
	static void BuildControlChara()
	{
		dqCScene scene = mloop.GetMainScene();
		charaID = scene.GetControlCharaID();
		if (scene.GetCharacter(charaID) == null) {
			scene.LoadChara(charaID, (FileBytePtr)BytePtr.Null, mloop._chara_build_cfgname, dq_mainchara.GetDressStack(charaID), true);
		}
		CCharacter2 chara = scene.GetCharacter(charaID);
		string name = string.Format("chara/p{0:D3}", dq_main.SaveData.UserData.GetPartyOrder(charaID));
		LoadChrInfo info = new LoadChrInfo();
		info.unity.flag = LoadChrInfo.Unity.Flag.Model | LoadChrInfo.Unity.Flag.Motion;
		info.unity.model = name + ".unity3d";
		info.unity.motions.Add(name + "_m00.unity3d");
		App.unityMain.CharaModelLoadModel(chara, info);
		charaBuild = App.unityMain.CharaMotionLoadModel(chara, info, 0).buildData;
		charaBuilt = false;
		UIDebug.Log("[field] character " + charaID + " " + name + " loading");
	}

	/// <summary>
	/// Each frame: the world area and the map are placed once built and drawn, the map with its
	/// parts nearest the control character first and those within PARTS_DRAW_DIST on; the
	/// character's object is reported once built.
	/// </summary>
	static void StepWorld()
	{
		if (worldArea && worldArea.IsBuilt) {
			if (!worldPlaced) {
				worldArea.InitWorld(Vector3.zero);
				worldPlaced = true;
				UIDebug.Log("[field] world area " + worldArea.mapName + " loaded");
			}
			worldArea.Draw(null, 0);
		}
		if (fieldMap && fieldMap.IsBuilt) {
			if (mapParts == null) {
				PlaceMap();
			}
			DrawMap();
		}
		if (charaBuild != null && !charaBuilt && charaBuild.state == UnityCharacter.BuildData.State.Update) {
			charaBuilt = true;
			UIDebug.Log("[field] character " + charaID + " " + charaBuild.controller.name + " built");
		}
	}

	/// <summary>
	/// No map data of parts exists in this port: the map's parts are the objects its scene holds,
	/// each at its place; they are attached to the map, which is then placed and becomes the
	/// scene's main map (the navigation looks for its parts there).
	/// </summary>
	static void PlaceMap()
	{
		Transform scene = fieldMap.GetTransform().Find("scene");
		mapParts = new CMapParts[scene.childCount];
		for (int i = 0; i < mapParts.Length; i++) {
			Transform t = scene.GetChild(i);
			CMapParts parts = new CMapParts();
			parts.partsID = i;
			parts.name = t.name;
			parts.unityObject = t.gameObject;
			Vector3 pos = Conversion.ToDQ8Pos(t.localPosition);
			Vector3 rot = t.localEulerAngles * Mathf.Deg2Rad;
			parts.SetPosition(pos.x, pos.y, pos.z);
			parts.SetRotation(-rot.x, -rot.y, rot.z);
			mapParts[i] = parts;
		}
		foreach (CMapParts parts in mapParts) {
			fieldMap.AddAndAttachParts(parts);
		}
		fieldMap.InitWorld(Vector3.zero);
		CMap map = new CMap();
		map.mapNo = fieldMap.mapID;
		map.parts.AddRange(mapParts);
		mloop.GetMainScene().AddMap(map, true);
		UIDebug.Log("[field] map " + fieldMap.mapName + " loaded: " + mapParts.Length + " parts");
	}

	/// <summary>Draws the map with the parts within PARTS_DRAW_DIST of the control character (nearest first); logs when they change.</summary>
	static void DrawMap()
	{
		CCharacter2 chara = mloop.GetMainScene().GetControlChara();
		Vector3 pos = chara ? chara.GetPosition() : Vector3.zero;
		mapParts = mapParts.OrderBy(p => Vector3.Distance(pos, p.GetPosition())).ToArray();
		int num = 0;
		while (num < mapParts.Length && Vector3.Distance(pos, mapParts[num].GetPosition()) <= PARTS_DRAW_DIST) {
			num++;
		}
		fieldMap.Draw(mapParts, num);

		string on = string.Join(", ", mapParts.Take(num).Select(p => p.name));
		if (on != partsOn) {
			partsOn = on;
			UIDebug.Log("[field] map " + fieldMap.mapName + " parts on: " + (num > 0 ? on : "none"));
		}
	}

	/// <summary>One frame of the field; false once it has ended (the title is next).</summary>
	public static bool Step()
	{
		if (!isRunning) {
			return false;
		}
		StepWorld();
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

		// The maps and the control character go with the field.
		UIDebug.Log("[field] map " + fieldMap.mapName + " and world area " + worldArea.mapName + " deleted");
		App.unityMain.mapManager.Delete(fieldMap);
		mloop.GetMainScene().DeleteMap(mloop.GetMainScene().GetMainMap());
		App.unityMain.mapManager.WorldAreaDelete();
		UIDebug.Log("[field] character " + charaID + " " + charaBuild.controller.name + " removed");
		mloop.GetMainScene().DeleteChara(charaID);
		charaBuild = null;
		fieldMap = null;
		worldArea = null;
		mapParts = null;

		isRunning = false;
		UIDebug.Log("[field] end");
	}
}
