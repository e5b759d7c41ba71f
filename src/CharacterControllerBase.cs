/*
 * Holds the movement, direction and visibility state that character controllers share: subclasses
 * steer through the protected setters, and callers read speed, grounding and bounds. Init must run
 * first, because it looks up the CharacterController, the animation component and the model
 * renderers that GetBounds, GetHeadPosition and Visible dereference.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class CharacterControllerBase : MonoBehaviour
{
	// 垂直方向の移動量
	protected float verticalSpeed;

	// 水平方向の移動量
	protected float moveSpeed;

	// 接地しているか？
	protected bool grounded;

	// 目標とする移動方向
	protected Vector3 targetDirection;

	// 目標とする移動速度
	protected float targetSpeed;

	// 緩やかに変更して入れるとここに入る
	protected float currentSmoothDirection;

	// モデルの画面表示処理用(敵お花用だったり、隠れている場合はViewCullingに画面外判定を受けているから必要ない)
	protected Renderer[] modelRenderers;
	
	
	//--------------------
	// 各ステータス
	//--------------------
	public float speedDamping = 10.0f;

	public float directionDamping = 10.0f;

	//--------------------
	// 各材質データ
	//--------------------
	// オンオフ乗せる材質
	public Material onMaterial { get; protected set; }

	// 現在の移動方向
	protected Vector3 moveDirection = Vector3.zero;


	//--------------------
	// 各種取得
	//--------------------
	// 移動速度を取得
	public float GetSpeed() { return moveSpeed; }

	// 接地しているか？
	public bool IsGrounded() { return grounded; }

	// 移動速度はほぼ無いか？
	public bool IsMoveStopped() { return moveSpeed <= 0.1f; }

	public void SetSmoothDirection(float smooth){ currentSmoothDirection = smooth; }
	public void ResetSmoothDirection(){ currentSmoothDirection = directionDamping; }

	// CharacterControllerをmCharControllerに入れる(Init時根底で使う)
	protected CharacterController charController { get; private set; }

	// バトルアニメーションの取得
	protected CharacterAnimationBase charAnimation { get; private set; }

	// キャラの中央とかに使って
	// RaycastではGetBoundsでキャラを検索
	public Bounds GetBounds()
	{
		// The box is as wide and deep as the capsule diameter and as tall as its height, centred
		// on the capsule centre added to the position without scale or rotation, so radius 0.5 and
		// height 2 give a 1 x 2 x 1 box.
		float height = charController.height;
		float width = charController.radius * 2;

		Vector3 position = transform.position + charController.center;

		return new Bounds(position,new Vector3(width,height,width));
	}

    // 頭の位置を計算して返す(カメラ内で使用)
    public Vector3 GetHeadPosition() { return GetHeadPosition(0); }
    public Vector3 GetHeadPosition(float offset)
    {
        // Measured from the transform position plus the full controller height, ignoring the
        // controller centre.
        Vector3 head = transform.position;
        head.y += charController.height + offset;

        return head;
    }

    // 可視不可視設定
    public virtual void Visible(bool visible)
	{
		// Renderer経由での管理
		foreach (Renderer r in modelRenderers) {
			r.enabled = visible;
		}

		EquipVisible(visible);
	}

	// 武器も表示状態設定
	public void EquipVisible(bool visible)
	{
		charAnimation.EquipVisible(visible);
	}

	/**
	* 内部処理ゾーン
	*/
	//----------------------------
	// 移動
	//----------------------------
	// 正面設定(方向即時反映)
	protected void SetDirectionImmediate(Vector3 dir)
	{
		SetDirection (dir);
		// Copying the target into moveDirection skips gradual turning, so IsMovedTargetDirection
		// is true at once.
		moveDirection = targetDirection;
	}

	// 正面設定
	protected void SetDirection(Vector3 dir)
	{
		// Height is dropped so the facing stays horizontal, and a zero or purely vertical vector
		// normalizes to zero.
		dir.y = 0;
		targetDirection = dir.normalized;		
	}

	// 方向を00にする
	protected void StopDirection()
	{
		targetDirection = Vector3.zero;
	}
	
	// 正面設定(ターゲット設定方向即時反映)
	protected void SetDirectionTargetImmediate(Vector3 target)
	{
		SetDirectionImmediate(target - transform.position);
	}
	
	// 正面設定(ターゲット設定方向)
	protected void SetDirectionTarget(Vector3 target)
	{
		SetDirection(target-transform.position);
	}
	
	// 移動方向と目標方向が一緒か
	protected bool IsMovedTargetDirection()
	{
		// Counts as aligned when the two directions are less than 5 degrees apart.
		return Vector3.Angle(moveDirection,targetDirection) < 5.0f;
	}
	
	// 目標移動速度を設定(移動速度に即時反映)
	protected void SetSpeedImmediate(float speed)
	{
		moveSpeed = targetSpeed = speed;
	}

	// 初期化
	public void Init()
	{
		charController = GetComponent<CharacterController>();
		charAnimation = GetComponent<CharacterAnimationBase>();

		// Takes the first Animation found on this object or its children as the model root and
		// collects every Renderer below it for Visible.
		GameObject model = GetComponentInChildren<Animation>().gameObject;
		modelRenderers = model.GetComponentsInChildren<Renderer>();

		// Smoothing starts at directionDamping, and moveDirection starts along the current facing
		// so the character begins pointing where its transform already points.
		currentSmoothDirection = directionDamping;

		moveDirection = transform.forward;
	}

	public virtual void Destroy()
	{
		Object.Destroy(gameObject);
	}
}
