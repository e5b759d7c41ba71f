/*
 * Loads a world area as two asset bundles, instances its scene additively and adopts the scene's
 * objects as children. Its state runs None, Loading, Loaded, StartInstance, Done. LoadStart begins
 * loading, LoadUpdate advances to Loaded once both bundles are ready, StartInstance loads the
 * scene, and DoneInstance finishes when the manager reports the scene's root object. After that,
 * InitWorld creates the draw piece that PostUpdate and Draw drive.
 */
using System;
using UnityEngine;

/// <summary>
/// Unity標準シーンを使用したフィールド生成
/// </summary>
public class UnityWorldArea : MonoBehaviour, iUnityMap {
	private AssetAccessor resourceAccessor = null;
	private AssetAccessor accessor = null;

	private UnityWorldMapPiece piece = null;

	public bool IsBuilt {
		get {
			return state == UnityMapLoadState.Done;
		}
	}

	public static UnityWorldArea CreateObject(FIELD_AREA world_id, Transform parent) {
		string name;
		// Example: an id of 5 that is neither SHIP nor BIRD gives the name world05; this name is
		// also the scene name loaded later.
		switch(world_id) {
		case FIELD_AREA.SHIP:
			name = "wm03";
			break;
		case FIELD_AREA.BIRD:
			name = "wm04";
			break;
		default:
			name = "world" + ((int)world_id).ToString("D2");
			break;
		}
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		UnityWorldArea umap = go.AddComponent<UnityWorldArea>();
		umap.worldID = world_id;
		umap.mapName = name;
		return umap;
	}
	
	
	public UnityMapType mapType {get; private set;}
	public FIELD_AREA worldID {get; private set;}
	public string mapName {get; private set;}
	
	// 引数idは動的な親オブジェクトを作成する場合に使用。ワールドマップには不要
	public void Init(int id) {}

	public void InitBlock(FLD_BLOCK_DATA fb) {}
	public UnityMapLoadState state {get; private set;}

	// ワールドマップにおいてはfixobjは読み込まない
	// 今後他の分類で使う可能性あり。
	public void RegistPlaceTree() {}
	public void SetTreeForceLOD(int index = -1) {}

	public void LoadStart() {
		// Releases any accessors from an earlier load before starting again.
		Reset();
	
		mapType = UnityMapType.World;
		
		// ブロック選択
		string name = null;

		// world02はunity5移行用に引っ越しで生じた別名対応
		if(worldID == FIELD_AREA.L) {
			name = "world02";
		} else {
			name = mapName;
		}

		string path1 = dq_fieldmap.GetFieldRootDir(MAPBG.MAPBG_NONE) + name + "res.unity3d";
		resourceAccessor = App.assetManager.LoadDataAsync(path1, false);
		
		string path2 = dq_fieldmap.GetFieldRootDir(MAPBG.MAPBG_NONE) + mapName + ".unity3d";
		accessor = App.assetManager.LoadSceneAsync(path2, false);
		
		state = UnityMapLoadState.Loading;
	}

	private void Reset() {
		AssetAccessor.Dispose(ref resourceAccessor);
		AssetAccessor.Dispose(ref accessor);
		state = UnityMapLoadState.None;
	}

	public void StartInstance() {
		Debug.Assert(state == UnityMapLoadState.Loaded);

		Application.LoadLevelAdditive(mapName);

		// 削除処理がon/offでbug出してたので防止用に状態を作成
		state = UnityMapLoadState.StartInstance;
	}

	public bool CanDoneInstance() {
		return true;
	}

	public void DoneInstance(MapSource source, bool destroy) {
		Debug.AssertMsg(state == UnityMapLoadState.StartInstance, "area done err. "+state);
		state = UnityMapLoadState.Done;

		// 削除処理中ならここで終了
		if(destroy) {
			return;
		}

		// byScript扱いしてないオブジェクトはSceneロードで生成されている
		// Sceneの全Objectはroot位置にくるのでこのオブジェクトの子にする
		for(int n=source.transform.childCount-1; n>=0; --n) {
			// Iterating from the last child keeps the indices valid, since each reparented child
			// leaves source's child list.
			source.transform.GetChild(n).parent = this.transform;
		}
		
		// The scene bundle is released once its objects are adopted; the resource bundle stays
		// until managerDelete.
		AssetAccessor.UnloadScene(accessor);
	}

	public void InitWorld(Vector3 pos) {
		Debug.Assert(IsBuilt);

		// エディタ表示
		if(piece == null) {
			piece = new UnityWorldMapPiece();
			piece.Init(GetTransform());
		}
	}

	public void managerDelete() {
		// The manager defers areas that are in StartInstance through removeList, so none should be
		// deleted in that state.
		Debug.AssertMsg(state != UnityMapLoadState.StartInstance, "missing delete map.");

		if(piece != null) {
			piece.OnDestroyObject();
			piece = null;
		}

		AssetAccessor.Dispose(ref resourceAccessor);
		AssetAccessor.Dispose(ref accessor);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	// 読み込み更新
	public void LoadUpdate() {
		// 読み込みが終わるまで待つ
		switch(state) {
		case UnityMapLoadState.None:
			break;
		case UnityMapLoadState.Loading:
			// A null resource accessor counts as loaded, while the scene accessor is required.
			if(resourceAccessor != null && !resourceAccessor.isLoaded) {
				break;
			}
			if(!accessor.isLoaded) {
				break;
			}
			state = UnityMapLoadState.Loaded;
			break;
		case UnityMapLoadState.Loaded:
			break;
		case UnityMapLoadState.StartInstance:
			break;
		case UnityMapLoadState.Done:
			break;
		}
	}

	public void PostUpdate() {
		Debug.Assert(state == UnityMapLoadState.Done);

		if(piece != null) {
			piece.DrawUpdate();
		}
	}

	public void Draw(CMapParts[] mapparts, int num) {
		// Pushes the current light colour to the piece before drawing it.
		if(piece != null) {
			mgCDrawManager DrawManager = mglib.mgGetDrawManager();
			mgLightInfo linfo = DrawManager.GetLightInfo();
			mgLightInfo.UnityLightColor unityLightColor = linfo.GetUnityLightColor();
			piece.SetLightColor(unityLightColor);

			piece.Draw();
		}
	}

	public void AddAndAttachParts(CMapParts mapparts) {
	}

	public Transform GetTransform() {
		return transform;
	}
}
