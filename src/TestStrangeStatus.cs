using UnityEngine;

public class TestStrangeStatus : MonoBehaviour
{
	// 原稿基準サイズ幅 pixels
	private float calcBaseWidth = 196f;
	// 原稿基準サイズ高さ pixels
	private float calcBaseHeight = 128f;
	
	
	//-----------------------
	// テクスチャ準備
	//-----------------------

	//! on/off フラグ
	public bool m_drawflag;
	//! フェードフラグ　０，None 終了フラグ　1 フェードイン　2 フェードアウト
	//! ステータス攻撃の拡大と減衰を定義  主に異常状態時
  	public sbyte m_fadeflag;

	//! ステータスエフェクトタイプ
  	public STATUS_EFF 	m_type;


	//! 発生間隔カウンタ
	public int m_generate_wait_cnt;
	//! カウンタ
	public int m_count;

	//! 要素パラメータ
	public ClassList<STATUS_EFFECT_PARAM> m_param = new ClassList<STATUS_EFFECT_PARAM>(12, true);

	// カメラ設定
	public Camera m_cam;

	// 頂点配列
	private Vector3[] m_VtxArray;

	// UV種情報
	private Vector2[] m_UvArray;

	public Material m_Mtl;

	public Vector3 m_pos = new Vector3();

	public int enableTimer = 100;

	public ClassList<EffectPartsData> effList = new ClassList<EffectPartsData>(32, true);

	private mgCDrawPrim dprimPtr = new mgCDrawPrim();


	// Use this for initialization
	void Awake ()
	{
		// The step values are per frame, so the animation speed depends on this 30 fps cap.
		Application.targetFrameRate = 30;
	}
	
	/// <summary>
	/// ＰＳ２座標系からUnityのGL座標に変換
	/// </summary>
	/// <param name="vtx">変換後の座標 ref渡し</param>
	/// <param name="x">変換前のx座標</param>
	/// <param name="y">変換前のy座標</param>
	public void CalcSpritePosPS2toUnity(out Vector3 vtx, float x, float y)
	{
		Vector3 calcVtx = new Vector3();

		calcVtx.x	= x / calcBaseWidth;
		calcVtx.y	= y / calcBaseHeight;

		// 最終的なUnityワールド座標のx,yを返す
		vtx			= calcVtx;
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
		vtx.x		= x * (1f / max_w);
		vtx.y		= y * (1f / max_h);
	}

