using UnityEngine;

public class drawDamageMeshTest : MonoBehaviour {

	public Mesh aMesh;
	public Material aMaterial;


	// Update is called once per frame
	void Update () {
		// Must be called every frame, since DrawMesh only queues the mesh for the current frame.
		Graphics.DrawMesh(aMesh,gameObject.transform.position,gameObject.transform.rotation , aMaterial, 0);
	}
}
