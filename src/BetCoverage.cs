using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The betting table: its cells (tableRects, indexed by the printed number, in the table's own
/// coordinates) and what a touch on it covers. A point covers every number whose cell, grown by
/// EDGE on each side, holds it: the middle of a cell covers its number, a line between two cells
/// both, a crossing the cells around it. The marker goes to the middle of what the grown cells
/// share, and a bet there pays NUMBER_MAX / (numbers covered) times its coins. The table takes a
/// touch while the bet coin window is out (its tween played forward) and no bet is being set
/// (while one is, the covered cells blink).
/// </summary>
public class BetCoverage : MonoBehaviour
{
	const float EDGE = 10f;
	static readonly Vector3 PLACE_BET_BUTTON_OFFSET = new Vector3(0f, 60f, 0f);

	public Rect[] tableRects = new Rect[RouletteWheel.NUMBER_MAX];
	/// <summary>The cells' colour tweens (by number), played while a bet on them is set.</summary>
	public TweenColor[] tileTweens = new TweenColor[RouletteWheel.NUMBER_MAX];
	public GameObject marker;
	public GameObject placeBetButton;
	public TweenPosition betCoinWindowTween;

	public bool validPosition;
	public Vector2 markerPosition;
	public int betOdds;

	List<int> coverNumbers = new List<int>();
	bool isTileTween;

	void Update()
	{
		if (!Input.GetMouseButtonDown(0) || isTileTween || betCoinWindowTween.factor <= 0f) {
			return;
		}
		// A touch in screen pixels; the interface has its origin at the screen's centre.
		Vector3 touch = Input.mousePosition;
		Vector3 pos = new Vector3(touch.x - Screen.width * 0.5f, touch.y - Screen.height * 0.5f, 0f) - transform.position;
		UpdateCoverage(new Vector2(pos.x, pos.y), true);
	}

	/// <summary>Takes what a point of the table covers (isTouch false: nothing).</summary>
	public void UpdateCoverage(Vector2 pos, bool isTouch)
	{
		coverNumbers.Clear();
		float xMin = float.MinValue, yMin = float.MinValue, xMax = float.MaxValue, yMax = float.MaxValue;
		if (isTouch) {
			for (int no = 0; no < tableRects.Length; no++) {
				Rect r = tableRects[no];
				Rect grown = new Rect(r.x - EDGE, r.y - EDGE, r.width + EDGE * 2f, r.height + EDGE * 2f);
				if (grown.Contains(pos)) {
					coverNumbers.Add(no);
					xMin = Mathf.Max(xMin, grown.xMin);
					yMin = Mathf.Max(yMin, grown.yMin);
					xMax = Mathf.Min(xMax, grown.xMax);
					yMax = Mathf.Min(yMax, grown.yMax);
				}
			}
		}

		validPosition = coverNumbers.Count > 0;
		if (!validPosition) {
			marker.SetActive(false);
			return;
		}
		markerPosition = new Vector2((xMin + xMax) * 0.5f, (yMin + yMax) * 0.5f);
		betOdds = RouletteWheel.NUMBER_MAX / coverNumbers.Count;
		RouletteTable.Instance.magunitude = betOdds;

		marker.SetActive(true);
		marker.transform.localPosition = new Vector3(markerPosition.x, markerPosition.y, -1f);
		placeBetButton.transform.position = marker.transform.position + PLACE_BET_BUTTON_OFFSET;
		RouletteSeCall.Play(RouletteSeCall.RouletteSeId.ROU_CURSOR);
		Debug.Log("[roulette] table covers " + string.Join(",", coverNumbers) + " (x" + betOdds + ")");
	}

	/// <summary>The numbers the table covers now.</summary>
	public int[] GetCoverNumbers()
	{
		return coverNumbers.ToArray();
	}

	/// <summary>Makes the covered cells blink while their bet is set.</summary>
	public void StartTileTweenColor()
	{
		isTileTween = true;
		foreach (int no in coverNumbers) {
			tileTweens[no].style = UITweener.Style.PingPong;
			tileTweens[no].Play(true);
		}
	}

	public void StopTileTweenColor()
	{
		isTileTween = false;
		foreach (TweenColor tween in tileTweens) {
			tween.PlayImmediate(false);
		}
	}
}
