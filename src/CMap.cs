// Plain stand-in for the game's map (a loaded field or dungeon map of the original engine): it keeps its number, its parts, its foot sound and its light; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A map of the scene: its number, the parts placed on it (doors, chests, barriers, the battle's
/// map objects), the foot sound walking on it makes and its light. Like a C++ pointer, a reference
/// converts to bool.
/// </summary>
public class CMap
{
	public int mapNo = -1;
	public List<CMapParts> parts = new List<CMapParts>();
	public int defFootID = -1;
	public CMapLightingInfo lightInfo = new CMapLightingInfo();

	int animeFrame;
	float stepFrame;

	public static implicit operator bool(CMap map)
	{
		return !ReferenceEquals(map, null);
	}

	/// <summary>The foot sound number of the map's ground.</summary>
	public int GetDefFootID()
	{
		return defFootID;
	}

	/// <summary>The part with this id; null when the map has none.</summary>
	public CMapParts GetPlaceParts(int parts_id)
	{
		foreach (CMapParts p in parts) {
			if (p.GetPartsID() == parts_id) {
				return p;
			}
		}
		return null;
	}

	/// <summary>The part with this name; null when the map has none.</summary>
	public CMapParts SearchParts(string name)
	{
		foreach (CMapParts p in parts) {
			if (p.name == name) {
				return p;
			}
		}
		return null;
	}

	public void GetLightInfo(ref CMapLightingInfo info)
	{
		info.CopyFrom(lightInfo);
	}

	/// <summary>Moves the map's object animations (water, trees) on by one frame.</summary>
	public void AnimeStep(CObjAnimeEnv env)
	{
		animeFrame++;
	}

	/// <summary>Moves the map's motions on by rate frames.</summary>
	public void Step(float rate)
	{
		stepFrame += rate;
		foreach (CMapParts p in parts) {
			p.Step(rate);
		}
	}

	/// <summary>Chooses what to draw seen from look_pos (nothing is drawn here).</summary>
	public void PreDraw(Vector3 look_pos)
	{
	}

	public void Draw()
	{
	}
}
