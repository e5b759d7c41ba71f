/*
 * Drives a 28-pocket roulette wheel model. It spins the wheel a fixed step each frame, maps pocket
 * indices to printed numbers and positions, and switches child objects for number labels and
 * betting-board lights, which it finds by hierarchy path. The single instance registers itself in
 * Awake and clears itself in OnDestroy. SetActive shows or hides the wheel, lights the numbers
 * that BetManager reports bets on, and starts or stops the ball and the wheel camera.
 */
using UnityEngine;

public class RouletteWheel : MonoBehaviour
{
	public const int NUMBER_MIN = 1;
	public const int NUMBER_MAX = 28;
	public const float NUM_IN_HEIGHT = 0.59f;
	public const float NUM_IN_RADIUS = 2.35f;

	[SerializeField]
	public GameObject _wheel;

	[SerializeField]
	public RouletteBall _ball;

	public int RouletteStep = (int)RS.NONE;
	public float RouletteRot = 0.0f;


	[SerializeField]
	public Camera _wheelCamera;

	private bool _isStarted = false;
	private static RouletteWheel _instance = null;

	private const string ROULETTE_PATH = "roulette01/roulette01:null32_1/roulette01:roulett01/roulette01:null34";

	private const string ROULETTE_R = "roulette01:red";
	private const string ROULETTE_G = "roulette01:g";
	private const string ROULETTE_B = "roulette01:black";
	private const string ROULETTE_NUM = "roulette01:r_";

	private const string KAKEBAN_PATH = "dai/dai:null3/dai:dai1/dai:line2/dai:kakeban";

	private const string KAKEBAN_L01 = "dai:light01/dai:k_";
	private const string KAKEBAN_L03 = "dai:light03/dai:k_";

	// 数字の回転
	private const float NUMBER_ROT = Mathf.PI / 14.0f;
	private const float NUMBER_ROT_HALF = Mathf.PI / 28.0f;

	/// <summary>
	/// Indexed by pocket position on the wheel, each entry gives the number printed there; each of
	/// the values 0 to 27 occurs exactly once.
	/// </summary>
	private static readonly int[] RouletteNumber = new int[] {
		25,
		20,
		9,
		13,
		23,
		17,
		1,
		8,
		16,
		26,
		7,
		15,
		27,
		0,
		21,
		4,
		14,
		24,
		5,
		11,
		19,
		2,
		12,
		22,
		3,
		10,
		18,
		6
	};

	public static RouletteWheel Instance
	{
		get { return _instance; }
		private set{ _instance = value; }
	}

	public bool IsStarted()
	{
		return _isStarted;
	}

	public void Setup()
	{
		SetCameraEnabled( false );

        App.cameraManager.SetViewportForBlackBelt( _wheelCamera );
	}

	private void SetCameraEnabled( bool enable )
	{
		_wheelCamera.enabled = enable;
	}


	public void SetActive( bool active )
	{
		this.gameObject.SetActive( active );

		if (active)
		{
			Reset ();

			BetManager manager = RouletteTable.Instance._betManager;

			// The loop covers every pocket, so each number's label and board light follow whether
			// that number has a bet, and every win marker is cleared.
			for (int i = 0; i < NUMBER_MAX; i++)
			{
				if (manager.CheckBestsToken (GetRouletteNumber( i)))
				{
					SetNumberActive (GetRouletteNumber( i), true);
					SetKakebanActive (GetRouletteNumber( i), true);
				}
				else
				{
					SetNumberActive(GetRouletteNumber( i), false);
					SetKakebanActive(GetRouletteNumber( i), false);
				}

				SetWinNumActive(GetRouletteNumber( i), false);
			}

			SetCameraEnabled( true );
		} 
		else 
		{
			SetCameraEnabled( false );
		}

		// The ball runs, and the wheel camera moves from its start pose to its end pose, only while
		// the wheel is active.
		_ball.Action = active;
		_wheelCamera.GetComponent<WheelCamera>().Action = active;
	}

