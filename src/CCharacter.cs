using UnityEngine;

/// <summary>
/// A character of the game's scene: its pose in game units (rotation in radians) and the Unity
/// object that shows it (UnityMain.CharaModelLoadModel sets it). Like a C++ pointer, a reference
/// converts to bool (true when set).
/// </summary>
public class CCharacter
{
	public UnityCharacter unityCharacter;

	Vector3 position = Vector3.zero;
	Vector3 rotation = Vector3.zero;

	/// <summary>The root of the character's Unity object; null while it has none.</summary>
	public Transform unityRoot {
		get {
			return unityCharacter ? unityCharacter.transform : null;
		}
	}

	/// <summary>The texture animation running on the character's model (the mouth while it talks).</summary>
	public string texAnime;

	public void TexAnimeOn(string name)
	{
		texAnime = name;
	}

	public void TexAnimeOff(string name)
	{
		if (texAnime == name) {
			texAnime = null;
		}
	}

	public Vector3 GetPosition()
	{
		return position;
	}

	public void SetPosition(Vector3 pos)
	{
		position = pos;
	}

	public Vector3 GetRotation()
	{
		return rotation;
	}

	public void SetRotation(Vector3 rot)
	{
		rotation = rot;
	}

	public void SetRotation(float x, float y, float z)
	{
		rotation = new Vector3(x, y, z);
	}

	public static implicit operator bool(CCharacter chara)
	{
		return !ReferenceEquals(chara, null);
	}
}
