using UnityEngine;

/// <summary>
/// レイが当たったオブジェクトの情報保持クラス
/// </summary>
public class RayHitObjectInfo
{
	/// <summary>
	/// オブジェクトを当たり判定がとられたオブジェクト
	/// </summary>
	private RayHitObject[] rayHitObject;
	/// <summary>
	/// 当たり判定がとられたオブジェクトの数
	/// </summary>
	private int hitGameObjectCount;

	/// <summary>
	/// 当たり判定がとられたオブジェクトの初期化
	/// </summary>
	/// <param name="hitObjectMax">オブジェクトの最大数</param>
	public void InitRayHitObject(int hitObjectMax)
	{
		hitGameObjectCount = 0;
		// The array length is the fixed capacity; Reset needs it allocated, so this must run
		// before other calls.
		rayHitObject = new RayHitObject[hitObjectMax];
		ResetRayHitObject();
	}
	
	/// <summary>
	/// 当たり判定がとられたオブジェクトの全データをリセット
	/// </summary>
	public void ResetRayHitObject()
	{
		hitGameObjectCount = 0;
		for(int i=0;i<rayHitObject.Length;i++)
		{
			//m_FingerIdの-1は「何もない」につき未登録
			rayHitObject[i].m_FingerId = -1;
			rayHitObject[i].hitGameObject = null;
			rayHitObject[i].hitPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// 当たり判定がとられたオブジェクトを登録する
	/// </summary>
	/// <param name="fingerID">タッチ情報のfingerID</param>
	/// <param name="obj">当たり判定がとられたオブジェクト</param>
	/// <paramref name="return">成功の場合は、trueを失敗の場合は、falseを返す</paramref>
	public bool SetRayHitObject(int fingerID, GameObject obj, Vector3 pos)
	{
		bool result = false;
		// When full, the entry is dropped and false returned; with a max of 4, the fifth call
		// fails until reset.
		if(hitGameObjectCount < rayHitObject.Length)
		{
			rayHitObject[hitGameObjectCount].m_FingerId = fingerID;
			rayHitObject[hitGameObjectCount].hitGameObject = obj;
			rayHitObject[hitGameObjectCount].hitPosition = pos;

			// The count is also the next free slot, so entries stay in registration order.
			hitGameObjectCount++;
			result = true;
		}
		return result;
	}
	
	/// <summary>
	///  登録されている当たり判定がとられたオブジェクトを取得する
	/// </summary>
	/// <param name="index">登録されていたインデックス</param>
	public RayHitObject GetRayHitObject(int index)
	{
		// Valid indices run from 0 to the count minus 1; higher slots hold reset values. The
		// struct is returned as a copy.
		return rayHitObject[index];
	}
	
	/// <summary>
	/// 当たり判定がとられたオブジェクトの数を取得
	/// </summary>
	public int GetRayHitObjectCount()
	{
		return hitGameObjectCount;
	}
	
	/// <summary>
	/// オブジェクトを当たり判定がとられたオブジェクトの最大数を取得
	/// </summary>
	public int GetRayHitObjectMax()
	{
		return rayHitObject.Length;
	}
	
	/// <summary>
	/// 当たり判定がとられたオブジェクトのデータを保持
	/// </summary>
	public struct RayHitObject
	{
		/// <summary>
		/// タッチ情報のfingerID
		/// </summary>
		public int m_FingerId;
		/// <summary>
		///  当たり判定がとられたオブジェクト
		/// </summary>
		public GameObject hitGameObject;
		/// <summary>
		/// 当たり判定がとられたオブジェクトのWorld座標
		/// </summary>
		public Vector3 hitPosition;
	}
}
