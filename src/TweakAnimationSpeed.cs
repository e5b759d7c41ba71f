/*
 * Sets the playback speed of the listed clips on this object's Animation component, once at Start
 * and, when runtimeUpdate is set, every Update, including in edit mode.
 */
using UnityEngine;
using System;

[ExecuteInEditMode()]
[AddComponentMenu("touch/Common/TweakAnimationSpeed")]
public class TweakAnimationSpeed : MonoBehaviour {
	[Serializable]
	public class Setting
	{
		public AnimationClip clip;
		public float speed;
	}

	/**
	 * Do update in editmode
	 */
	public bool runtimeUpdate;

	/**
	 * Animation speed settings
	 */
	public Setting[] animSettings;

	private void Start ()
	{
		ApplyAnimSpeed();
		// Disabling the component stops Update from running when runtimeUpdate is false.
		enabled = runtimeUpdate;
	}

	private void Update ()
	{
		if(runtimeUpdate)
			ApplyAnimSpeed();
	}

	private void ApplyAnimSpeed ()
	{
		if(animSettings == null)
			return;

		foreach(Setting setting in animSettings) {
			if(setting.clip) {
				// Clips are looked up in the Animation by name.
				animation[setting.clip.name].speed = setting.speed;
			}
		}
	}
}
