/*
 * Draws one textured quad over the full viewport. Start fills in four corner positions and UVs,
 * and every OnRenderObject replays them through immediate-mode GL.
 */
using UnityEngine;

public class drawGlTest : MonoBehaviour
{
	// 頂点配列
	private Vector3[] m_VtxArray;
	// UV種情報
	private Vector2[] m_UvArray;
	
	//-----------------------
	// テクスチャの指定
	//-----------------------
	public Material m_Mtl;
	
	//-----------------------
	// uv座標システム
	//-----------------------
	private Vector2 m_uvOffset	= Vector2.zero;


	// Use this for initialization
	public void Start()
	{
		// 頂点配列を４確保
		m_VtxArray			= new Vector3[4];
		
		// UV座標配列を４確保
		m_UvArray			= new Vector2[4];
		
		// 頂点データ設定
		m_VtxArray[0]		= new Vector3(0f,0f, 0f);
		// The corners run bottom-left, top-left, top-right, bottom-right, the order in which
		// GL.QUADS joins them.
		m_VtxArray[1]		= new Vector3(0f,1f, 0f);
		m_VtxArray[2]		= new Vector3(1f,1f, 0f);
		m_VtxArray[3]		= new Vector3(1f,0f, 0f);
		
		// UVデータ設定
		m_UvArray[0]		= new Vector2(0f, 0f);
		// Each UV equals its vertex position, so the texture spans the quad exactly once.
		m_UvArray[1]		= new Vector2(0f, 1f);
		m_UvArray[2]		= new Vector2(1f, 1f);
		m_UvArray[3]		= new Vector2(1f, 0f);
	}
	
	void OnRenderObject ()
	{
		DrawQuad();
	}

	private void DrawQuad()
	{
		// マテリアルを使うことを表明
		m_Mtl.SetPass(0);
		// GLブロック開始
		GL.PushMatrix();
		// 直交座標系で描画することを宣言
		GL.LoadOrtho();
		// 白色にしておきましょう
		GL.Color(Color.white);
		// 描画プリミティブ指定 四角形
		GL.Begin(GL.QUADS);

		// 四角形描画（ループ）
		for (int i = 0; i < 4; i++)
		{
			// Adding m_uvOffset shifts the sampling; an offset of (0.5, 0) would start halfway
			// across the texture.
			GL.TexCoord(m_UvArray[i] + m_uvOffset); // テクスチャ座標設定
			GL.Vertex(m_VtxArray[i]); // 頂点座標設定
		}
		
		// GL描画終了
		GL.End();
		// GLブロック終了
		GL.PopMatrix();
	}
}
