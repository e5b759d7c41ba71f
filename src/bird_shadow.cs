using UnityEngine;

/// <summary>
/// Each frame this bends the child mesh named grid to follow the ground under each of its vertices.
/// </summary>
public class bird_shadow : MonoBehaviour {

	Transform cached_transform;
	GameObject grid;
	public float height = 0.5f;
	// Use this for initialization
	void Start () {
		cached_transform = gameObject.transform;
		// Start throws if there is no child named grid.
		grid = transform.Find("grid").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// 地面の高さを取得
		float ground_height = FieldUtility.GetGroundHeight(transform.position, 2f);

		// 影の位置合わせ
		if (ground_height != float.NegativeInfinity) { // 高さの登録がある場合高さ合わせを行うと高さ合わせを行う

			float self_y = transform.position.y; // 自分のＹ座標

			float offset_y = self_y - ground_height;

			// グリッドのメッシュを取得
			Mesh mesh = grid.GetComponent<MeshFilter>().mesh;

			// グリッドの頂点情報を取得
			Vector3[] vertices = mesh.vertices;

			// メッシュのオフセットはローカル空間な為逆方向に変換
			Vector3 vTmp = new Vector3();

			// 全頂点に対し
			for (int i = 0; i < vertices.Length; i++){

				// ローカル空間→ワールド空間へ変換
				vTmp = cached_transform.TransformPoint(vertices[i]);

				// 地面の取得を行い
				float vGrHeight = FieldUtility.GetGroundHeight(vTmp, 2f);

				// グリッドはワールド座標で高さの登録がある場合メッシュをずらす
				if (vGrHeight != float.NegativeInfinity) {

					// Subtracting ground_height plus offset_y equals subtracting self_y, so the
					// vertex lands at local ground height; where no ground is found the vertex
					// keeps its y.
					vertices[i].y = vGrHeight - ground_height - offset_y;

					// メッシュに対し高さ調整を行う
					vertices[i].y += height;

				}

			}

			// メッシュに位置情報を反映
			mesh.vertices = vertices;
			mesh.RecalculateBounds();
		}
	}
}
