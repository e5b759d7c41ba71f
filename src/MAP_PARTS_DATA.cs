using UnityEngine;

//------------------
// 記憶データクラス
//------------------
public class MAP_PARTS_ID {
	
	// 専用ID
	public int		mID;
	// 建物名
	public string	mName0;
	// 部品名
	public string	mName1;
	
	// コンストラクタ
	public MAP_PARTS_ID() {}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init() {
		// -1 marks an empty ID. The chained assignment clears both names.
		mID    = -1;
		mName0 = 
		mName1 = string.Empty;
	}
	
}

public class MAP_PARTS_MOD_DATA {
	
	public MAP_PARTS_ID mID;		// 部品ID
	public const int	TYPE_NONE = 0x00;	// なにも無い
	/// <summary>
	/// The types are bit flags and can combine, e.g. TYPE_POS | TYPE_SCALE = 0x05.
	/// </summary>
	public const int	TYPE_POS = 0x01;	// 位置を変更した場合
	public const int	TYPE_ROT = 0x02;	// 角度を変更した場合
	public const int	TYPE_SCALE = 0x04;	// スケールを変更した場合
	public const int	TYPE_ENABLE = 0x08;	// マップパーツを有効にしたかどうか
	public int			mType;			// 変更があったかどうか
	public Vector3		mPos;			// ローカルポジション
	public Vector3		mRot;			// ローカルオイラー角度
	public Vector3		mScale;			// スケール
	public bool			mFlag;			// 汎用フラグ
	
	// コンストラクタ
	public MAP_PARTS_MOD_DATA() {}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init() {
		// An existing ID object is reused and reset in place.
		if(mID == null){mID = new MAP_PARTS_ID();}
		mID.Init();
		mFlag = false;
		mType = TYPE_NONE;
		mPos = mRot = Vector3.zero;
		// Scale resets to 1, not zero, so an unedited part keeps its size.
		mScale.x = mScale.y = mScale.z = 1.0f;
	}
	
}

public class FUNC_POINT_ENABLE {
	public MAP_PARTS_ID	mID;	
	public bool			mField;
	public bool			mEnable;
	
	// コンストラクタ
	public FUNC_POINT_ENABLE() {}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init() {
		// An existing ID object is reused; both flags start false.
		if(mID == null){
			mID = new MAP_PARTS_ID();
		}
		mID.Init();
		mField = mEnable = false;
	}
	
}
