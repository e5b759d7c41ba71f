/*
 * Builds and spins one of three slot reels, each a ring of 21 picture objects whose layout comes
 * from pict_indices by machine type and reel id. CreateDrum runs first; StartSpinning then picks a
 * random stop face. From there Update runs a per-frame state machine: accelerate to MAX_SPEED,
 * wait for a stop request, wait until the reel nears a point nine faces before the stop face,
 * decelerate, then snap onto the stop face. A stopped reel reports to SlotController and asks it
 * to stop the next reel, so the reels stop in the order 0, 1, 2.
 */
using UnityEngine;

public class DrumController : MonoBehaviour
{
	public float speed = 0.0f;
	public GameObject[] slotpict_prefabs = new GameObject[7];	//スロット回る画像

	public const int DRUM_FACE_NUM = 21;
	public const int DRUM_NUM = 3;
	/// <summary>
	/// One face spans 2π/21 rad, about 0.299 rad (17.1°).
	/// </summary>
	private const float ROT_1 = ( 360.0f / DRUM_FACE_NUM ) * Mathf.PI / 180.0f; //スロットドラムが回る角度
	public bool stop_request_flg { get; set; }

	//最低速度
	private const float MIN_SPEED = 0.02f;

	//最高速度
	private const float MAX_SPEED = 0.16f;


	private int _id;

	//減速を開始する時間
	private float _start_slowdown_time;

	//ドラムの番号
	private int _hiti;

	//ドラム回る前の角度
	private float _hit_rot;

	//ドラムの角度
	private float _drum_rot;

	//ドラムの種類
	private int _machine_type;

	//回り始めたかどうか
	private bool _spinning = false;

	//最後に減速しているかどうか
	private bool _stop_step = false;

