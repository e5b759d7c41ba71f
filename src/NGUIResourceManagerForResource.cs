/*
 * Synchronous loader for Resource paths. Load reads the prefab from a Resources folder
 * immediately, so IsLoaded is true as soon as the path is tracked. Unload drops the reference and
 * the entry, and RequestLoad asserts because only Load applies here.
 */
using System.Collections.Generic;
using UnityEngine;


public class NGUIResourceManagerForResource : NGUIResourceManagerBase
{
	class Resource
	{
		public string resourceFilename = null;
		public GameObject body = null;
	}
	
	Dictionary<string, Resource> resourceDic = null;
	
	public NGUIResourceManagerForResource()
	{
		resourceDic = new Dictionary<string, Resource>();
	}
	
	public override void RequestLoad(string path)
	{
		Debug.Assert(false);
	}
	
	public override void Load(string path)
	{
		if (resourceDic.ContainsKey(path)) {
			return;
		}
		
		var item = new Resource();
		item.resourceFilename = path;
		// The entry is added before the load, so a failed Resources.Load still reports loaded, and
		// GetPrefabResource then returns null.
		resourceDic.Add(item.resourceFilename, item);
		
		// prefab.
		item.body = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (item.body == null) {
			Debug.LogError(string.Format("Resources.Load Error: {0}", path));
		}
		
		NGUIResourceDebug.Log(string.Format("UILoad: {0}", path));
	}
	
	public override void Unload(string path)
	{
		if (resourceDic.ContainsKey(path)) {
			// Only the reference is cleared here; no Resources unload call is made.
			resourceDic[path].body = null;
			resourceDic.Remove(path);
			
			NGUIResourceDebug.Log(string.Format("UIUnload: {0}", path));
			return;
		}
		
		Debug.AssertMsg(false, "Unload Error: {0}", path);
	}
	
	public override bool IsLoaded(string path)
	{
		return resourceDic.ContainsKey(path);
	}

	public override GameObject GetPrefabResource(string path)
	{
		// GetGUIPrefab returns null for an untracked path, so the path must be loaded before this
		// is called.
		return GetGUIPrefab(path).body;
	}
	
	Resource GetGUIPrefab(string filename)
	{
		if (resourceDic.ContainsKey(filename)) {
			Resource res = resourceDic[filename];
			return res;
		}
		
		return null;
	}
	
	public bool IsExist(string filename)
	{
		bool ret = false;
		if (resourceDic.ContainsKey(filename)) {
			ret = true;
		}
		
		return ret;
	}	
}
