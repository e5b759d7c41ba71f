/*
 * Controls a ring effect: Create spawns it hidden under main's transform, Attach parents it to a
 * target and resets it, and LateUpdate moves the radius and fade by state. Open grows the radius
 * toward circleRadius, Close shrinks it, and Erase fades it out. Close and Erase fall back to Idle
 * when they finish.
 */
using UnityEngine;

public class AreaCircle : MonoBehaviour {

	private const float RingEraseSpeed = 4.0f;
	public enum State {
		Idle,
		Erase,
		Open,
		Close,
	};
	private const float RingOffsetY = 0.01f;

	public float circleRadius;

	public static AreaCircle Create() {
		GameObject go = Instantiate( main.instance.ringPrefab, new Vector3( 0.0f, 0.05f,0.0f ), Quaternion.identity ) as GameObject;
		go.transform.parent = main.instance.transform;
		go.SetActive( false );

		AreaCircle ac = go.AddComponent<AreaCircle>();
		ac.ringObject = go;

		var col = go.renderer.material.GetColor( "_TintColor" );
		// The prefab's own tint alpha is kept as the full-opacity level; SetObjectAlpha multiplies
		// it by nowAlpha, which runs from 0 to 1.
		ac.ringAlpha = col.a;

		return ac;
	}

	public static void Delete( AreaCircle ac ) {
		if ( ac != null ) {
			Destroy( ac.gameObject );
		}
	}

	public GameObject ringObject { get; private set; }
	public float ringAlpha { get; private set; }
	public float nowRadius { get; private set; }
	public float nowAlpha { get; private set; }

	public float defHeight { get; private set; }
	public State state { get; private set; }

	public void Attach( CCharacter chara, float c_height = 0.0f ) {
		if ( chara && chara.unityRoot ) {
			Attach( chara.unityRoot, c_height );
		}
	}

	public void Attach( Transform target, float c_height = 0.0f ) {
		defHeight = RingOffsetY;
		// The height is added only above the offset: c_height 1.5 gives 0.01 + 1.5 = 1.51, and
		// c_height 0 stays at 0.01.
		if ( c_height > RingOffsetY ) defHeight += c_height;
		ringObject.SetActive( true );
		ringObject.transform.parent = target;
		ringObject.transform.localPosition = new Vector3( 0.0f, defHeight, 0.0f );

		ResetState();

		// LateUpdate runs only while enabled; Detach turns it off again.
		enabled = true;
	}

	public void Detach() {
		ringObject.transform.parent = main.instance.transform;
		ringObject.SetActive( false );
		enabled = false;
	}

	public void ResetState() {
		state = State.Idle;
		ringObject.animation.Stop();
		nowRadius = 0.0f;
		nowAlpha = 0.0f;
		SetObjectRadius( nowRadius );
		SetObjectAlpha( nowAlpha );
	}

	public void SetState( State st ) {
		// Setting Open again does not restart the animation.
		if ( state == st ) return;
		state = st;
		switch( st ) {
			case State.Idle:
				break;
			case State.Erase:
				ringObject.animation.Stop();
				break;
			case State.Open:
				ringObject.animation.Play();
				nowAlpha = 1.0f;
				break;
			case State.Close:
				break;
		}
	}

	void LateUpdate() {
		// レンダーキューが確実に変更されないように何度も初期化しておく.
        Material mat = base.renderer.material;
        mat.renderQueue = mat.shader.renderQueue + Utility.ForRenderQueue.RenderQueueOffsetOf(Utility.ForRenderQueue.RenderQueueOffset.Effect);

		float dt = Time.deltaTime;
		switch( state ) {
			case State.Idle:
				// Idle returns before the scale and tint are set, so the ring keeps its last
				// values.
				return;
			case State.Erase:
				ringObject.animation.Stop();
				// At speed 4, a full alpha of 1 fades to 0 in 0.25 s.
				nowAlpha = Mathf.Clamp01( nowAlpha - dt * RingEraseSpeed );
				if ( nowAlpha == 0.0f ) {
					nowRadius = 0.0f;
					state = State.Idle;
				}
				break;
			case State.Open:
				// Each frame covers dt*6 of the gap left, about 10% at 60 fps, so the radius eases
				// in and never quite overshoots.
				nowRadius = Mathf.Lerp( nowRadius, circleRadius, dt * 6.0f );
				nowAlpha = 1.0f;
				ringObject.animation.Play();
				break;
			case State.Close:
				// Shrinks by circleRadius per second, so a full ring closes in about 1 s.
				nowRadius -= dt * circleRadius;
				if ( nowRadius < 0.0f ) {
					nowRadius = 0.0f;
					state = State.Idle;
				}
				break;
		}

		// In party talk mode the state still advances, but the ring is not updated.
		if ( !ScriptFunc.IsPartyTalkMode() ) {
			SetObjectRadius( nowRadius );
			SetObjectAlpha( nowAlpha );
		}
	}

	void SetObjectRadius( float radius ) {
		// The radius is doubled into a uniform scale.
		float r = radius * 2.0f;
		ringObject.transform.localScale = new Vector3( r, r, r );
	}

	void SetObjectAlpha( float alpha ) {
		var col = ringObject.renderer.material.GetColor( "_TintColor" );
		col.a = ringAlpha * alpha;
		ringObject.renderer.material.SetColor( "_TintColor", col );
	}

}