	//ドラムの種類ごとの図柄の並び
	private int[,,] pict_indices = new int[,,] {
		{
			{ 6, 5, 2, 1, 4, 3, 1, 2, 4, 2, 3, 1, 3, 2, 6, 2, 2, 1, 2, 4, 7 },
			{ 6, 2, 5, 3, 2, 4, 1, 4, 3, 2, 3, 4, 5, 3, 2, 1, 4, 2, 3, 1, 7 },
			{ 6, 3, 2, 5, 1, 2, 4, 3, 1, 2, 3, 1, 2, 4, 3, 1, 2, 1, 3, 4, 7 }
		},
		{
			{ 2, 1, 1, 1, 5, 4, 1, 2, 6, 3, 2, 4, 6, 1, 3, 4, 1, 2, 5, 3, 7 },
			{ 2, 3, 1, 4, 1, 2, 3, 2, 4, 1, 2, 1, 5, 2, 3, 2, 1, 2, 6, 1, 7 },
			{ 1, 3, 4, 2, 1, 3, 4, 2, 1, 3, 6, 1, 7, 4, 1, 2, 5, 3, 2, 3, 7 }
		},
		{
			{ 5, 3, 4, 2, 1, 2, 3, 4, 1, 5, 2, 1, 3, 1, 2, 3, 1, 4, 1, 6, 7 },
			{ 5, 2, 4, 2, 1, 2, 3, 2, 1, 2, 4, 2, 3, 2, 4, 2, 1, 2, 3, 6, 7 },
			{ 5, 3, 1, 4, 3, 1, 7, 2, 1, 3, 2, 6, 4, 2, 1, 3, 5, 1, 3, 6, 7 }
		},
		{
			{ 5, 3, 1, 2, 4, 5, 3, 7, 2, 1, 3, 7, 4, 1, 2, 1, 2, 3, 4, 6, 7 },
			{ 1, 2, 3, 3, 4, 3, 2, 1, 2, 3, 1, 2, 5, 3, 2, 1, 3, 4, 2, 6, 7 },
			{ 5, 4, 2, 3, 1, 2, 7, 4, 2, 3, 1, 6, 2, 1, 2, 3, 4, 1, 6, 3, 7 }
		},
		{
			{ 2, 5, 1, 2, 6, 2, 1, 2, 5, 3, 2, 4, 2, 1, 3, 4, 1, 2, 6, 3, 7 },
			{ 2, 3, 6, 4, 1, 2, 3, 6, 4, 1, 6, 2, 6, 1, 3, 2, 6, 2, 5, 6, 7 },
			{ 1, 3, 4, 2, 1, 3, 4, 2, 1, 3, 5, 1, 7, 4, 1, 2, 6, 3, 3, 2, 7 }
		},
		{
			{ 6, 2, 3, 1, 2, 3, 4, 1, 2, 6, 2, 1, 3, 2, 1, 5, 1, 2, 4, 2, 7 },
			{ 5, 2, 4, 3, 2, 6, 1, 2, 4, 3, 1, 5, 2, 3, 4, 7, 2, 3, 1, 2, 7 },
			{ 5, 1, 2, 4, 3, 2, 6, 2, 3, 5, 4, 2, 3, 2, 1, 3, 2, 1, 2, 3, 7 }
		},
		{
			{ 4, 1, 2, 3, 4, 6, 1, 2, 3, 4, 1, 2, 5, 1, 3, 1, 2, 3, 6, 5, 7 },
			{ 6, 1, 2, 3, 4, 2, 3, 4, 1, 2, 5, 1, 3, 2, 4, 2, 1, 3, 4, 5, 7 },
			{ 6, 4, 3, 2, 1, 7, 1, 4, 2, 6, 3, 2, 1, 4, 3, 1, 2, 4, 1, 5, 7 }
		},
		{
			{ 4, 3, 1, 2, 1, 3, 4, 2, 1, 3, 2, 1, 3, 4, 2, 1, 5, 2, 3, 6, 7 },
			{ 1, 3, 2, 4, 1, 2, 3, 5, 4, 3, 2, 3, 4, 1, 4, 2, 3, 5, 2, 6, 7 },
			{ 4, 2, 1, 2, 2, 6, 2, 3, 1, 3, 2, 4, 2, 1, 3, 4, 1, 2, 5, 6, 7 }
		},
		{
			{ 6, 4, 3, 2, 1, 2, 3, 1, 2, 4, 2, 1, 3, 4, 1, 3, 2, 1, 3, 5, 7 },
			{ 6, 1, 2, 3, 2, 5, 6, 4, 2, 1, 3, 2, 1, 2, 1, 2, 4, 2, 3, 5, 7 },
			{ 4, 1, 2, 3, 2, 4, 2, 1, 3, 2, 2, 1, 2, 3, 4, 2, 1, 6, 1, 5, 7 }
		},
		{
			{ 2, 6, 1, 2, 5, 2, 1, 2, 6, 3, 2, 4, 2, 1, 3, 4, 1, 2, 5, 3, 7 },
			{ 2, 3, 5, 4, 1, 2, 3, 5, 4, 1, 5, 2, 5, 1, 3, 2, 5, 2, 6, 5, 7 },
			{ 1, 3, 4, 2, 1, 3, 4, 2, 1, 3, 6, 1, 7, 4, 1, 2, 5, 3, 3, 2, 7 }
		},
		{
			{ 5, 1, 3, 2, 1, 2, 3, 7, 1, 3, 2, 6, 4, 2, 1, 2, 3, 1, 2, 6, 7 },
			{ 5, 2, 3, 6, 2, 1, 5, 4, 2, 6, 3, 2, 1, 3, 2, 6, 1, 4, 2, 6, 7 },
			{ 2, 3, 1, 2, 4, 6, 1, 2, 1, 3, 2, 5, 6, 2, 1, 3, 2, 1, 2, 3, 7 }
		},
		{
			{ 3, 1, 7, 1, 5, 2, 1, 4, 3, 1, 2, 3, 1, 5, 1, 2, 3, 6, 1, 4, 7 },
			{ 3, 1, 2, 6, 3, 2, 1, 2, 1, 6, 3, 2, 3, 5, 2, 1, 3, 1, 2, 4, 7 },
			{ 4, 1, 6, 3, 2, 4, 3, 1, 2, 4, 1, 3, 5, 2, 1, 4, 2, 3, 1, 4, 7 }
		},
		{
			{ 6, 2, 1, 2, 3, 1, 6, 3, 7, 2, 5, 1, 2, 4, 1, 2, 5, 2, 7, 5, 7 },
			{ 6, 1, 2, 5, 3, 2, 5, 2, 3, 1, 5, 2, 7, 5, 3, 2, 1, 4, 2, 5, 7 },
			{ 6, 2, 4, 1, 3, 7, 1, 3, 2, 1, 2, 5, 2, 2, 1, 2, 3, 2, 3, 4, 7 }
		},
		{
			{ 4, 2, 1, 2, 2, 6, 2, 3, 1, 3, 2, 4, 2, 1, 3, 4, 1, 2, 5, 6, 7 },
			{ 2, 3, 2, 4, 1, 2, 3, 5, 4, 3, 3, 2, 4, 1, 3, 2, 4, 5, 2, 6, 7 },
			{ 4, 3, 1, 2, 1, 3, 4, 2, 1, 3, 2, 1, 3, 4, 2, 1, 5, 2, 3, 6, 7 }
		},
		{
			{ 3, 1, 2, 3, 7, 4, 2, 3, 5, 1, 2, 4, 2, 1, 6, 2, 3, 4, 2, 5, 7 },
			{ 3, 2, 1, 2, 3, 1, 2, 3, 2, 4, 5, 3, 2, 6, 2, 3, 4, 2, 1, 5, 7 },
			{ 2, 4, 2, 1, 5, 1, 2, 3, 1, 2, 6, 2, 1, 4, 3, 2, 1, 3, 2, 6, 7 }
		},
		{
			{ 6, 3, 2, 5, 1, 2, 4, 3, 1, 2, 3, 1, 2, 4, 3, 1, 2, 1, 3, 4, 7 },
			{ 6, 2, 5, 4, 2, 3, 1, 4, 2, 3, 3, 4, 5, 3, 2, 1, 4, 2, 3, 2, 7 },
			{ 6, 5, 2, 1, 4, 3, 1, 2, 4, 2, 3, 1, 3, 2, 6, 2, 2, 1, 2, 4, 7 }
		}
	};


