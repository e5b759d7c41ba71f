/*
 * Displays a bet-coin total as eight digit drums and animates each change. AddCasinoBetCoin splits
 * the old and new totals into decimal digits and sets a per-frame step for each digit. Update then
 * calls CasinoBetCoinDrumStep every frame, which moves the digits toward their targets, turns each
 * digit into an X-axis angle via GetCoinDramRoll2 and rotates the drums. casino_coin_old holds the
 * shown total, and IsAllStop is true once it equals casino_coin_end. Type 0 turns each digit
 * straight to its target; type 1 advances the whole total by a fixed amount per frame and carries
 * between digits.
 */
using UnityEngine;

public class CoinCounter : MonoBehaviour
{
	private const int MAX_NUMBER_NUM = 8;

	public GameObject coin_number_prefab;
	private GameObject[] counters = new GameObject[MAX_NUMBER_NUM];

	public int slot_bet_coin = 0;	//賭けているメダルの数

	private float casino_coin_add = 0;
	private float casino_coin_old = 0;
	private float casino_coin_end = 0;
	private float[] casino_add = new float[MAX_NUMBER_NUM];
	private float[] casino_coin_add2 = new float[MAX_NUMBER_NUM];
	private float[] casino_add_step = new float[MAX_NUMBER_NUM];

	/// <summary>
	/// Per-digit state, with index 0 as the ones place: keta1 is the shown digit (fractional while
	/// moving), keta2 is the target digit, and stop marks digits that have reached it.
	/// </summary>
	private float[] casino_coin_keta1 = new float[MAX_NUMBER_NUM];
	private float[] casino_coin_keta2 = new float[MAX_NUMBER_NUM];
	private bool[] casino_coin_stop = new bool[MAX_NUMBER_NUM];

	private int casino_coin_drum_roll_type = 0;


	// Use this for initialization
	void Start()
	{
		for (int i = 0; i < MAX_NUMBER_NUM; i++)
		{
			// Drums are 240 units apart toward negative x, so the ones drum is at x = 0 and the
			// higher places follow.
			counters[i] = (GameObject)(Instantiate (coin_number_prefab, new Vector3 (-240.0f * i, 0, 0), Quaternion.identity));
			counters[i].transform.parent = transform;

			counters [i].transform.rotation = Quaternion.Euler (0, 180, 0);
			casino_add [i] = 0;
			casino_add_step [i] = 0;
		}

		transform.localPosition = new Vector3 (265, -340, 44);
		transform.localScale = new Vector3 (0.074f, 0.074f, 0.074f);
	}

