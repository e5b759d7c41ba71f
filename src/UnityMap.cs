using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A field map built from a Unity scene (the way UnityWorldArea builds a world area): its bundles
/// load, its scene is loaded additively, and when the scene's MapSource reports, the scene's
/// objects move under this object. Parts added to the map get their objects from the map's
/// resource bundle.
/// </summary>
public class UnityMap : MonoBehaviour, iUnityMap {
	/// <summary>
	/// Resource bundle, loaded next to the scene bundle; LoadUpdate waits for both.
	/// </summary>
	private AssetAccessor resourceAccessor = null;
	private AssetAccessor accessor = null;

	/// <summary>Parent of the scene's objects, made by DoneInstance.</summary>
	private Transform sceneRoot = null;
	/// <summary>The map's own objects (those of its scene).</summary>
	private Piece piece = null;
	/// <summary>The parts added to the map, each its own piece.</summary>
	private Dictionary<CMapParts, Piece> partsPieces = new Dictionary<CMapParts, Piece>();
	/// <summary>Parent of the parts' objects, made by Init.</summary>
	private Transform partsRoot = null;
	/// <summary>The placed trees' level-of-detail groups (RegistPlaceTree).</summary>
	private List<LODGroup> treeList = new List<LODGroup>();

	/// <summary>
	/// A piece that is drawn in the frames the scene draws it. Its renderers are collected at once,
	/// so a piece not drawn is hidden from the first frame.
	/// </summary>
	class Piece : UnityMapPieceBase {
		public Piece(Transform t) : base() {
			InitObject(t);
			CreateMaterialList();
		}

		public void Draw() {
			if(!hasMaterialList) {
				CreateMaterialList();
			}
			draw = true;
			globalColor.a = 1.0f;
		}
	}

	public bool IsBuilt {
		get {
			return state == UnityMapLoadState.Done;
		}
	}

	public static UnityMap CreateObject(string mapname, Transform parent) {
		GameObject go = new GameObject(mapname);
		go.transform.parent = parent;
		UnityMap umap = go.AddComponent<UnityMap>();
		umap.mapName = mapname;
		return umap;
	}

	public SCN_LOADMAP_INFO2 loadInfo {get; private set;}
	public UnityMapType mapType {get; private set;}
	public string mapName {get; private set;}
	public UnityMapLoadState state {get; private set;}
	public int mapID {get; private set;}
	public FLD_BLOCK_DATA blockData {get; private set;}

	/// <summary>
	/// The id names the dynamic parent object the map's parts are attached to.
	/// </summary>
	public void Init(int id) {
		mapID = id;
		if(partsRoot == null) {
			GameObject go = new GameObject("parts" + id);
			go.transform.parent = transform;
			partsRoot = go.transform;
		}
	}

	public void InitBlock(FLD_BLOCK_DATA fb) {
		blockData = fb;
	}

	public void LoadMap(SCN_LOADMAP_INFO2 info) {
		loadInfo = info;
		mapType = UnityMapType.Map;
		LoadStart();
	}

	public void LoadBlockMap(SCN_LOADMAP_INFO2 info, bool loadbg) {
		loadInfo = info;
		mapType = UnityMapType.BlockMap;
		LoadStart();
	}

	public void LoadStart() {
		Reset();

		// The map is read like a world area: its resources and its scene, named after its file.
		string name = loadInfo.file_info.path + loadInfo.file_info.fname;
		string path1 = dq_fieldmap.GetFieldRootDir(MAPBG.MAPBG_NONE) + name + "res.unity3d";
		resourceAccessor = App.assetManager.LoadDataAsync(path1, false);

		string path2 = dq_fieldmap.GetFieldRootDir(MAPBG.MAPBG_NONE) + name + ".unity3d";
		accessor = App.assetManager.LoadSceneAsync(path2, false);

		state = UnityMapLoadState.Loading;
	}

	private void Reset() {
		AssetAccessor.Dispose(ref resourceAccessor);
		AssetAccessor.Dispose(ref accessor);
		state = UnityMapLoadState.None;
	}

	public void LoadUpdate() {
		switch(state) {
		case UnityMapLoadState.Loading:
			// A null resource accessor (no such bundle) counts as loaded.
			if(resourceAccessor != null && !resourceAccessor.isLoaded) {
				break;
			}
			if(!accessor.isLoaded) {
				break;
			}
			state = UnityMapLoadState.Loaded;
			break;
		}
	}

	public void StartInstance() {
		Debug.Assert(state == UnityMapLoadState.Loaded);

		// The scene has the map's name; its MapSource reports back through NotifyInstance.
		Application.LoadLevelAdditive(mapName);
		state = UnityMapLoadState.StartInstance;
	}

