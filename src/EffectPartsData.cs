using UnityEngine;

/// <summary>
/// One sleep-status effect instance: 12 particle slots stepped by Step and drawn by Draw as
/// immediate-mode GL quads.
/// </summary>
public class EffectPartsData
{
	// 原稿基準サイズ幅 pixels
	private float _calc_base_width = 196f;
	// 原稿基準サイズ高さ pixels
	private float _calc_base_height = 128f;
	
	//-----------------------
	// テクスチャ準備
	//-----------------------
	private Material m_Mtl;

	//-----------------------
	// Please Setting...
	//-----------------------
	public Camera m_cam;

	// on/off フラグ
	public bool m_drawflag;
	//! フェードフラグ　０，None 終了フラグ　1 フェードイン　2 フェードアウト
	public sbyte m_fadeflag;

	//! ステータスエフェクトタイプ
	public STATUS_EFF m_type;

	//! アルファ
	public int m_alpha;

	//! カウンタ
	public int m_count;

	//! 発生間隔カウンタ
	private int m_generate_wait_cnt;

	//! 頂点配列
	private Vector3[] m_VtxArray = new Vector3[4];

	//! UV種情報
	private Vector2[] m_UvArray = new Vector2[4];
	
	//! 要素パラメータ
	public ClassList<STATUS_EFFECT_PARAM> m_param = new ClassList<STATUS_EFFECT_PARAM>(12, true);
	public Vector3 m_pos = new Vector3();
	
	public EffectPartsData()
	{
		
	}
	
	public void SetMaterial(Material mtl)
	{
		m_Mtl = mtl;
	}
	
	/// <summary>
	/// ＰＳ２座標系からUnityのGL座標に変換
	/// </summary>
	/// <param name="vtx">変換後の座標 ref渡し</param>
	/// <param name="x">変換前のx座標</param>
	/// <param name="y">変換前のy座標</param>
	public void CalcSpritePosPS2toUnity(out Vector3 vtx, float x, float y)
	{
		// Divides by the 196x128 base size, so (98, 64) maps to (0.5, 0.5) in the 0..1 space set
		// up by GL.LoadOrtho.
		Vector3 calcVtx	= new Vector3();
		
		calcVtx.x = x / _calc_base_width;
		calcVtx.y = y / _calc_base_height;

		// 最終的なUnityワールド座標のx,yを返す
		vtx = calcVtx;
	}
	
	/// <summary>
	/// ＰＳ２座標系からUnityテクスチャ空間に変換 ref渡し
	/// 
	/// </summary>
	/// <param name="vtx">変換後の座標</param>
	/// <param name="x">変換前のx座標</param>
	/// <param name="y">変換前のy座標</param>
	/// <param name="max_w">テクスチャ最大幅(128 or 256)</param>
	/// <param name="max_h">テクスチャ最大高さ(128 or 256)</param>
	public void CalcSpriteUVPS2toUnity(out Vector2 vtx, float x, float y, float max_w, float max_h)
	{
		// A 128-wide texture turns x=32 into 0.25; max_w or max_h of zero gives infinity.
		vtx.x = x * (1f / max_w);
		vtx.y = y * (1f / max_h);
	}

	/// <summary>
	/// 頂点計算補強
	/// 画面に対して正方形になるようにする
	/// </summary>
	/// <param name="width">変換前のx 幅</param>
	/// <returns>高さ</returns>
	public float CalcGLSquareHeight(float width)
	{
		// On a 1920x1080 screen, a width of 0.1 gives a height of 0.05625, so the quad looks
		// square on screen.
		float _ratio = (float)Screen.height / Screen.width;
		return width * _ratio;
	}
	
	/// <summary>
	/// 頂点計算補強
	/// 画面に対して正方形になるようにする
	/// </summary>
	/// <param name="height">変換前のy 高さ</param>
	/// <returns>x幅</returns>
	public float CalcGLSquareWidth(float height)
	{
		float _ratio = (float)Screen.width / Screen.height;
		return height * _ratio;
	}

