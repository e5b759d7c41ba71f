/*
 * Holds inspector references: the diactiveObjects array, a background MeshRenderer, a target
 * camera and a flag for 3D capture.
 */
using UnityEngine;

public class CaptureLayer : MonoBehaviour
{
	public GameObject[] diactiveObjects = new GameObject[0];
	public MeshRenderer bgRenderer;
	public Camera targetCamera;
	public bool capture3DFlag = false;

	void Start()
	{
	}

	public void Enable()
	{
	}

	public void Disable()
	{
	}

	void Update()
	{
	}
}
