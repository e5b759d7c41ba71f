using UnityEngine;

/// <summary>
/// A part placed on a map (a door, a chest, a barrier...): its id, its name in the map's resource
/// bundle, its pose in game units (rotation in radians), whether it shows, and the Unity object a
/// map made for it (UnityMap.AddAndAttachParts).
/// </summary>
public class CMapParts
{
	public int partsID;
	public string name = string.Empty;
	public GameObject unityObject;

	Vector3 position = Vector3.zero;
	Vector3 rotation = Vector3.zero;
	bool show = true;

	public string GetPartsName()
	{
		return name;
	}

	public int GetPartsID()
	{
		return partsID;
	}

	public Vector3 GetPosition()
	{
		return position;
	}

	public void SetPosition(float x, float y, float z)
	{
		position = new Vector3(x, y, z);
	}

	public Vector3 GetRotation()
	{
		return rotation;
	}

	public void SetRotation(float x, float y, float z)
	{
		rotation = new Vector3(x, y, z);
	}

	public void Show(bool is_on)
	{
		show = is_on;
	}

	public bool IsShow()
	{
		return show;
	}

	/// <summary>The part's pieces (its models).</summary>
	public System.Collections.Generic.List<CMapPiece> pieces = new System.Collections.Generic.List<CMapPiece>();

	mgCFrame referenceFrame;

	/// <summary>The piece with this name; null when the part has none.</summary>
	public CMapPiece SearchPiece(string pieceName)
	{
		foreach (CMapPiece p in pieces) {
			if (p.name == pieceName) {
				return p;
			}
		}
		return null;
	}

	/// <summary>Attaches the part to a model frame: it then moves with that frame.</summary>
	public void SetReference(mgCFrame frame)
	{
		referenceFrame = frame;
	}

	public mgCFrame GetReference()
	{
		return referenceFrame;
	}

	/// <summary>Moves the pieces' motions on by rate frames.</summary>
	public void Step(float rate)
	{
		foreach (CMapPiece p in pieces) {
			p.Step(rate);
		}
	}
}
