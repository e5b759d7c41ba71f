/*
 * Keeps one scene's set of sound-effect AudioSources and registers itself with SePlayer under its
 * holderId. Start turns each assigned prefab into a child instance, and OnDestroy removes the
 * registration.
 */
using System;
using UnityEngine;

[AddComponentMenu("touch/Sound/SeHolder")]
public class SeHolder : MonoBehaviour
{
	public SeHolder()
	{
	}

	private void Start()
	{
		for (int i = 0; i < this.audioSources.Length; i++)
		{
			if (this.audioSources[i] != null)
			{
				// Each entry is replaced by its clone, so from here on the array holds scene
				// objects rather than the assigned originals.
				this.audioSources[i] = (UnityEngine.Object.Instantiate(this.audioSources[i]) as AudioSource);
				this.audioSources[i].transform.parent = base.transform;
			}
		}
		if (SePlayer.SetSeHolder(this.holderId, this))
		{
		}
	}

	private void OnDestroy()
	{
		if (SePlayer.RemoveSeHolder(this.holderId, this))
		{
		}
	}

	public AudioSource GetSe(SePlayer.SeId id)
	{
		int num = (int)id;
		// The effect ID is used as an array index. IDs out of range, and empty entries, both give
		// null.
		return (0 > num || num >= this.audioSources.Length) ? null : this.audioSources[num];
	}

	public SePlayer.HolderId holderId;

	public AudioSource[] audioSources;
}
