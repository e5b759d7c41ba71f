/*
 * Records each capture target's layer at Start. Callers can then move whole target hierarchies to
 * another layer and back, and can hide targets by moving them far away. SetActiveTargets(false)
 * must come before SetActiveTargets(true), because restoring reads the positions saved by the hide
 * call.
 */
using UnityEngine;



public class CaptureInfo : MonoBehaviour
{

	public GameObject[] captureTarget = new GameObject[] { };
	private int[] captureLayer;
	private Vector3[] tempPos;

	void Start()
	{
		this.captureLayer = new int[this.captureTarget.Length];
		this.tempPos = new Vector3 [this.captureTarget.Length];
		for (int i = 0; i < this.captureTarget.Length; i++)
		{
			// Only the root's layer is recorded, and ResetCaptureLayer applies it to every
			// descendant as well.
			this.captureLayer[i] = this.captureTarget[i].layer;
		}
	}

	public int GetCaptureLayer(int layerNo)
	{
		return this.captureLayer[layerNo];
	}

	public void SetCaptureLayer(int layer)
	{
		for (int i = 0; i < this.captureTarget.Length; i++)
		{
			SetChangeLayer(this.captureTarget[i].transform, layer);
		}
	}

	public void ResetCaptureLayer()
	{
		for (int i = 0; i < this.captureTarget.Length; i++)
		{
			int resetLayer = GetCaptureLayer(i);
			SetChangeLayer(this.captureTarget[i].transform, resetLayer);
		}
	}

	private void SetChangeLayer(Transform tf, int layer)
	{
		tf.gameObject.layer = layer;
		if (tf.childCount > 0)
		{
			foreach (Transform child in tf)
			{
				SetChangeLayer(child.transform, layer);
			}
		}
	}

	public void SetActiveTargets(bool fg)
	{
		for (int i = 0; i < this.captureTarget.Length; i++)
		{
			if (fg)
			{
				this.captureTarget[i].transform.localPosition = this.tempPos[i];
			}
			else
			{
				this.tempPos[i] = this.captureTarget[i].transform.localPosition;
				// Hiding moves the target to local position (10000, 10000, 0) instead of
				// deactivating it.
				this.captureTarget[i].transform.localPosition = new Vector3(10000.0f, 10000.0f, 0.0f);
			}
		}
	}

}
