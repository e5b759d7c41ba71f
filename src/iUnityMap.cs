/*
 * Declares the contract for a map object: its type and name, setup, the per-frame update and
 * drawing of map parts, staged loading with a state and a built flag, and instancing.
 */
using UnityEngine;

public interface iUnityMap
{
	UnityMapType mapType { get; }
	string mapName { get; }
	void Init(int id);
	void InitBlock(FLD_BLOCK_DATA fb);
	void InitWorld(Vector3 pos);
	void PostUpdate();
	void Draw(CMapParts[] mapparts, int num);
	void managerDelete();
	bool IsBuilt { get; }
	UnityMapLoadState state { get; }
	void LoadStart();
	void LoadUpdate();
	void StartInstance();
	void DoneInstance(MapSource source, bool destroy);
	bool CanDoneInstance();
	void AddAndAttachParts(CMapParts mapparts);
	Transform GetTransform();
	void RegistPlaceTree();
	void SetTreeForceLOD(int index = -1);
}
