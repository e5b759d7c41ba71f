/*
 * Reference-counted front for the two loader managers, reached through the static Instance set in
 * Awake. Each path is recorded once in _infoDic with the LoadType of its first load. Later loads
 * of that path only raise its count, whatever type they pass. Unload lowers the count and hands
 * the path to the matching manager when it reaches zero. IsLoaded and GetPrefabResource use the
 * recorded type to pick a manager, so a path never loaded here reads as not loaded or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NGUIResource : MonoBehaviour
{
	public enum LoadType
	{
	    Resource,		//Resourcesフォルダを経由してロードする.
	    AssetBundle,	//AssetBundleを使用してロードする.
	}

	class Info
	{
		/// <summary>
		/// Fixed at the first load; later loads reuse it.
		/// </summary>
		public LoadType loadType;
		public int refCount;
	}
	
	/// <summary>
	/// ReplacePath adds this prefix when it is missing; Load uses paths unchanged, so "NGUI/x" and
	/// "x" would be separate keys.
	/// </summary>
	const string ROOT_DIR = "NGUI/";
	
	public static NGUIResource Instance
	{
		get; private set;
	}
	public NGUIResourceManager _manager;
	public NGUIResourceManagerForResource _managerForResource;
	
	Dictionary<string, Info> _infoDic = new Dictionary<string, Info>();
	
	public static string ReplacePath(string path)
	{
		if (!path.StartsWith(ROOT_DIR, StringComparison.Ordinal)) {
			return (ROOT_DIR + path);
		}
		else {
			return path;
		}
	}
	
	void Awake()
	{
		// Only one instance is expected, and Instance is not cleared by this class.
		Debug.Assert(Instance == null);
		Instance = this;
	}
	
	
	public void Load(string path)
	{
		Load(NGUIResidentResource.LoadType, path);
	}
	
	
	public void Load(LoadType loadType, string path)
	{
		switch(loadType) {
		case LoadType.Resource:
			LoadByResource(path);
			break;
		case LoadType.AssetBundle:
			LoadAsync(path);
			break;
		default:
			Debug.AssertMsg(false, "invalid loadType: {0}", loadType);
			break;
		}
	}
	void LoadByResource(string path)
	{
		if (_infoDic.ContainsKey(path)) {
			// A duplicate request shares the existing load: after two Loads and one Unload, the
			// asset stays loaded with a count of 1.
			_infoDic[path].refCount++;
			return;
		}
		
		AddLoadInfo(path, LoadType.Resource);
		_managerForResource.Load(path);
	}
	
	void LoadAsync(string path)
	{
		if (_infoDic.ContainsKey(path)) {
			_infoDic[path].refCount++;
			return;
		}
		
		AddLoadInfo(path, LoadType.AssetBundle);
		_manager.RequestLoad(path);
	}
	
	
	public void Unload(string path)
	{
		if (!_infoDic.ContainsKey(path)) {
			return;
		}
		
		// With a count of 2, the first Unload only decrements it; the second Unload tells the
		// manager to unload and removes the entry. An untracked path is ignored.
		if (_infoDic[path].refCount >= 1) {
			_infoDic[path].refCount--;
			if (_infoDic[path].refCount <= 0) {
				GetManager(_infoDic[path].loadType).Unload(path);
				_infoDic.Remove(path);
			}
		}
	}
	
	/// <summary>
	/// Releases every entry whatever its count and forgets all counts.
	/// </summary>
	public void UnloadAll()
	{
		foreach(KeyValuePair<string, Info> infoItem in _infoDic) {
			string path = infoItem.Key;
			Info info = infoItem.Value;
			
			GetManager(info.loadType).Unload(path);
		}
		
		_infoDic.Clear();
	}
	
	
	public bool IsExistFile(string path)
	{
		return _infoDic.ContainsKey(path);
	}
	
	
	public bool IsLoaded(string path)
	{
		if (_infoDic.ContainsKey(path) == true) {
			return GetManager(_infoDic[path].loadType).IsLoaded(path);
		}
		
		return false;
	}
	
	
	public GameObject GetPrefabResource(string path)
	{
		if (_infoDic.ContainsKey(path) == true) {
			return GetManager(_infoDic[path].loadType).GetPrefabResource(path);
		}
		
		return null;
	}
	
	
	void AddLoadInfo(string path, LoadType loadType)
	{
		Info info = new Info();
		info.refCount = 1;
		info.loadType = loadType;
		
		_infoDic.Add(path, info);
	}
	
	
	/// <summary>
	/// Resource maps to _managerForResource and AssetBundle to _manager; neither field is assigned
	/// in this class.
	/// </summary>
	NGUIResourceManagerBase GetManager(LoadType loadType)
	{
		switch(loadType) {
		case LoadType.Resource:
			return _managerForResource;
		case LoadType.AssetBundle:
			return _manager;
		default:
			Debug.Assert(false);
			break;
		}
	
		return null;
	}
}
