using UnityEngine;

/// <summary>
/// A bet on the roulette table: its coins, its odds and the numbers it covers, at the marker
/// position it was placed at. Touched while the table takes bets back, it opens the delete prompt
/// beside it.
/// </summary>
public class BetToken : MonoBehaviour
{
	/// <summary>Where the delete prompt opens, from the token.</summary>
	static readonly Vector3 DELETE_BUTTON_OFFSET = new Vector3(0f, 60f, 0f);

	public int betValue;
	public int betOdds;
	public Vector2 markerPosition;
	public int[] numbers = new int[0];
	public UILabel _label;

	public bool IsCover(int number)
	{
		return System.Array.IndexOf(numbers, number) >= 0;
	}

	public void SetValue(int value)
	{
		betValue = value;
		_label.text = value.ToString();
	}

	void OnClick()
	{
		RouletteTable table = RouletteTable.Instance;
		if (table != null && table.CanCollectBetCoin()) {
			table.DispDeleteBetButton(this, transform.position + DELETE_BUTTON_OFFSET);
		}
	}
}
