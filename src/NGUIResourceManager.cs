/*
 * Asset-bundle loader that NGUIResource uses for AssetBundle paths. RequestLoad starts an
 * asynchronous load of the path plus ".unity3d" and stores the returned accessor. IsLoaded polls
 * that accessor. GetPrefabResource is valid only once the load is complete and takes the bundle's
 * main object as a GameObject. Unload disposes the accessor and forgets the path, and Load asserts
 * because only RequestLoad applies here.
 */
using System.Collections.Generic;
using UnityEngine;


public class NGUIResourceManager : NGUIResourceManagerBase
{
	class Resource
	{
		public string resourceFilename = null;
		/// <summary>
		/// Handle from App.assetManager.LoadDataAsync; its isLoaded and getMainObject are read
		/// later.
		/// </summary>
		public AssetAccessor asset = null;
		/// <summary>
		/// Set on each GetPrefabResource call, not at load time.
		/// </summary>
		public GameObject body = null;
	}
	
		
	Dictionary<string, Resource> resourceDic = null;


	public NGUIResourceManager()
	{
		resourceDic = new Dictionary<string, Resource>();
	}
	
	public override void RequestLoad(string path)
	{
		// Repeat requests for a tracked path do nothing; NGUIResource does the reference counting
		// before calling here.
		if (resourceDic.ContainsKey(path)) {
			return;
		}
		
		var item = new Resource();
		item.resourceFilename = path;
		resourceDic.Add(item.resourceFilename, item);
		// For example, "NGUI/Common/Money" requests "NGUI/Common/Money.unity3d".
		resourceDic[path].asset = App.assetManager.LoadDataAsync(path + ".unity3d", false);
		
		Debug.AssertMsg(resourceDic[path].asset != null, string.Format("LoadError {0}", path));
		
		NGUIResourceDebug.Log(string.Format("UILoad: {0}", path));
	}
	
	
	public override void Load(string path)
	{
		Debug.Assert(false);
	}


	public override void Unload(string path)
	{
		if (resourceDic.ContainsKey(path)) {
			if (DebugDefs.UI_LOAD_LOG_OUT) {
				UIDebug.StartTimeMeasure(0);
			}
			// The stored accessor field is passed by reference to Dispose.
			AssetAccessor.Dispose( ref resourceDic[path].asset );
			resourceDic.Remove(path);
			if (DebugDefs.UI_LOAD_LOG_OUT) {
				UIDebug.EndTimeMeasure("UIUnload: " + path, 0);
			}
			return;
		}
		
		Debug.AssertMsg(false, "Unload Error: {0}", path);
	}
	
	public override bool IsLoaded(string path)
	{
		bool isLoaded = false;
		
		if (resourceDic.ContainsKey(path)) {
			// An untracked path reads as false.
			isLoaded = resourceDic[path].asset.isLoaded;
		}
		
		return isLoaded;
	}


	public override GameObject GetPrefabResource(string path)
	{
		Resource resource = GetGUIPrefab(path);
		Debug.AssertMsg(resource != null, string.Format("not loaded: {0}", path));
		
		return resource.body;
	}
	
	Resource GetGUIPrefab(string filename)
	{
		if (resourceDic.ContainsKey(filename)) {
			Resource resource = resourceDic[filename];
			Debug.AssertMsg(resource.asset != null, "GetGUIPrefab error {0}", filename);
			Debug.AssertMsg(resource.asset.isLoaded, "GetGUIPrefab error {0}", filename);
			Debug.AssertMsg(resource.asset.getMainObject != null, "GetGUIPrefab error {0}", filename);
			// A main object that is not a GameObject gives null, which the next assert catches.
			resource.body = resource.asset.getMainObject as GameObject;
			Debug.AssertMsg(resource.body != null, "GetGUIPrefab error {0}", filename);
			return resource;
		}
		
		return null;
	}
	
	public bool IsExist(string filename)
	{
		bool isExist = false;
		
		if (resourceDic.ContainsKey(filename)) {
			isExist = true;
		}
		
		return isExist;
	}
}
