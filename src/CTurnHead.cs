/// <summary>
/// A character's head turning toward another: the character it belongs to, the one it looks at,
/// how fast it turns and whether it turns by itself.
/// </summary>
public class CTurnHead
{
	public enum CTURN_TYPE
	{
		OFF,
		AUTO,
	}

	public int own_id = -1;
	public int target_id = -1;
	public float speed;
	public CTURN_TYPE auto_mode = CTURN_TYPE.OFF;
	public float angle;

	public void Initialize()
	{
		own_id = -1;
		target_id = -1;
		speed = 0f;
		auto_mode = CTURN_TYPE.OFF;
		angle = 0f;
	}

	/// <summary>Sets whose head turns (chara_id), toward whom (-1: nobody) and how fast.</summary>
	public void Entry(int chara_id, int target, float turn_speed)
	{
		own_id = chara_id;
		target_id = target;
		speed = turn_speed;
	}

	public void SetAutoMode(CTURN_TYPE type)
	{
		auto_mode = type;
	}

	public void SetTarget(int target)
	{
		target_id = target;
	}

	/// <summary>Turns the head toward its target by its speed (the angle eases toward the target's direction).</summary>
	public void Step(dqCScene scene)
	{
		CCharacter2 own = scene.GetCharacter(own_id);
		CCharacter2 tgt = scene.GetCharacter(target_id);
		if (own == null || tgt == null) {
			angle -= angle * speed;
			return;
		}
		UnityEngine.Vector3 d = tgt.GetPosition() - own.GetPosition();
		float want = mg_calc.mgAngleLimit(Conversion.atan2f(d.x, d.z) - own.GetRotation().y);
		angle += mg_calc.mgAngleLimit(want - angle) * speed;
	}
}
