using UnityEngine;

/// <summary>
/// What a navigation window points at: balloon or prompt, the kind of thing, the kind of object,
/// where it is, how near, whether its balloon may be chosen by a touch anywhere, and the map
/// event, map part or villager it is.
/// </summary>
public struct sNaviInfo
{
	public eNaviType type;
	public eNaviKind kind;
	public eNaviObj obj_type;
	public Vector3 pos;
	public int near_stat;
	public bool outside;
	public CSceneEventData edata;
	public CMapParts mparts;
	public int npc_id;
	public int counter;
	public string obj_name;
}
