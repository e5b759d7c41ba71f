using UnityEngine;

/// <summary>
/// The coins of the bet being set, shown as a count in the bet coin window.
/// </summary>
public class CoinSet : MonoBehaviour
{
	public UILabel _label;

	public void Reset()
	{
		SetBetNum(0);
	}

	public void SetBetNum(int num)
	{
		_label.text = num.ToString();
	}
}
