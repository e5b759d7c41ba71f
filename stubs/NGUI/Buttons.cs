// Small replacement for the NGUI library: button helpers and NGUITools, with this game's sound hooks.
using System;
using UnityEngine;
using AnimationOrTween;

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f, pitch = 1f;
	/// <summary>This game's addition: the system sound this button plays.</summary>
	public SystemSeCall.SystemSeId seId;

	static Action<UIButtonSound> s_play;
	/// <summary>This game's addition: the game plays the button's sound through this method.</summary>
	public static void SetPlaySoundMethod(Action<UIButtonSound> method) { s_play = method; }

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && (trigger == Trigger.OnPress || trigger == Trigger.OnPressTrue)) || (!isPressed && trigger == Trigger.OnPressFalse))) Play();
	}
	void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(); }
	/// <summary>
	/// Plays nothing itself: the sound comes only from the method passed to SetPlaySoundMethod, so
	/// with none set the button is silent and audioClip, volume and pitch go unused here, unlike
	/// NGUI, which plays audioClip at that volume and pitch.
	/// </summary>
	void Play() { if (s_play != null) s_play(this); }
}

public class UIPopupList : MonoBehaviour
{
	static Action<SystemSeCall.SystemSeId> s_play;
	/// <summary>This game's addition: the game plays the list's sounds through this method (it takes a system sound id).</summary>
	public static void SetPlaySoundMethod(Action<SystemSeCall.SystemSeId> method) { s_play = method; }
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	/// <summary>
	/// Only press and click triggers send here; hover, select and double-click triggers never send,
	/// unlike NGUI's UIButtonMessage, which handles those too.
	/// </summary>
	void OnPress(bool isPressed) { if (enabled && ((isPressed && trigger == Trigger.OnPress) || (isPressed && trigger == Trigger.OnPressTrue) || (!isPressed && trigger == Trigger.OnPressFalse))) Send(); }
	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		if (includeChildren) t.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return c != null && c.enabled; }
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			if (target != null) target.spriteName = value ? normalSprite : (disabledSprite ?? normalSprite);
		}
	}
	void OnPress(bool pressed) { if (target != null && enabled) target.spriteName = pressed ? pressedSprite : normalSprite; }
	/// <summary>This game's addition: shows the normal sprite (after the sprite names changed).</summary>
	public void SetNormalSprite() { if (target != null) target.spriteName = normalSprite; }
}

public static class NGUITools
{
	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		// Always uses Object.Destroy, even outside play mode, where NGUI destroys immediately
		// instead.
		UnityEngine.Object.Destroy(obj);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform t in go.transform) SetLayer(t.gameObject, layer);
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity; go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite s = AddChild<UISprite>(go);
		s.atlas = atlas;
		s.spriteName = spriteName;
		return s;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}
