using UnityEngine;

/// <summary>
/// The ball of the roulette wheel. Set going (Action), it runs round the rim from a random angle at
/// a random speed that falls each frame; below DROP_SPEED it drops over DROP_FRAMES frames to the
/// pockets' circle and lands in the pocket nearest to it (the wheel turns meanwhile). It then rides
/// that pocket for IN_FRAMES frames and hands the pocket's number to the table, which shows it.
/// The ball moves in the wheel's space (the parent of the turning wheel).
/// </summary>
public class RouletteBall : MonoBehaviour
{
	const float RIM_RADIUS = 3.2f;
	const float RIM_HEIGHT = 0.8f;
	const float START_SPEED_MIN = 0.25f;	// radians a frame
	const float START_SPEED_MAX = 0.35f;
	const float SPEED_RATE = 0.98f;			// the speed kept from one frame to the next
	const float DROP_SPEED = 0.05f;
	const int DROP_FRAMES = 15;
	const int IN_FRAMES = 45;

	enum Step
	{
		NONE,
		ROLL,
		DROP,
		IN,
	}

	public RouletteWheel _wheel;

	Step _step = Step.NONE;
	float _rot;
	float _speed;
	int _frame;
	int _index;

	public bool Action
	{
		get { return _step != Step.NONE; }
		set
		{
			if (value) {
				_rot = Random.Range(0f, Mathf.PI * 2f);
				_speed = Random.Range(START_SPEED_MIN, START_SPEED_MAX);
				_step = Step.ROLL;
				RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_ROLL);
				SetPosition(RIM_RADIUS, RIM_HEIGHT);
			}
			else {
				_step = Step.NONE;
			}
		}
	}

	void Update()
	{
		switch (_step) {
		case Step.ROLL:
			_rot = mg_calc.mgAngleLimit(_rot + _speed);
			_speed *= SPEED_RATE;
			SetPosition(RIM_RADIUS, RIM_HEIGHT);
			if (_speed < DROP_SPEED) {
				RouletteSeCall.Stop(RouletteSeCall.RouletteSeId.ROU_ROLL);
				RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_BALL_BOUND);
				_frame = 0;
				_step = Step.DROP;
			}
			break;

		case Step.DROP:
			_rot = mg_calc.mgAngleLimit(_rot + _speed);
			_speed *= SPEED_RATE;
			_frame++;
			float rate = (float)_frame / DROP_FRAMES;
			SetPosition(Mathf.Lerp(RIM_RADIUS, RouletteWheel.NUM_IN_RADIUS, rate), Mathf.Lerp(RIM_HEIGHT, RouletteWheel.NUM_IN_HEIGHT, rate));
			if (_frame >= DROP_FRAMES) {
				_index = _wheel.searchBallNearIndex(transform.localPosition);
				int number = _wheel.GetRouletteNumber(_index);
				RouletteTable.Instance.winning_number = number;
				_wheel.SetWinNumActive(number, true);
				RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_BALL_IN);
				_frame = 0;
				_step = Step.IN;
			}
			break;

		case Step.IN:
			Vector3 pos = Vector3.zero;
			_wheel.getNumberPos(_index, ref pos);
			transform.localPosition = pos;
			_frame++;
			if (_frame >= IN_FRAMES) {
				_step = Step.NONE;
				RouletteTable.Instance.FinishWheel();
				RouletteTable.Instance.SetState(RouletteTable.State.SHOWINGNUMBER);
			}
			break;
		}
	}

	void SetPosition(float radius, float height)
	{
		transform.localPosition = new Vector3(radius * Mathf.Sin(_rot), height, radius * Mathf.Cos(_rot));
	}
}
