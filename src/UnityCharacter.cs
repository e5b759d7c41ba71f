using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The Unity object of a character: it loads the model and motion bundles it is asked for, puts
/// the model under itself and the motions into its Animation once they are loaded, and after every
/// update follows the character's pose. UnityMain keeps one BuildData per object.
/// </summary>
public class UnityCharacter : MonoBehaviour
{
	/// <summary>
	/// UnityMain's entry for one character object: Loading while bundles are still coming,
	/// Update once all is built, None after Reset.
	/// </summary>
	public class BuildData
	{
		public enum State
		{
			None,
			Loading,
			Update,
		}

		public State state = State.None;
		public UnityCharacter controller;

		/// <summary>Destroys the character's object (releasing its bundles) and empties the entry.</summary>
		public void Reset()
		{
			if (controller) {
				Object.Destroy(controller.gameObject);
			}
			controller = null;
			state = State.None;
		}
	}

	/// <summary>One motion bundle of a motion set.</summary>
	class Motion
	{
		public int dataID;
		public AssetAccessor accessor;
		/// <summary>The clips added from the bundle; null until it is loaded.</summary>
		public AnimationClip[] clips;
	}

	/// <summary>The character this object shows.</summary>
	public CCharacter chara { get; private set; }
	/// <summary>This object's entry in UnityMain (for RemoveList).</summary>
	public BuildData buildData { get; private set; }

	AssetAccessor bodyAccessor = null;
	GameObject body = null;
	List<Motion> motions = new List<Motion>();

	/// <summary>
	/// Makes the object of a character under parent, named after the model the info asks for; it
	/// starts in Loading and builds as LoadBody and LoadAddMotion ask.
	/// </summary>
	public static BuildData Build(LoadChrInfo info, Transform parent, CCharacter chara)
	{
		string name = info.unity.IsFlag(LoadChrInfo.Unity.Flag.Model) ? Path.GetFileNameWithoutExtension(info.unity.model) : "chara";
		return Create(name, parent, chara);
	}

	static BuildData Create(string name, Transform parent, CCharacter chara)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// The motions play on the character's root.
		go.AddComponent<Animation>();
		UnityCharacter uc = go.AddComponent<UnityCharacter>();
		uc.chara = chara;

		BuildData data = new BuildData();
		data.controller = uc;
		data.state = BuildData.State.Loading;
		uc.buildData = data;
		return data;
	}

	/// <summary>Starts loading the model; a model already there is replaced.</summary>
	public void LoadBody(LoadChrInfo info)
	{
		if (body != null) {
			Object.Destroy(body);
			body = null;
		}
		AssetAccessor.Dispose(ref bodyAccessor);
		bodyAccessor = App.assetManager.LoadDataAsync(info.unity.model, false);
		buildData.state = BuildData.State.Loading;
	}

	/// <summary>
	/// Starts loading the info's motions as motion set data_id; a set loaded before under the same
	/// id is replaced.
	/// </summary>
	public void LoadAddMotion(LoadChrInfo info, int data_id)
	{
		RemoveMotion(data_id);
		for (int i = 0; i < info.unity.GetMotionCount(); i++) {
			// A bundle the asset list does not have gives no accessor.
			AssetAccessor accessor = App.assetManager.LoadDataAsync(info.unity.motions[i], false);
			if (accessor != null) {
				Motion m = new Motion();
				m.dataID = data_id;
				m.accessor = accessor;
				motions.Add(m);
			}
		}
		buildData.state = BuildData.State.Loading;
	}

	void RemoveMotion(int data_id)
	{
		for (int i = motions.Count - 1; i >= 0; --i) {
			Motion m = motions[i];
			if (m.dataID != data_id) {
				continue;
			}
			if (m.clips != null) {
				foreach (AnimationClip clip in m.clips) {
					animation.RemoveClip(clip.name);
				}
			}
			AssetAccessor.Dispose(ref m.accessor);
			motions.RemoveAt(i);
		}
	}

	/// <summary>
	/// Puts in what has loaded: the model under this object, the motions into its Animation. The
	/// entry moves to Update once nothing is left to load.
	/// </summary>
	public void BuildUpdate()
	{
		bool loading = false;

		if (bodyAccessor != null && body == null) {
			if (bodyAccessor.isLoaded) {
				body = Object.Instantiate(bodyAccessor.getMainObject) as GameObject;
				body.transform.parent = transform;
				body.transform.localPosition = Vector3.zero;
				body.transform.localRotation = Quaternion.identity;
			} else {
				loading = true;
			}
		}

		foreach (Motion m in motions) {
			if (m.clips != null) {
				continue;
			}
			if (!m.accessor.isLoaded) {
				loading = true;
				continue;
			}
			m.clips = m.accessor.getAnimationClips();
			foreach (AnimationClip clip in m.clips) {
				animation.AddClip(clip, clip.name);
			}
		}

		buildData.state = loading ? BuildData.State.Loading : BuildData.State.Update;
	}

	/// <summary>After the game's update: the object takes the character's pose.</summary>
	public void PostUpdate()
	{
		transform.position = Conversion.DQ8ToUnityPos(chara.GetPosition());
		transform.eulerAngles = Conversion.DQ8ToUnityRot(chara.GetRotation());
	}

	/// <summary>
	/// Makes another object for dest_chr from the same bundles as this one (src_chr's), under
	/// parent; it builds in the next updates like a new character. The caller sets
	/// dest_chr.unityCharacter if it wants it.
	/// </summary>
	public BuildData Clone(CCharacter dest_chr, CCharacter src_chr, Transform parent)
	{
		Debug.Assert(src_chr.unityCharacter == this);

		BuildData data = Create(gameObject.name, parent, dest_chr);
		UnityCharacter uc = data.controller;
		if (bodyAccessor != null) {
			uc.bodyAccessor = bodyAccessor.CopyAccessor();
		}
		foreach (Motion m in motions) {
			Motion copy = new Motion();
			copy.dataID = m.dataID;
			copy.accessor = m.accessor.CopyAccessor();
			uc.motions.Add(copy);
		}
		return data;
	}

	void OnDestroy()
	{
		AssetAccessor.Dispose(ref bodyAccessor);
		foreach (Motion m in motions) {
			AssetAccessor.Dispose(ref m.accessor);
		}
		motions.Clear();
	}

	/// <summary>True while the character's object is shown.</summary>
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
}