	//スロットで掛けたメダルの枚数を増やす
	//増やす数　増える時間　ドラムの種類
	public void AddCasinoBetCoin( int _Add, int _Cnt = 30 , int _Type = 0 )
	{
		// The start is slot_bet_coin, the stored total, not the shown one, so a call made
		// mid-animation begins from the previous target.
		casino_coin_old = slot_bet_coin;
		casino_coin_end = casino_coin_old + _Add;

		int keta1 = 0;
		int keta2 = 0;

		//現在のメダルの枚数　ドラムを回す前
		int old_coin = (int)casino_coin_old;

		//増やした後の枚数　ドラム回し後
		int new_coin = (int)casino_coin_end;

		//通常ドラム回し
		if (_Type == 0)
		{
			for (int i = 0; i < MAX_NUMBER_NUM; i++)
			{
				//1の位の数を取得
				keta1 = old_coin % 10;
				keta2 = new_coin % 10;
				//次の位の数へ
				old_coin /= 10;
				new_coin /= 10;

				//上と同じ、下からみたドラムの位置
				casino_coin_keta1 [i] = keta1;
				casino_coin_keta2 [i] = keta2;


				//終了チェック
				//1の位と次の位が同じならば（終わっているから）
				if(keta1 == keta2)
				{
					casino_coin_add2[i] = 0;
					casino_coin_stop[i] = true;
				}
				//終わっていないならば
				else
				{
					// Each digit travels its own difference over _Cnt frames, with no carry. For 7
					// plus 15 with _Cnt 30, the ones digit moves from 7 to 2 at -5/30 per frame,
					// turning back, and the tens digit moves from 0 to 2 at 2/30.
					casino_coin_add2[i] = ( keta2 - keta1 ) / (float)( _Cnt );
					casino_coin_stop[i] = false;
				}
			}
		}
		//ドラムが
		else if (_Type == 1)
		{
			casino_coin_add = _Add / (float)_Cnt;

			for (int i = 0; i < MAX_NUMBER_NUM; i++)
			{
				keta1 = old_coin % 10;
				keta2 = new_coin % 10;
				old_coin /= 10;
				new_coin /= 10;

				casino_coin_keta1[i] = keta1;
				casino_coin_keta2[i] = keta2;

				if(keta1==keta2)
				{
					casino_coin_stop[i] = true;
				}
				else
				{
					casino_coin_stop[i] = false;
				}
			}

			// wa is _Add shifted right one place per digit, so each moving digit gets its share of
			// the total rate: _Add 25 with _Cnt 25 gives 1.0 per frame for the ones and 0.08 for
			// the tens. A digit whose next higher digit moves is marked unstopped even if it is
			// unchanged, so carries can pass through it.
			int wa = _Add;
			for (int i = 0; i < MAX_NUMBER_NUM - 1; i++)
			{
				if (casino_coin_stop[i + 1])
				{
					if (casino_coin_stop[i])
					{
						casino_coin_add2[i] = 0;
					}
					else
					{
						casino_coin_add2[i] = wa / (float)( _Cnt );
					}
				}
				else
				{
					casino_coin_add2[i] = wa / (float)( _Cnt );
					casino_coin_stop[i] = false;
				}
				wa = wa / 10;
			}

			if (casino_coin_stop[MAX_NUMBER_NUM - 1])
			{
				casino_coin_add2[MAX_NUMBER_NUM - 1] = 0;
			}
			else
			{
				casino_coin_add2[MAX_NUMBER_NUM - 1] = wa / (float)( _Cnt );
			}
		}

		casino_coin_drum_roll_type = _Type;

		slot_bet_coin += _Add;
	}

	//ドラム回し計算
	//引数　（回転後のラジジャン＊位置）
	private void GetCoinDramRoll2(float[] _Out, float coins, float old_coins, int type = 0)
	{
		for (int i = 0; i < MAX_NUMBER_NUM; i++)
		{
			_Out[i] = 0;
		}

		float dis = coins - old_coins;

		//移動なし（表示合っている時）
		if (dis == 0)
		{
			//ドラム回し後の位置から（90度の位置を出して
			for (int i = 0; i < MAX_NUMBER_NUM; i++)
			{
				////ドラム回し時の位の数から角度を出す
				_Out [i] = ( Mathf.PI / 10.0f ) * 2 * casino_coin_keta1 [i];
			}
		}
		else
		{
			//通常ドラム回し
			if (type == 0)
			{
				for (int i = 0; i < MAX_NUMBER_NUM; i++)
				{
					_Out [i] = ( Mathf.PI / 10.0f ) * 2 * casino_coin_keta1 [i];
				}
			}


			//珍しく全体ドラム回し
			else if (type == 1)
			{
				for (int i = 0; i < MAX_NUMBER_NUM; i++)
				{
					//1から9まで
					if (casino_coin_stop [i] == false)
					{
						// Type 1 advances the digit value itself and wraps negatives by adding 10,
						// so 0.0 stepped down by 0.2 becomes 9.8.
						casino_coin_keta1 [i] += casino_coin_add2[i];

						if (casino_coin_keta1 [i] < 0)
						{
							casino_coin_keta1 [i] = 10 + casino_coin_keta1 [i];

						}
					}
				}

				float add01;
				for (int i = 1; i < MAX_NUMBER_NUM; i++)
				{
					if (casino_coin_stop [i] == false)
					{
						// Carry: the amount by which the lower digit exceeds 9 is added to this
						// digit. When counting down, the offset is measured from 10 instead.
						if (casino_coin_keta1 [i - 1] > 9)
						{
							if (dis < 0)
							{
								add01 = casino_coin_keta1 [i - 1] - 10;
							}
							else
							{
								add01 = casino_coin_keta1 [i - 1] - 9;
							}

							casino_coin_keta1 [i] += add01;

							if (casino_coin_keta1 [i] < 0)
							{
								casino_coin_keta1 [i] = 10 + casino_coin_keta1 [i];
							}
						}
					}
				}

				for (int i = 0; i < MAX_NUMBER_NUM; i++)
				{
					_Out [i] = ( Mathf.PI / 10.0f ) * 2 * casino_coin_keta1 [i];
				}
			}
		}
	}