	/// <summary>
	/// 頂点計算補強
	/// 画面に対して正方形になるようにする
	/// </summary>
	/// <param name="width">変換前のx 幅</param>
	/// <returns>高さ</returns>
	public float CalcGLSquareHeight(float width)
	{
		float _ratio =  (float)Screen.height / Screen.width;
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
	/// ステータス攻撃初期化
	/// </summary>
	public void InitStrangeStatus()
	{
		// 頂点配列を４確保
		m_VtxArray					= new Vector3[4];

		// UV座標配列を４確保
		m_UvArray					= new Vector2[4];
		
		
		STATUS_EFFECT_PARAM _ptr	= null;

		for (int i = 0;i < 12;++i)
		{
			_ptr					= m_param[i];
			_ptr.m_pos = Vector3.zero;
			
			// 振幅
			_ptr.m_amplitude		= 1f;
			
			// 輝度
			_ptr.m_alpha			= 128;
			
			// サブαぽ
			_ptr.m_sub_alpha		= 0;
			
			// 角度
			_ptr.m_angle			= 0f;
			
			// 拡大
			_ptr.m_scale			= 1f;
			
			// 回転率
			_ptr.m_rotate			= 0f;
			
			// ライフカウンタ
			_ptr.m_life_count		= 0;
		}
	}

	/// <summary>
	/// 頂点描画位置計算
	/// </summary>
	private void SettingVtx()
	{
		// ポインタ
		STATUS_EFFECT_PARAM _ptr		= null;
		// ループ最大数
		int _max						= 4;
		// ループ用
		int i							= 0;
		
		// Only the first 4 particles feed the four vertices, one vertex each.
		for (i = 0; i < _max; i++)
		{
			_ptr						= m_param[i];
			CalcSpritePosPS2toUnity(out m_VtxArray[i], _ptr.m_pos.x, _ptr.m_pos.y);
		}
		
		// 一回加算
		float _height					= 0.05f;
		// 位置補正相対UP
		m_VtxArray[1].y					+= _height;
		// 一回加算
		float _width					= 0.05f;
		// 位置補正相対RIGHT
		m_VtxArray[2].x					+= _width;
		// 位置補正相対RIGHT,UP
		m_VtxArray[2].y					+= _height;
		// 位置補正相対UP
		m_VtxArray[3].x					+= _width;
	}
	
	/// <summary>
	/// uv座標計算
	/// </summary>
	private void SettingUV()
	{
		// UVデータ算出
		CalcSpriteUVPS2toUnity(out m_UvArray[0], 0, 64, 128, 128);
		CalcSpriteUVPS2toUnity(out m_UvArray[1], 0, 96, 128, 128);
		CalcSpriteUVPS2toUnity(out m_UvArray[2], 32, 96, 128, 128);
		CalcSpriteUVPS2toUnity(out m_UvArray[3], 32, 64, 128, 128);
	}
	
	/// <summary>
	/// ステータス攻撃グラフィック演算
	/// </summary>
	public void StrangeStep()
	{

		// A NONE type skips the vertex and UV refresh too, so the arrays keep their old contents.
		if (m_type == STATUS_EFF.NONE)
			return;

		// パラメータ
		STATUS_EFFECT_PARAM _ptr = null;

		//　描画要素 元は４　MAX要素数（事前確保）
		int _max_draw_num = 4;
		// スプライトの振幅の拡散大きさ
		float _amplitude = 0.1f;
		// スプライトの拡大の拡散差
		float _addscale = 0.06f;
		// 発生間隔カウンタ可変量
		int _gene_cnt_miryoku = 20 - (int)(mg_calc.mgRnd() * 10f);
		// ライフカウンタ 
		int _life_cnt = 72;
		// フェードアウト開始
		int _fade_timer = 40;

		// ループ用
		int i = 0;

		// ステータスエフェクトタイプ
		switch (m_type)
		{
		case STATUS_EFF.SLEEP:
			// パラメータをループ
			for (i = 0; i < _max_draw_num; i++)
			{
				_ptr = m_param[i];
				//位置を上に
				// まぶたｙ座標移動量
				_ptr.m_pos.y += 0.1f;
				// ライフカウンタが正常数なら
				if (0 < _ptr.m_life_count)
				{
					// ライフカウンタをデクリメントしていく
					_ptr.m_life_count -= 1;
					
					// スプライト角度加算
					_ptr.m_angle = mg_calc.mgAngleLimit(_ptr.m_angle + 0.15707964f);
					// 0.15707964 rad above is 9 degrees per frame.
					_ptr.m_rotate += 0.34f;

					// 移動計算
					_ptr.m_pos.y += 0.2f;

					// スプライトの振幅を加算
					_ptr.m_amplitude += _amplitude;

					// スプライトの拡大
					_ptr.m_scale += _addscale;
						
					// 描画輝度の調整 40から
					if (_ptr.m_life_count < _fade_timer)
					{
						// 描画輝度をデクリメント
						_ptr.m_alpha -= 6;
					}
					// 描画輝度が正常値なら
					if (_ptr.m_alpha < 0)
					{
						_ptr.m_alpha = 0;
					}
				}
				// ライフカウンタが正常数でなく、まだ発生プロセス中なら
				else if (m_generate_wait_cnt <= 0)
				{
					// 発生位置に
					_ptr.m_pos.x = m_pos.x;
					_ptr.m_pos.y = m_pos.y;
					_ptr.m_pos.z = m_pos.z;
					// スプライトの振幅を0.2f - 0.3fでランダムに再設定
					_ptr.m_amplitude = 0.2f + 0.1f * mg_calc.mgRnd();
					// スプライトの角度
					_ptr.m_angle = Mathf.PI - 2.0f * mg_calc.mgRnd() * Mathf.PI;
					// スプライトのライフカウンタ
					_ptr.m_life_count = (short)_life_cnt;
					// スプライトの拡大
					_ptr.m_scale = 2f;
					// スプライトの角度補正情報
					_ptr.m_rotate = 0;
					// スプライトの描画輝度
					_ptr.m_alpha = 128;
					
					// 発生間隔カウンタ = 適当な値(20 ～ 10)
					m_generate_wait_cnt		= _gene_cnt_miryoku;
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

		// vtx配列を確定描画位置に
		SettingVtx();
		// uv座標確保
		SettingUV();

		// 発生間隔カウンタ
		if (0 < m_generate_wait_cnt)
			m_generate_wait_cnt--;
	}

	/// <summary>
	/// This always reports the end, whatever state the effect is in.
	/// </summary>
	public bool StrangeCheckEnd()
	{
		return true;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		InitStrangeStatus();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// 定数上書き
		TestStrangeStatusStatic.DebutEnableTimer = enableTimer;

		// glClear
		gl.Clear();

		// グラフィックス演算
		StrangeStep();

		// タッチリスト更新
		UpdateList();

		// 検証用処理
		if (Input.GetMouseButtonDown(0))
		{
			// These are base-sheet pixels; CalcSpritePosPS2toUnity maps them to (0.49, 0.5).
			Vector3 _pos = new Vector3(96, 64, 0f);
			CreateEffect(_pos, STATUS_EFF.SLEEP);
		}
		if (Input.GetMouseButtonDown(1))
		{
			this.DeleteAllEffect();
		}
	}
	
	/// <summary>
	/// 表示
	/// </summary>
	void OnRenderObject()
	{
		// Unity グローバルに存在するglシングルトン呼び出し
		gl.Draw();
	}

	/// <summary>
	/// 　ステータスエフェクトが発生する呼び水的な位置づけ　ここから始まる
	/// </summary>
	/// <param name="pos">エフェクト表示位置</param>
	/// <param name="type">ステータスタイプ</param>
	/// <param name="sub_info">サブステータス</param>
	public void SetStrangeStatus(Vector3 pos, STATUS_EFF type, ACTION_SUBSTATUS_E sub_info = ACTION_SUBSTATUS_E.NULL)
	{
		STATUS_EFF	_st_type = STATUS_EFF.NONE;
		
		// 麻痺状態
		_st_type = STATUS_EFF.PARALYZE;
		
		_st_type = STATUS_EFF.POISON;

		_st_type = STATUS_EFF.CONFUSE;

		if (sub_info == ACTION_SUBSTATUS_E.UTTORI || sub_info == ACTION_SUBSTATUS_E.UTTORI2 ||	sub_info == ACTION_SUBSTATUS_E.MITORERU)
		{
			_st_type = STATUS_EFF.UTTORI;
		}
		
		_st_type = STATUS_EFF.SLEEP;

		// 初期化
		int i = 0;
		// i is always 0 here, so this never returns.
		if(i < 0 || 24 <= i)
			return;

		
		// ステータス攻撃で使うセット
		SetInfo(_st_type);
		
		// 描画位置を表示させたいユニットの座標に
		m_pos						= pos;
		
		// vtx配列を確定描画位置に
		SettingVtx();
		// uv座標確保
		SettingUV();
		
	}
	
	// エフェクト詳細情報
	public void SetInfo(STATUS_EFF effect_type)
	{
		// カウンタ
		m_count						= 0;
		
		STATUS_EFFECT_PARAM _param	= null;
		// Only slot 0 is reset; slots 1..11 keep their earlier values.
		for (int i = 0; i < 1; i++)
		{
			_param					= m_param[i];
			// 描画位置ゼロ化
			mg_calc.mgZeroVector(out _param.m_pos);
			
			// 振幅初期化
			_param.m_amplitude		= 1f;
			
			// α初期化
			_param.m_alpha			= 128;
			
			// サブαぽゼロ化
			_param.m_sub_alpha		= 0;
			
			// 角度ゼロ化
			_param.m_angle			= 0f;
			
			// 拡大を通常倍率に
			_param.m_scale			= 1f;
			
			// 回転を通常角度に
			_param.m_rotate			= 0f;
			
			// ライフカウンタ
			_param.m_life_count		= 0;
		}
		
		// 描画状態タイプ
		m_type						= effect_type;
		
		// カウンタ
		m_count						= 0;
		
		// フェードフラグ
		m_fadeflag					= 0;
		
		// 新種のエフェクト（搦め手）を使う条件を判別して整理する
		if (m_type == STATUS_EFF.CONFUSE || m_type == STATUS_EFF.UTTORI)
		{
			// データセット
			m_param[0].m_angle		= 90f * Mathf.Deg2Rad;
			// Angles are in radians here, unlike the raw degree steps used elsewhere.
			m_param[1].m_angle		= 180f * Mathf.Deg2Rad;
			m_param[2].m_angle		= -90f * Mathf.Deg2Rad;
			m_param[3].m_angle		= 0f * Mathf.Deg2Rad;
			if (m_type == STATUS_EFF.CONFUSE)
			{
				m_param[0].m_rotate		= 0f * Mathf.Deg2Rad;
				m_param[1].m_rotate		= 90f * Mathf.Deg2Rad;
				m_param[2].m_rotate		= 180f * Mathf.Deg2Rad;
				m_param[3].m_rotate		= -90f * Mathf.Deg2Rad;
			}
			else
			{
				for (int i = 0;i < 4;++i)
				{
					m_param[i].m_rotate		= 0f;
				}
			}
		}
	}
	

	public void UpdateList()
	{
		// The quad is given in 640x480 pixel units; the caller's coordinate space is not shown.
		m_VtxArray[0]	= new Vector3(    0f,   0f,0f);
		m_VtxArray[1]	= new Vector3(  640f,   0f,0f);
		m_VtxArray[2]	= new Vector3(  640f, 480f,0f);
		m_VtxArray[3]	= new Vector3(    0f, 480f,0f);

		
		// UVデータ算出
		m_UvArray[0]	= new Vector2(    0f, 0.25f);
		m_UvArray[1]	= new Vector2(0.25f, 0.25f);
		m_UvArray[2]	= new Vector2(0.25f, 0.5f);
		m_UvArray[3]	= new Vector2(    0f, 0.5f);

		// プリムの共通属性流し込み
		dprimPtr.Material(m_Mtl);
		// 描画モード ６（四角形）
		dprimPtr.Begin(6);
		dprimPtr.Color(255, 255, 255, 255);
		for (int i = 0; i < 4; ++i)	// プリムの頂点UV属性
		{
			dprimPtr.TextureCrd(m_UvArray[i]);
			dprimPtr.Vertex4(m_VtxArray[i]);
		}
		dprimPtr.End();
		

		// The same dprimPtr instance is queued every frame, and it is rebuilt before each add.
		gl.AddPrim(dprimPtr);
	}
	
	public void DrawList()
	{
		// Assumes effList holds 32 non-null entries, as its 32 capacity suggests.
		for (int _i = 0; _i < 32; _i++)//描画上限 = 32
		{
			EffectPartsData ptr = effList[_i];
			if (ptr.m_type == STATUS_EFF.NONE)
				continue;
			
			ptr.Draw();
		}
	}

	/// <summary>
	/// エフェクト発生！
	/// </summary>
	/// <param name="pos">表示位置</param>
	/// <param name="effect_type">エフェトタイプ</param>
	public void CreateEffect(Vector3 pos, STATUS_EFF effect_type)
	{
		// 空きリストを探す
		EffectPartsData _ptr = SearchEmptyEffectlist();
		// EffectPartsData クラスの m_type(STATUS_EFF タイプの変数)を全部走査して STATUS_EFF.NONE の m_type抽出し条件式に合致したら
		if (_ptr == null) // 見つからなかったら何もしない
			return;
		// 表示位置を設定
		m_pos = pos;
		
		
		_ptr.SetEffectInfo(m_Mtl, m_cam, effect_type, m_pos);
	}
	
	/// <summary>
	/// すべて表示されているエフェクトを消す
	/// </summary>
	public void DeleteAllEffect()
	{
		InitEffectlist();
	}
	
	/// <summary>
	/// エフェクト配列の初期化
	/// </summary>
	public void InitEffectlist()
	{
		for (int _i = 0; _i < 32; _i++)//描画上限 = 32
		{
			effList[_i].InitParam();
		}
	}

	/// <summary>
	/// Returns the first slot whose type is NONE, or null when all 32 are taken.
	/// </summary>
	public EffectPartsData SearchEmptyEffectlist()
	{
		for (int _i = 0; _i < 32; _i++)//描画上限 = 32
		{
			EffectPartsData _ptr = effList[_i];
			if (_ptr.m_type == STATUS_EFF.NONE)
				return _ptr;
		}
		
		return null;
	}
}
