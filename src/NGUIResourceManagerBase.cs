/*
 * Common contract for the two UI asset loaders, so NGUIResource can choose one per path by
 * LoadType and call either the same way.
 */
using UnityEngine;

public abstract class NGUIResourceManagerBase : MonoBehaviour
{
	public abstract void RequestLoad(string path);
	public abstract void Load(string path);
	public abstract void Unload(string path);
	public abstract bool IsLoaded(string path);
	public abstract GameObject GetPrefabResource(string path);
}