	/// <summary>Only a map whose scene is being instantiated can take the scene's objects.</summary>
	public bool CanDoneInstance() {
		return state == UnityMapLoadState.StartInstance;
	}

	public void DoneInstance(MapSource source, bool destroy) {
		Debug.AssertMsg(state == UnityMapLoadState.StartInstance, "map done err. "+state);
		state = UnityMapLoadState.Done;

		// Deleted while instantiating: the scene's objects go with its MapSource.
		if(destroy) {
			return;
		}

		// The scene's objects come in at the root, under the MapSource: move them under the map,
		// apart from the parts' objects.
		GameObject go = new GameObject("scene");
		go.transform.parent = transform;
		sceneRoot = go.transform;
		for(int n=source.transform.childCount-1; n>=0; --n) {
			source.transform.GetChild(n).parent = sceneRoot;
		}

		AssetAccessor.UnloadScene(accessor);
	}

	/// <summary>Places the built map at pos (game units) and makes its piece.</summary>
	public void InitWorld(Vector3 pos) {
		Debug.Assert(IsBuilt);

		transform.localPosition = Conversion.DQ8ToUnityPos(pos);
		if(piece == null) {
			piece = new Piece(sceneRoot);
		}
	}

	public void managerDelete() {
		Debug.AssertMsg(state != UnityMapLoadState.StartInstance, "missing delete map.");

		if(piece != null) {
			piece.OnDestroyObject();
			piece = null;
		}
		foreach(Piece p in partsPieces.Values) {
			p.OnDestroyObject();
		}
		partsPieces.Clear();
		treeList.Clear();

		AssetAccessor.Dispose(ref resourceAccessor);
		AssetAccessor.Dispose(ref accessor);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void PostUpdate() {
		Debug.Assert(state == UnityMapLoadState.Done);

		if(piece != null) {
			piece.DrawUpdate();
		}
		foreach(Piece p in partsPieces.Values) {
			p.DrawUpdate();
		}
	}

	/// <summary>
	/// Draws the map this frame, with the first num parts of the list: a part draws where it is and
	/// only while it is shown; parts left out are hidden this frame.
	/// </summary>
	public void Draw(CMapParts[] mapparts, int num) {
		mgCDrawManager DrawManager = mglib.mgGetDrawManager();
		mgLightInfo linfo = DrawManager.GetLightInfo();
		mgLightInfo.UnityLightColor unityLightColor = linfo.GetUnityLightColor();

		if(piece != null) {
			piece.SetLightColor(unityLightColor);
			piece.Draw();
		}

		for(int i=0;i<num;++i) {
			CMapParts parts = mapparts[i];
			Piece p;
			if(!parts.IsShow() || !partsPieces.TryGetValue(parts, out p)) {
				continue;
			}
			Transform t = parts.unityObject.transform;
			t.localPosition = Conversion.DQ8ToUnityPos(parts.GetPosition());
			t.localEulerAngles = Conversion.DQ8ToUnityRot(parts.GetRotation());
			p.SetLightColor(unityLightColor);
			p.Draw();
		}
	}

	/// <summary>
	/// Adds a part to the map: its object is made from the resource bundle's object of the part's
	/// name and attached under the parts parent.
	/// </summary>
	public void AddAndAttachParts(CMapParts mapparts) {
		if(partsPieces.ContainsKey(mapparts)) {
			return;
		}
		if(mapparts.unityObject == null) {
			Object prefab = resourceAccessor.getSubObject(mapparts.name);
			mapparts.unityObject = Object.Instantiate(prefab) as GameObject;
			mapparts.unityObject.name = mapparts.name;
		}
		mapparts.unityObject.transform.parent = partsRoot;
		partsPieces.Add(mapparts, new Piece(mapparts.unityObject.transform));
	}

	public Transform GetTransform() {
		return transform;
	}

	/// <summary>Registers the trees placed on the map: the level-of-detail groups under it.</summary>
	public void RegistPlaceTree() {
		treeList.Clear();
		treeList.AddRange(GetComponentsInChildren<LODGroup>(true));
	}

	/// <summary>Forces the trees to one level of detail; -1 lets distance choose again.</summary>
	public void SetTreeForceLOD(int index = -1) {
		foreach(LODGroup lod in treeList) {
			lod.ForceLOD(index);
		}
	}

	/// <summary>A built map whose object is switched on.</summary>
	public bool IsActive() {
		return IsBuilt && gameObject.activeSelf;
	}
}