	// ドラム回す
	public void CreateDrum( int _ID, int _MachineType )
	{
		_id = _ID;
		_machine_type = _MachineType;

		for ( int i = 0; i < DRUM_FACE_NUM; i++ )
		{
			// Face i sits i × 360/21 degrees around the X axis on a circle of radius 20 and is
			// rotated by the same angle.
			float angle_deg = i * ( 360.0f / DRUM_FACE_NUM );
			float angle_rad = angle_deg * Mathf.PI / 180.0f;


			//　回転させる出発点を回転し終わった時に合わせたいので、
			// (-Sin.-cos)と、違う点は回転と、スロットの大きさをちょうど0.11にすると元標準でちょうど止まる

			Vector3 pos = new Vector3( 0.0f, Mathf.Sin( -angle_rad ), -Mathf.Cos( -angle_rad ) ) * -20.0f;

			Quaternion rot = Quaternion.Euler( -angle_deg, 0, 0 );

			// Symbol numbers are 1-based: value n selects slotpict_prefabs[n - 1].
			int number = pict_indices[_machine_type, _id, i];

			GameObject go = ( GameObject )Instantiate( slotpict_prefabs[number - 1], pos, rot );
			go.transform.parent = transform;
		}

		switch ( _id )
		{
		case 0:
			this.transform.position = new Vector3( -152.0f, 0.0f, 280.0f );
			break;

		case 1:
			this.transform.position = new Vector3( 0.0f, 0.0f, 280.0f );
			break;

		case 2:
			this.transform.position = new Vector3( 152.0f, 0.0f, 280.0f );
			break;
		}


		_spinning = false;
		InitParams();
		// The reel starts out showing the random stop face chosen by InitParams.
		_drum_rot = _hit_rot;
		this.transform.localScale = new Vector3( 0.11f, 0.11f, 0.11f );
		transform.rotation = Quaternion.Euler( -_drum_rot * Mathf.Rad2Deg + 180, 0, 180 );
	}

	//データ　初期化　減速開始時間　ドラムの位置　止まる位置　速度　
	private void InitParams()
	{
		speed = 0.0f;

		//1回目
		//減速開始　1.5秒間後　0.2秒間＋の時間
		if (_id == 0)
		{
			// Only reel 0 gets a timer, 1.5 to 1.7 s of real time ahead. The other reels wait at
			// float.MaxValue until SetStartSlowdownTime is called or stop_request_flg is set from
			// outside.
			_start_slowdown_time = Time.realtimeSinceStartup + (1.5f + Random.Range(0.0f, 0.2f));
		}

		else
		{
			//時間を超えない
			_start_slowdown_time = float.MaxValue;
		}

		//位置　21個
		_hiti = Random.Range( 0, DRUM_FACE_NUM );

		//ドラムがある位置を回る前の角度　位置＊　ドラム止まった時の角度
		_hit_rot = mg_calc.mgAngleLimit(ROT_1 * _hiti);

		stop_request_flg = false;
		_stop_step = false;
	}

