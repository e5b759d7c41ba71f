/*
 * Draws a flat five-vertex shadow mesh that follows a target's x and z at the parent's height plus
 * an offset. When height adjustment is on, each CanUpdate call lets the next five LateUpdates each
 * probe the ground under one vertex in turn and lift that vertex to match. Two meshes alternate,
 * so each change hands the filter a different mesh than the one it last drew.
 */
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
    private const int VERTEX_NUM = 5;
    public Material material;
    public float height = 0;     //高さ調整用
    public bool transformation = false; //高さ調整出来るか否か

    /// <summary>
    /// Incremented before use, so probing starts with vertex 1 and runs 1, 2, 3, 4, 0.
    /// </summary>
    private int vertexToTest = 0; //頂点のうち一つを順番に選んで処理をなるべく軽くする
	
	public Transform targetObj; // 親オブジェクト

    Transform cached_transform;
    Mesh meshA;
    Mesh meshB;
    bool meshFlip;
    MeshFilter meshFilter;
    public float radius = 0.5f;
	private int canUpdateNum = 0;
	
	private Vector3[] vertices = new Vector3[VERTEX_NUM];
	private Vector3[] originOffsets = new Vector3[VERTEX_NUM];
	
	private static readonly Vector2[] uvs = new Vector2[]{
		new Vector2(0.5f, 0.5f),
        new Vector2(0, 0),
        new Vector2(1, 0),
        new Vector2(0, 1),
        new Vector2(1, 1),
	};
	
	/// <summary>
	/// Four triangles fan out from centre vertex 0 to each pair of corners, covering the square.
	/// </summary>
	private static readonly int[] triangles = new int[]{
		0, 2, 1,
		0, 4, 2,
		0, 3, 4,
		0, 1, 3
	};

	// メッシュの更新を許可する
	public void CanUpdate()
	{
		// Allows one probe per vertex, five in all.
		canUpdateNum = originOffsets.Length;
	}	
	
    private void Awake()
    {
        meshFilter = gameObject.AddComponent<MeshFilter>();
        Renderer r = gameObject.AddComponent<MeshRenderer>();
        r.material = material;
    }

    // Use this for initialization
    void Start()
    {		
        cached_transform = gameObject.transform;

        // 追従対象がいる場合
        if (targetObj != null)
        {
            // Ｘ、Ｚは、半径から計算する。
			float rXZ = radius * 1.414f; // 半径rの値から、√２を乗じて辺の最大値を計算する

			// Corners sit radius times about root 2 out on each axis, so radius 0.5 puts them at
			// plus or minus 0.707.
			originOffsets[0] = new Vector3(0, 0, 0);
			originOffsets[1] = new Vector3(-rXZ, 0, -rXZ);
			originOffsets[2] = new Vector3( rXZ, 0, -rXZ);
			originOffsets[3] = new Vector3(-rXZ, 0,  rXZ);
			originOffsets[4] = new Vector3( rXZ, 0,  rXZ);
			
			originOffsets.CopyTo (vertices, 0);
	
            GenerateShadowMesh(ref meshA);
            GenerateShadowMesh(ref meshB);

            UpdateMesh();
        }
    }

    void GenerateShadowMesh(ref Mesh mesh)
    {
        if (mesh == null)
        {
            mesh = new Mesh();
        }

        mesh.Clear();
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
    }
	
	void UpdateMesh ()
	{
		// meshFlip starts false, so the first call fills meshB, the next meshA, and so on.
		Mesh mesh = meshFlip ? meshA : meshB;
		mesh.vertices = vertices;
		mesh.RecalculateBounds ();
		meshFilter.mesh = mesh;
		
		meshFlip = ! meshFlip;
	}
	
	void LateUpdate()
	{
		// 追従対象がいる場合
		if (targetObj != null)
		{
			// 親の位置を取得する。
			if (transform != null && transform.parent != null)
	        {
	            // Ｘ、Ｚ位置の取得
	            float parent_y = transform.parent.position.y;
	            // X and z come from the target and y from the parent plus height, and the rotation
	            // is then zeroed so the vertex offsets stay on world axes.
	            Vector3 pos = targetObj.position;
	
	            // Ｙ位置設定
	            pos.y = parent_y + height;
	
	            // 位置設定
	            cached_transform.position = pos;
				
				// 向き初期化
	            cached_transform.eulerAngles = Vector3.zero;
	        }

			// 高さ調整出来て、更新可能な場合
			if (transformation && canUpdateNum > 0)
			{
				vertexToTest ++;
				
				if(vertexToTest >= originOffsets.Length) vertexToTest = 0;
				
				Vector3 targetPos = targetObj.position + originOffsets [vertexToTest];
				
				float ground_height = FieldUtility.GetGroundHeight(targetPos, 2f); // 実際にプレイヤーや場地がいる位置に対して接地判定を行う
				
				// ※算出した接地判定は、補正により実際にプレイヤーが立つオフセット分 高く返されるので注意。画印地高さと影が表示する高さは異なる
				if (ground_height != float.NegativeInfinity) {
					
					// 取得した位置はワールド座標なので、プレイヤーと親のＹ座標の難のオフセットは符号を逆にすべし
					ground_height = ground_height - targetObj.position.y + height;
				}
				else { ground_height = height; } // ※高さ登録が無い所は、かっこうだけはつくように
				
				// 影の高さが場合によって変わったら再描画
				if (vertices[vertexToTest].y - 0.01f > ground_height || vertices[vertexToTest].y + 0.01f < ground_height) {
					// The height is stored relative to the target's y plus height, or is just
					// height where no ground is found, and it is rewritten only when it differs by
					// more than 0.01, which keeps small ground noise from rebuilding the mesh.
					vertices[vertexToTest].y = ground_height;
					UpdateMesh();
				}
				
				// The counter drops on every probe, whether or not the vertex moved.
				canUpdateNum--;
			}
		}
	}
}