	/// <summary>
	/// グラフィックス演算
	/// </summary>
	public void Step()
	{
		// パラメータ
		STATUS_EFFECT_PARAM _ptr = null;
		// ループ用
		int i = 0;
		// 振幅加算値
		float _add_amp = 0.1f;
		// 拡大加算値
		float _add_scale = 0.01f;

		// Only SLEEP is animated; every other type leaves the particles untouched.
		switch (m_type)
		{
		// ステータスエフェクトタイプ
		case STATUS_EFF.SLEEP:
			// 発生間隔カウンタ
			if (m_generate_wait_cnt-- < 0)
			{
				// パラメータ配列をループ
				for (i = 0; i < 12; i++)// 12固定
				{
					// The post-decrement means the wait counter reaches -1 before a spawn, so the
					// gap is one frame longer than the stored value.
					_ptr = m_param[i];
					// ライフカウンタか描画輝度が残っていたら（＝使用中）
					if (_ptr.m_life_count > 0 || _ptr.m_alpha > 0)
						continue;
					
					// 位置が発生位置に
					_ptr.m_pos.x = m_pos.x;
					_ptr.m_pos.y = m_pos.y;
					_ptr.m_pos.z = m_pos.z;
					// スプライトの振幅を0.2f - 0.3fでランダムに再設定
					_ptr.m_amplitude = 0.2f + 0.1f * mg_calc.mgRnd();
					// ライフカウンタ 設定
					_ptr.m_life_count = (short)TestStrangeStatusStatic.DebutEnableTimer;
					// This overwrites the random amplitude set just above, so every spawned
					// particle starts at 2.
					_ptr.m_amplitude =  2f;
					// 表示輝度初期値設定
					_ptr.m_alpha = 128;
					// 拡大係数初期値設定
					_ptr.m_scale = 0f;
					
					// At most one particle spawns per interval; if all 12 are busy, nothing spawns
					// and the wait counter is still reset.
					break;
				}
				// 発生間隔カウンタ = 適当な値(40 ～ 25)
				m_generate_wait_cnt		= 40 - (int)(mg_calc.mgRnd() * 15f);
			}
			
			// パラメータ配列をループ
			for (i = 0; i < 12; i++)// 12固定
			{
				_ptr = m_param[i];
					
				if (_ptr == null)
					continue;
				
				// ライフカウンタが正常数なら
				if (0 < _ptr.m_life_count)
				{
					// ライフカウンタをデクリメントしていく
					_ptr.m_life_count--;
				}
				// ライフカウンタが０以下なら
				else
				{
					// 描画輝度が正常値なら 最期辺りのフェードアウト処理
					if (_ptr.m_alpha > 0)
					{
						// 描画輝度をデクリメント
						_ptr.m_alpha -= 6;
						// Alpha falls by 6 per frame from 128, so it reaches 0 after 22 frames
						// once the life counter has run out.
						if (_ptr.m_alpha < 0)
							_ptr.m_alpha = 0;
					}
					// ライフカウンタ０，描画輝度が０以下なら
					else
						// そもそもエフェクト終わっとるわな
						continue;
				}

                // X is advanced twice per frame; the second step grows with the distance from the
                // spawn point, so the drift speeds up.
                _ptr.m_pos.x += 0.1f;
                // 0.10471976 rad is 6 degrees, so the sway repeats every 60 frames.
                _ptr.m_angle = mg_calc.mgAngleLimit(_ptr.m_angle + 0.10471976f);
                // 移動計算
                _ptr.m_pos.x += 0.15f + (_ptr.m_pos.x - m_pos.x)*0.02f;
                _ptr.m_rotate += 0.34f;
                _ptr.m_pos.y += 0.2f;
                _ptr.m_amplitude += _add_amp;
                _ptr.m_scale += _add_scale;
			}
			break;

		case STATUS_EFF.POISON:
			/// 実装予定はない
			break;
		
		case STATUS_EFF.PARALYZE:
			/// 実装予定はない
			break;
			
		case STATUS_EFF.CONFUSE:
			/// 実装予定はない
			break;
			
		case STATUS_EFF.UTTORI:
			/// 実装予定はない
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// 描画
	/// </summary>
	public void Draw()
	{
		if (m_Mtl == null)
			return;
		
		// カメラがない
		if (m_cam == null)
			return;
		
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


		// パラメータ
		STATUS_EFFECT_PARAM _ptr	= null;
		// ループ用
		int _i						= 0;
		// ステータスエフェクトタイプ
		switch (m_type)
		{
		case STATUS_EFF.SLEEP:
			// パラメータ配列をループ
			for (_i = 0; _i < 12; _i++)//12固定
			{
				// パラメータ
				_ptr = m_param[_i];
				if (_ptr == null)
					continue;
				// ライフカウンタが０以下 AND 描画輝度が０以下
				if (_ptr.m_life_count <= 0 && _ptr.m_alpha <= 0)
					continue;
				
				//// 輝度情報の設定
				float _col_alpha = _ptr.m_alpha / 128f;
				GL.Color(new Color(1f, 1f, 1f, _col_alpha));
                // Despite the name, this is a sine offset: it sways the quad sideways by the
                // amplitude.
                float _cos = _ptr.m_amplitude * Conversion.sinf(_ptr.m_angle);
				
				
				// 頂点位置情報を直交座標系に変換
				for (int i = 0; i < 4; i++)
				{
					// All four corners start at the same point; the offsets below open them into a
					// 0.05 quad grown by scale.
					CalcSpritePosPS2toUnity(out m_VtxArray[i], _ptr.m_pos.x + _cos, _ptr.m_pos.y);
				}
				

				// 一回加算
				float _width = 0.05f;
				// 一回加算
				float _height = 0.05f;
				// 位置補正相対UP
				m_VtxArray[1].y += _height;
				// 位置補正相対RIGHT
				m_VtxArray[2].x += _width;
				// 位置補正相対RIGHT,UP
				m_VtxArray[2].y += _height;
				// 位置補正相対UP
				m_VtxArray[3].x += _width;

				
				// 位置補正DOWN
				m_VtxArray[0].x -= (_width / 2) * _ptr.m_scale;
				// 位置補正DOWN
				m_VtxArray[0].y -= (_height / 2) * _ptr.m_scale;
				// 位置補正DOWN
				m_VtxArray[1].x -= (_width / 2) * _ptr.m_scale;
				// 位置補正DOWN
				m_VtxArray[1].y += (_height / 2) * _ptr.m_scale;
				// 位置補正DOWN
				m_VtxArray[2].x += (_width / 2) * _ptr.m_scale;
				// 位置補正DOWN
				m_VtxArray[2].y += (_height / 2) * _ptr.m_scale;
				// 位置補正DOWN
				m_VtxArray[3].x += (_width / 2) * _ptr.m_scale;
				// 位置補正DOWN
				m_VtxArray[3].y -= (_height / 2) * _ptr.m_scale;
				

				// UVデータ算出
				CalcSpriteUVPS2toUnity(out m_UvArray[0],  0,   64, 128, 128);
				// The UVs pick the 32x32 cell at (0,64) on a 128 texture, i.e. u 0..0.25 and v
				// 0.5..0.75.
				CalcSpriteUVPS2toUnity(out m_UvArray[1],  0,   96, 128, 128);
				CalcSpriteUVPS2toUnity(out m_UvArray[2], 32,   96, 128, 128);
				CalcSpriteUVPS2toUnity(out m_UvArray[3], 32,   64, 128, 128);
				
				// 四角形描画（ループ）
				for (int i = 0; i < 4; i++)
				{
					GL.TexCoord(m_UvArray[i]); // テクスチャ座標設定
					GL.Vertex(m_VtxArray[i]); // 頂点座標設定
				}
				
			}
			break;
			
		case STATUS_EFF.POISON:
			/// 実装予定はない
			break;
			
		case STATUS_EFF.PARALYZE:
			/// 実装予定はない
			break;
			
		case STATUS_EFF.CONFUSE:
			/// 実装予定はない
			break;
			
		case STATUS_EFF.UTTORI:
			/// 実装予定はない
			break;
			
		default:
			break;
		}

		// GL描画終了
		GL.End();
		// GLブロック終了
		GL.PopMatrix();
	}

	/// <summary>
	/// スタート処理
	/// </summary>
	public void Start()
	{
		// 初期表示パラメータ
		m_alpha		= 128; // 0〜128

		// 初期前計算
		m_count		= 0;

		// on/off フラグ
		m_drawflag	= false;
		
		//! フェードフラグ　０，None 終了フラグ　1 フェードイン　2 フェードアウト
		m_fadeflag	= 0;
		
		// ステータスエフェクトタイプ
		switch (m_type)
		{
		// 眠り状態
		case STATUS_EFF.SLEEP:
			break;
				
		// 毒状態
		case STATUS_EFF.POISON:
			break;
			
		// 痺れ状態
		case STATUS_EFF.PARALYZE:
			break;
			
		// 混乱状態
		case STATUS_EFF.CONFUSE:
			break;
			
		// ウットリ状態
		case STATUS_EFF.UTTORI:
			break;
			
		default:
			break;
		}
	}
	
	public void InitParam()
	{
		// on/off フラグ
		m_drawflag		= false;
		
		//! フェードフラグ　０，None 終了フラグ　1 フェードイン　2 フェードアウト
		m_fadeflag		= 0;
		
		//! ステータスエフェクトタイプ
		m_type			= STATUS_EFF.NONE;
		
		//! アルファ
		m_alpha			= 128;
		
		//! カウンタ
		m_count			= 0;
	}

	/// <summary>
	/// Start resets alpha, count and the flags, so a reused slot does not keep the values of its
	/// last run.
	/// </summary>
	public void SetEffectInfo(Material mtl, Camera cam, STATUS_EFF type, Vector3 pos)
	{
		m_Mtl = mtl;
		m_type = type;
		m_pos = pos;
		m_cam = cam;
		
		Start();
	}
	
	/// <summary>
	/// Setting m_type to NONE is what lets SearchEmptyEffectlist treat the slot as free.
	/// </summary>
	public void Delete()
	{
		InitParam();
	}
}
