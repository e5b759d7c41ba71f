/*
 * Builds a five-vertex square mesh on the XZ plane. Start turns radius into a center point and
 * four corners and copies them into vertices. CreateMesh allocates the Mesh once, and Update
 * reloads its vertices, uv and triangles every frame while it exists. DeleteMesh only drops the
 * reference, so a later CreateMesh makes a fresh Mesh.
 */
using UnityEngine;

public class MeshSampleCreator : MonoBehaviour
{
	public float radius = 0.5f;

	private const int VERTEX_NUM = 5;

	private Mesh sampleMesh = null;

	/// <summary>
	/// The center gets the texture's middle and each corner a texture corner, index for index with
	/// originOffsets.
	/// </summary>
	private static readonly Vector2[] uvs = new Vector2[]
	{new Vector2(0.5f, 0.5f), new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1)};
	
	/// <summary>
	/// Four triangles fan out from center vertex 0 to each pair of adjacent corners.
	/// </summary>
	private static readonly int[] triangles = new int[]
	{0,2,1, 0,4,2, 0,3,4, 0,1,3};

	// （頂点配列確保）
	private Vector3[] vertices				= new Vector3[VERTEX_NUM];
	private Vector3[] originOffsets			= new Vector3[VERTEX_NUM];



	// Use this for initialization
	void Start ()
	{
		// 頂点オフセット
		float engine_offset_width = radius * 1.414f;
		// オフセット作成
		originOffsets[0] = new Vector3(0.0f, 0.0f, 0.0f);
		// With radius 0.5 the offset is 0.707, so the corners sit at (±0.707, 0, ±0.707).
		originOffsets[1] = new Vector3(-engine_offset_width, 0.0f, -engine_offset_width);
		originOffsets[2] = new Vector3(engine_offset_width, 0.0f, -engine_offset_width);
		originOffsets[3] = new Vector3(-engine_offset_width, 0.0f, engine_offset_width);
		originOffsets[4] = new Vector3(engine_offset_width, 0.0f, engine_offset_width);

		// 配列を初期化
		for (int i = 0; i < originOffsets.Length; i++)
		{
			this.vertices[i] = this.originOffsets[i];
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// メッシュデータがnull以外なら
		if (this.sampleMesh != null)
		{
			// メッシュデータ初期化
			this.sampleMesh.Clear();
			// Clear comes first so the new vertex array is never checked against old triangle
			// indices.
			this.sampleMesh.vertices = this.vertices;
			this.sampleMesh.uv = uvs;
			this.sampleMesh.triangles = triangles;
		}
	}
	
	// メッシュ生成
	public void CreateMesh()
	{
		// メッシュデータがnullなら
		if (this.sampleMesh == null)
		{
			// ヌル値なのでインスタンス化する
			this.sampleMesh = new Mesh();
			// メッシュ初期化
			this.sampleMesh.Clear();
			
			// メッシュデータに座標データを登録
			this.sampleMesh.vertices = this.vertices;
			// メッシュデータにUVデータを登録
			this.sampleMesh.uv = uvs;
			
			// メッシュデータに頂点をつなぐ順を登録
			this.sampleMesh.triangles = triangles;
		}
	}
	
	// メッシュ削除
	public void DeleteMesh()
	{
		// メッシュデータがヌル値以外なら
		if(this.sampleMesh != null)
		{
			// ヌル値を渡してGCさせる
			this.sampleMesh = null;
		}
	}
}