	//回賭数増やす
	private void CasinoBetCoinDrumStep()
	{
		//現在賭けた枚数
		int new_coins = (int)( casino_coin_end );
		float[] angle = new float[MAX_NUMBER_NUM];

		//通常ドラム回し
		if (casino_coin_drum_roll_type == 0)
		{
			for (int i = 0; i < MAX_NUMBER_NUM; i++)
			{
				//増える速度よりも近ければ
				if (Mathf.Abs (casino_coin_keta2 [i] - casino_coin_keta1 [i]) <= Mathf.Abs (casino_coin_add2 [i]))
				{
					casino_coin_keta1 [i] = casino_coin_keta2 [i];
					casino_coin_stop [i] = true;
					// Each call recomputes every angle, so the call made for the last digit
					// decides this frame's angles.
					GetCoinDramRoll2 (angle, casino_coin_end, casino_coin_old, 0);
				}

				//速いならば
				else
				{
					GetCoinDramRoll2 (angle, casino_coin_end, casino_coin_old, 0);
					casino_coin_keta1 [i] += casino_coin_add2 [i];
				}
			}

			int im = 1;
			float wa = 0;
			bool stop_flg = true;
			for (int i = 0; i < MAX_NUMBER_NUM; i++)
			{
				// wa rebuilds the shown total from the digits: keta1 {2.5, 1.2} gives 2.5 + 12 =
				// 14.5, which is stored truncated as 14.
				wa += casino_coin_keta1 [i] * im;
				im *= 10;

				if (casino_coin_stop [i] == false)
				{
					stop_flg = false;
				}
			}

			if (stop_flg == true)
			{
				casino_coin_old = casino_coin_end;
			}
			else
			{
				casino_coin_old = (int)wa;
			}
		}

		//全体ドラム回し
		else if (casino_coin_drum_roll_type == 1)
		{
			if (new_coins == casino_coin_old)
			{
				return;
			}

			//増える量よりも近いならば
			if (Mathf.Abs (new_coins - casino_coin_old) <= Mathf.Abs (casino_coin_add))
			{
				// This is set before GetCoinDramRoll2 so that it sees zero distance and draws the
				// target digits without advancing them again.
				casino_coin_old = new_coins;

				for (int i = 0; i < MAX_NUMBER_NUM; i++)
				{
					casino_coin_keta1 [i] = casino_coin_keta2 [i];
					casino_coin_stop [i] = true;
				}

				GetCoinDramRoll2 (angle, new_coins, casino_coin_old, 1);
			}

			//離れているならば
			else
			{
				GetCoinDramRoll2 (angle, casino_coin_old + casino_coin_add, casino_coin_old, 1);
				casino_coin_old += casino_coin_add;
			}
		}


		for (int i = 0; i < MAX_NUMBER_NUM; i++)
		{
			// Angles are in radians; each becomes the X Euler angle in degrees.
			float rad = angle [i] * Mathf.Rad2Deg;
			counters [i].transform.rotation = Quaternion.Euler (rad, 180, 0);
		}
	}

	//回っているかの判定
	public bool IsAllStop()
	{
		if (casino_coin_end == casino_coin_old)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	// Update is called once per frame
	void Update()
	{
		CasinoBetCoinDrumStep ();
	}
}