	public void SetNumberActive(int no, bool active)
	{
		string flg = "/";

		if (no == 0)
		{
			flg = "/" + ROULETTE_G + "/";
		}
		else if ((no < 11 && no % 2 == 1) ||
				 (11 <= no && no < 19 && no % 2 == 0) ||
				 (19 <= no && no % 2 == 1))
		{
			flg = "/" + ROULETTE_R + "/";
		}
		else if ((no < 11 && no % 2 == 0) ||
				 (11 <= no && no < 19 && no % 2 == 1) ||
				 (19 <= no && no % 2 == 0))
		{
			flg = "/" + ROULETTE_B + "/";
		}

		Transform t = this.transform.Find ( ROULETTE_PATH + flg + ROULETTE_NUM + no.ToString () + "__v0");
		
		if (t != null)
		{
			t.gameObject.SetActive (active);
		} else {
			Debug.Log ("SetNumberActive Err:" + no);
		}
	}

	public void SetKakebanActive(int no, bool active)
	{
		string flg = "/";

		if (no == 0)
		{
			flg = "/" + KAKEBAN_L01; 
		} 
		else
		{
			flg = "/" + KAKEBAN_L03; 
		}

		// The board light and the win marker differ only in the name suffix, "_1__v0" against
		// "__v0"; number 0 sits under light01 and the others under light03.
		Transform t = this.transform.Find ( KAKEBAN_PATH + flg + no.ToString () + "_1__v0");
		
		if (t != null)
		{
			t.gameObject.SetActive (active);
		} else {
			Debug.Log ("SetKakebanActive Err:" + no);
		}
	}

	public void SetWinNumActive(int no, bool active)
	{
		string flg = "/";

		if (no == 0)
		{
			flg = "/" + KAKEBAN_L01; 
		} 
		else
		{
			flg = "/" + KAKEBAN_L03; 
		}

		Transform t = this.transform.Find ( KAKEBAN_PATH + flg + no.ToString () + "__v0");
		
		if (t != null)
		{
			t.gameObject.SetActive (active);
		} else {
			Debug.Log ("SetKakebanActive Err:" + no);
		}
	}

	public int GetRouletteNumber(int no)
	{
		return RouletteNumber [no];
	}

	public void getNumberPos(int number, ref Vector3 pos)
	{
		// Example: pocket 0 with RouletteRot 0 is at π/28 ≈ 0.112 rad, giving x ≈ 2.35 × 0.112 ≈
		// 0.26 and z ≈ 2.34 at height 0.59.
		float rad = mg_calc.mgAngleLimit(RouletteRot + (number * NUMBER_ROT) + NUMBER_ROT_HALF);

		pos [0] = NUM_IN_RADIUS * Mathf.Sin (rad);
		pos [1] = NUM_IN_HEIGHT;
		pos [2] = NUM_IN_RADIUS * Mathf.Cos (rad);
	}

	public int searchBallNearIndex(Vector3 pos)
	{
		float min_dis = 65535;
		Vector3 npos = new Vector3 (0, 0, 0);

		int index = 0;

		// Returns a pocket index, not the printed number; callers map it with GetRouletteNumber.
		// The starting value of 65535 only needs to exceed any real distance.
		for (int i = 0; i < RouletteWheel.NUMBER_MAX; i++)
		{
			this.getNumberPos (i, ref npos);

			if (Vector3.Distance (pos, npos) < (min_dis))
			{
				index = i;

				min_dis = Vector3.Distance (pos, npos);
			}
		}

		Debug.Log ("number = " + RouletteWheel.RouletteNumber [index]);

		return index;
	}

	private void Reset()
	{
		_wheelCamera.GetComponent<WheelCamera>().Reset();
	}

	private void Awake()
	{
		Instance = this;
		SetCameraEnabled( false );
	}

	private void Start()
	{
		Reset();

		_isStarted = true;
	}

	private void Update()
	{
		// The wheel turns by a quarter pocket, π/56 rad (about 3.2°), each frame, so its speed
		// follows the frame rate.
		RouletteRot = mg_calc.mgAngleLimit(RouletteRot - NUMBER_ROT * 0.25f);

		_wheel.transform.rotation = Quaternion.Euler (0, RouletteRot * Mathf.Rad2Deg, 0);
	}

	void OnDestroy()
	{
		Instance = null;
	}

	enum RS
	{
		NONE,
		START,
		START_MES,
		BET_NONE,
		BET_START,
		BET_OK,
		BETEND_YESNO,
		BETEND_YES,
		ROULETTE_START,
		ROULETTE_ROT,
		KEY_WAIT,
		ROULETTE_PAYOUT,
		MORE_ROULETTE_WAIT,
		FADEOUT,
		NO_COIN,
	}

}
