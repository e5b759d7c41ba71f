/*
 * Tracks map scenes through loading, instancing and deletion, plus a single world area and a
 * horizon model. A map enters loadList when created and becomes buildingMap once loaded, one at a
 * time. It moves to updateList when NotifyInstance reports its scene object, while a map deleted
 * mid-instancing is parked in removeList until that report arrives. The world area uses its own
 * pair of slots, unityWorldLoad then unityWorld. PostUpdate clears the per-frame flags of active
 * switchers and the horizon model, so they must be set again before each PostUpdate to stay on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity標準シーンの為の管理者
/// </summary>
public class UnityMapManager {
	/// <summary>
	/// Maps still loading assets; they are promoted in list order.
	/// </summary>
	List<iUnityMap> loadList = new List<iUnityMap>();
	/// <summary>
	/// The one map whose scene is being instanced; null when none is.
	/// </summary>
	iUnityMap buildingMap = null;
	/// <summary>
	/// Fully instanced maps, which receive PostUpdate and LOD calls.
	/// </summary>
	List<iUnityMap> updateList = new List<iUnityMap>();
	/// <summary>
	/// Maps deleted while instancing; each is deleted when its instance notification arrives.
	/// </summary>
	List<iUnityMap> removeList = new List<iUnityMap>();
	
	public class ActiveSwitcher {
		public GameObject game_object;
		public bool active;
	}
	/// <summary>
	/// Each switcher's active flag is applied in PostUpdate and then reset to false.
	/// </summary>
	LinkedList<ActiveSwitcher> activeSwitchList = new LinkedList<ActiveSwitcher>();

	public Transform mapRoot{get; private set;}
	/// <summary>
	/// World area while loading or instancing; it moves to unityWorld once instanced.
	/// </summary>
	UnityWorldArea unityWorldLoad = null;
	UnityWorldArea unityWorld = null;

	// マップ更新クラスの定義
	public class Updater {
		public virtual void Update() {}
		public virtual void LateUpdate() {}
	}
	LinkedList<Updater> updaterList = new LinkedList<Updater>();
	/**
	 * 初期化
	 */
	public void Init() {
		// Clears map tracking and creates a fresh Map root that new maps are parented to.
		loadList.Clear();
		updateList.Clear();
		removeList.Clear();
		loadList.TrimExcess();
		updateList.TrimExcess();
		removeList.TrimExcess();

		buildingMap = null;
		unityWorldLoad = null;
		unityWorld = null;

		GameObject go = new GameObject("Map");
		mapRoot = go.transform;
	}

	/**
	 * 初期化解除要求
	 */
	public IEnumerator Exit() {
		// Deferred deletions may remain, so one frame is waited before the root object is
		// destroyed.
		DeleteAll();

		if(removeList.Count>0) {
			yield return null;			
		}
		if(mapRoot) {
			UnityEngine.Object.Destroy(mapRoot.gameObject);
		}
		mapRoot = null;
	}

	/**
	 * 読み込み更新処理
	 */
	public void LoadUpdate() {
		// ワールドマップ
		if(unityWorldLoad != null) {
			unityWorldLoad.LoadUpdate();

			// StartInstance moves the state past Loaded, so this is called once per world area.
			if(unityWorldLoad.state == UnityMapLoadState.Loaded) {
				unityWorldLoad.StartInstance();
			}
		}

		// マップの読み込み更新
		foreach(iUnityMap unityMap in loadList) {
			unityMap.LoadUpdate();
		}

		// 読み込みが終わったマップを実体化待ちにする
		if(buildingMap == null) {
			// Only one map instances at a time. Example: with loadList A loading, B loaded, C
			// loaded, B is promoted and C waits until B's notification clears buildingMap.
			for(int i=0;i<loadList.Count;++i) {
				if(loadList[i].state == UnityMapLoadState.Loaded) {
					buildingMap = loadList[i];
					loadList.RemoveAt(i);
					buildingMap.StartInstance();
					break;
				}
			}
		}
	}
	/**
	 * 更新後処理
	 */
	public void PostUpdate() {
		// 更新後処理
		foreach(Updater updater in updaterList) {
			// Updaters run before the world and map post-updates.
			updater.Update();
		}

		// ワールドマップ
		if(unityWorld) {
			unityWorld.PostUpdate();
			UpdateHorizonModel();
		}

		// マップの再配置処理が必要な場合は
		// ここで通知する
		foreach(iUnityMap unityMap in updateList) {
			unityMap.PostUpdate();
		}

		// オブジェクト切り替えの反映
		foreach(ActiveSwitcher switcher in activeSwitchList) {
			GameObject obj = switcher.game_object;
			if(obj) {
				obj.SetActive(switcher.active);
			}
			// Reset so the object is deactivated on the next PostUpdate unless its owner sets
			// active again.
			switcher.active = false;
		}
	}

	/**
	 * マップのロードと実体化依頼
	 */
	public iUnityMap MapLoad(SCN_LOADMAP_INFO2 loadinfo, bool loadbg) {
		// The key is path plus file name; a map already at the update, building or load stage is
		// returned rather than duplicated.
		string mapname = loadinfo.file_info.path + loadinfo.file_info.fname;
		
		// すでに作成済みと確認
		iUnityMap unityMap = UnityMapSearch(mapname);
		if(unityMap != null) {
			return unityMap;
		}

		unityMap = UnityMapCreate(mapname);
		((UnityMap)unityMap).LoadMap(loadinfo);
		return unityMap;
	}

	public iUnityMap MapBlock_Load(SCN_LOADMAP_INFO2 loadinfo, bool loadbg) {
		string mapname = loadinfo.file_info.path + loadinfo.file_info.fname;
		
		// すでに作成済みと確認
		iUnityMap unityMap = UnityMapSearch(mapname);
		if(unityMap != null) {
			return unityMap;
		}
		
		unityMap = UnityMapCreate(mapname);
		((UnityMap)unityMap).LoadBlockMap(loadinfo, loadbg);
		return unityMap;
	}

	/**
	 * マップの実体化通知
	 */
	public bool NotifyInstance(MapSource source) {
		// ワールドマップの実体化通知

		if(source.IsWorldArea()) {
			// World areas bypass the building slot and are handled separately.
			WorldAreaNotifyInstance(source);
			return true;
		}

		// 実体化待ちのマップから検索
		if(buildingMap != null && buildingMap.mapName==source.name) {
			// Returning false leaves buildingMap in place, so the same notification can be handled
			// later.
			if(!buildingMap.CanDoneInstance()) {
				return false;
			}
			updateList.Add(buildingMap);
			buildingMap.DoneInstance(source, false);
			buildingMap = null;
		} else {
			// 削除待ちのマップから検索
			for(int i=removeList.Count-1;i>=0;--i) {
				iUnityMap map = removeList[i];
				if(map.mapName == source.name) {
					if(!map.CanDoneInstance()) {
						return false;
					}
					// The map is still completed with destroy set, then deleted and dropped from
					// removeList.
					map.DoneInstance(source, true);

					// このタイミングで削除
					map.managerDelete();
					removeList.RemoveAt(i);
					break;
				}
			}
		}

		// Also true when no tracked map matches the name.
		return true;
	}

	/**
	 * マップ削除
	 */
	public void Delete(iUnityMap umap) {
		if(umap == null) {
			return;
		}

		if(buildingMap == umap) {
			// オブジェクトの作成中は安全に削除できない為
			// 削除待ちリストに追加してオブジェクトの作成完了待ちする
			removeList.Add(umap);
			buildingMap = null;
		} else {
			// Removes the map from whichever list holds it, then deletes it at once.
			updateList.Remove(umap);
			loadList.Remove(umap);
			umap.managerDelete();
		}
	}

	public void DeleteAll() {
		foreach(iUnityMap umap in loadList) {
			umap.managerDelete();
		}
		loadList.Clear();
		loadList.TrimExcess();

		foreach(iUnityMap umap in updateList) {
			umap.managerDelete();
		}
		updateList.Clear();
		updateList.TrimExcess();

		// The building map is deferred in the same way as in Delete.
		if(buildingMap != null) {
			removeList.Add(buildingMap);
			buildingMap = null;
		}

		// ワールドマップの削除
		WorldAreaDelete();
	}

	/**
	 * 内部処理
	 */
	UnityMap UnityMapCreate(string mapname) {
		// New maps are parented under mapRoot and start in loadList.
		UnityMap unityMap = UnityMap.CreateObject(mapname, mapRoot);
		loadList.Add(unityMap);		
		return unityMap;
	}

	iUnityMap UnityMapSearch(string mapname) {
		// Search order is update, building, then load; removeList is not searched, so a map
		// pending deletion is created anew under the same name.
		for(int i=0;i<updateList.Count;++i) {
			if(updateList[i].mapName == mapname) {
				return updateList[i];
			}
		}
		if(buildingMap != null && buildingMap.mapName == mapname) {
			return buildingMap;
		}
		for(int i=0;i<loadList.Count;++i) {
			if(loadList[i].mapName == mapname) {
				return loadList[i];
			}
		}
		return null;
	}

	public void SetTreeForceLOD(int index = -1) {
		foreach(iUnityMap map in updateList) {
			map.SetTreeForceLOD(index);
		}

	}

	/**
	 * ワールドマップ
	 */
	public iUnityMap WorldAreaLoad(FIELD_AREA worldarea_id) {
		// すでに作成済みか確認
		Debug.Assert(unityWorld == null);
		// Only one world area may exist at a time; WorldAreaDelete must run before the next load.
		Debug.Assert(unityWorldLoad == null);

		UnityWorldArea unitymap = UnityWorldArea.CreateObject(worldarea_id, mapRoot);
		unitymap.LoadStart();
		unityWorldLoad = unitymap;
		return unitymap;
	}
	
	public void WorldAreaBuildFixObj(field_sub.FLD_FIXOBJ_INFO[] fixobj, int fixobj_num) {
		
	}

	/**
	 * ワールドマップの実体化通知
	 */
	public void WorldAreaNotifyInstance(MapSource source) {
		if(unityWorldLoad != null && unityWorldLoad.mapName==source.name) {
			unityWorld = unityWorldLoad;
			unityWorldLoad = null;
			unityWorld.DoneInstance(source, false);
		} else {
			for(int i=removeList.Count-1;i>=0;--i) {
				iUnityMap map = removeList[i];

				if(map.mapName == source.name) {
					map.DoneInstance(source, true);

					// このタイミングで削除
					map.managerDelete();
					removeList.RemoveAt(i);
					break;
				}
			}
		}
	}

	/**
	 * ワールドマップの削除
	 */
	public void WorldAreaDelete() {
		if(unityWorld) {
			unityWorld.managerDelete();
			unityWorld = null;
		}

		if(unityWorldLoad) {
			// A world area whose scene is still being loaded additively is deferred, matching the
			// assertion in its managerDelete.
			if(unityWorldLoad.state == UnityMapLoadState.StartInstance) {
				removeList.Add(unityWorldLoad);
				unityWorldLoad = null;
			} else {
				unityWorldLoad.managerDelete();
				unityWorldLoad = null;
			}
		}

		// ワールドマップに関連しているGameObjectも開放する
		DeleteHorizonModel();
	}
	public void AddActiveSwitcher(ActiveSwitcher switcher) {
		if(switcher == null) {
			// エラーケース
			return;
		}
		
		// リストに追加
		activeSwitchList.AddLast(switcher);
	}

	public void RemoveActiveSwitcher(ActiveSwitcher switcher) {
		if(switcher == null) {
			// エラーケース
			return;
		}

		// リストから除外
		activeSwitchList.Remove(switcher);
	}

	public bool IsActive() {
		foreach(iUnityMap map in updateList) {
			UnityMap m = map as UnityMap;
			if(m.IsActive()) {
				return true;
			}
		}
		return false;
	}

	// マップ更新
	public void AddUpdater(Updater updater) {
		if(updater == null) {
			Debug.AssertMsg(false, "updater is null");
			return;
		}
		updaterList.AddLast(updater);
	}
	public void RemoveUpdater(Updater updater) {
		if(updater == null) {
			Debug.AssertMsg(false, "updater is null");
			return;
		}
		updaterList.Remove(updater);
	}

	public void OnLateUpdate() {
		foreach(Updater updater in updaterList) {
			updater.LateUpdate();
		}
	}


	// WorldAreaの背景帯作成
	public IEnumerator LoadHorizonModel() {
		// Loads and instantiates the horizon asset once; later calls do nothing while the instance
		// exists. Runs as a coroutine, polling the load each frame.
		if(horizonGameObject == null) {
			// アセットデータのロード
			horizonAssetAccessor = App.assetManager.LoadDataAsync(
				"map/wm3/sky_sea0.unity3d"
				, false
			);
			while(horizonAssetAccessor.isLoaded == false) {
				yield return 0;
			}
			// インスタンス化
			horizonGameObject = GameObject.Instantiate(horizonAssetAccessor.getMainObject) as GameObject;
			if(App.unityMain.mapManager.mapRoot != null) {
				// 親を設定
				horizonGameObject.transform.parent = mapRoot;
			}
		}
	}
	public void DeleteHorizonModel() {
		if(horizonGameObject == null) {
			return;
		}
		// インスタンス開放
		GameObject.Destroy(horizonGameObject);
		horizonGameObject = null;
		// アセットの開放
		AssetAccessor.Dispose(ref horizonAssetAccessor);
		horizonAssetAccessor = null;
	}
	public void DrawHorizonModel(dqCScene scene, Vector3 pos) {
		if(horizonGameObject == null) {
			return;
		}
		horizonGameObject.transform.localPosition = pos;
		// Must be called before each UpdateHorizonModel to keep the model shown, because that
		// method clears this flag.
		bHorizonDraw = true;
	}
	
	public void UpdateHorizonModel() {
		// 本来of_wm scene.cから抽出すべきだけど、
		// 煩雑になるし、これだと単純に表示切替するだけなので、
		// 以下の実装でOKとします。
		if(horizonGameObject == null) {
			return;
		}
		// SetActive is called only when the visibility changes.
		if(horizonGameObject.activeSelf != bHorizonDraw) {
			horizonGameObject.SetActive(bHorizonDraw);
		}
		bHorizonDraw = false;
	}
	
	AssetAccessor horizonAssetAccessor = null;
	GameObject horizonGameObject = null;
	bool bHorizonDraw = false;

}
