using UnityEngine;

/// <summary>
/// A function point of a map: a named place where the player can do something (open a door or a
/// chest, climb a ladder), its transform, its event, the map part it belongs to and whether it
/// is on.
/// </summary>
public class CFuncPoint : CppClass
{
	public string name = string.Empty;
	public Vector3 position;
	public Vector3 rotation;
	public Vector3 scale = Vector3.one;
	public CFuncEventData event_data = new CFuncEventData();
	public int parts_id = -1;
	public bool on_flg = true;

	public Vector3 GetPosition()
	{
		return position;
	}

	public Vector3 GetRotation()
	{
		return rotation;
	}

	public Vector3 GetScale()
	{
		return scale;
	}
}