	//ドラムの角度から設定した場所の図柄の番号をだす（どの図柄なのか）
	public int GetTile(int _Offset)
	{
		// Adding DRUM_FACE_NUM keeps the index non-negative for offsets down to -21; _hiti 20 with
		// offset 1 gives 42 % 21 = 0.
		int number = pict_indices[_machine_type, _id, ( _hiti + _Offset + DRUM_FACE_NUM ) % DRUM_FACE_NUM];

		return number;
	}

	//減速
	private float GetAngleInterval( float s, float e, int flg = 0 )
	{
		s = mg_calc.mgAngleLimit( s );
		e = mg_calc.mgAngleLimit( e );

		// v is the turn from s to e in radians. flg > 0 keeps it non-negative, flg < 0 keeps it
		// non-positive, and flg 0 picks the shorter way: s 0.1 and e 6.2 give 6.1, which becomes
		// about -0.183.
		float v = e - s;

		if ( flg > 0 )
		{
			if ( v < 0 )
			{
				v += 2 * Mathf.PI;
			}
		}
		else if ( flg < 0 )
		{
			if ( v > 0 )
			{
				v -= 2 * Mathf.PI;
			}
		}
		else
		{
			if ( v > Mathf.PI )
			{
				v -= 2 * Mathf.PI;
			}

			if ( v < -Mathf.PI )
			{
				v += 2 * Mathf.PI;
			}
		}

		return v;
	}

	//回るスタート　最初のデータを設定
	public void StartSpinning()
	{
		_spinning = true;
		InitParams();
	}

	//減速を設定
	public void SetStartSlowdownTime(float time)
	{

		_start_slowdown_time = time;
	}

	// Update is called once per frame
	void Update()
	{
		if ( !_spinning ) return;

		if ( _stop_step )
		{
			// Speed falls by 0.005 per frame to a floor of 0.02. From 0.16 it drops below 0.04
			// after about 25 frames, and only then is the stop face checked.
			speed -= 0.005f;			//減速速度

			if ( speed < MIN_SPEED )
			{
				speed = MIN_SPEED;
			}

			//ドラムが止まる時間
			if ( speed < 0.04f )
			{
				float hiti = mg_calc.mgAngleLimit( _hit_rot );
				float rot = mg_calc.mgAngleLimit( _drum_rot );
				float delta = Mathf.Abs( GetAngleInterval( rot, hiti, 0 ) );

				//止まった時
				if ( delta <= MIN_SPEED || delta >= Mathf.PI - MIN_SPEED )
				{
					_drum_rot = _hit_rot;
					speed = 0.0f;
					SlotController.Instance.DrumFinishedMoving( _id );

					// Reel 2 is the last; reels 0 and 1 pass the stop on to the next id with time
					// 0.
					if ( _id != 2 )
					{
						SlotController.Instance.DrumStopRequest( _id + 1, 0.0f );
					}

					_spinning = false;
					_stop_step = false;
				}
			}
		}
		else if ( stop_request_flg )
		{
			// Slowing starts near the face nine places before the stop face, about 2.69 rad short
			// of it; for example, _hiti 12 gives face 3.
			int newHiti = _hiti - 9;

			if ( newHiti < 0 )
			{
				newHiti += 20;
			}

			float rad = mg_calc.mgAngleLimit( ROT_1 * newHiti );
			float rot = mg_calc.mgAngleLimit( _drum_rot );

			// The window is ± speed, the distance the reel covers in one frame.
			if ( rot <= rad + speed && rot >= rad - speed )
			{
				_stop_step = true;
			}
		}
		else
		{
			//加速速度
			speed += 0.03f;

			if (speed > MAX_SPEED)
			{
				speed = MAX_SPEED;
			}

			//最高速になったら
			if (speed >= MAX_SPEED)
			{
				//減速開始時間を超えたら
				if (Time.realtimeSinceStartup > _start_slowdown_time)
				{
					stop_request_flg = true;
				}
			}
		}

		// This runs after the state step, so on the snapping frame, with speed 0, the reel shows
		// the stop face; the Euler form matches CreateDrum.
		_drum_rot = mg_calc.mgAngleLimit(_drum_rot + speed);
		transform.rotation = Quaternion.Euler(-_drum_rot * Mathf.Rad2Deg + 180, 0, 180);
	}
}
