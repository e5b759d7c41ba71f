using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bets on the roulette table: one token per marker position, holding its coins, its odds and
/// the numbers the table's coverage held when it was placed. After a spin TestBestsForWin adds up
/// what the tokens covering the winning number pay: each its coins times its odds.
/// </summary>
public class BetManager : MonoBehaviour
{
	public BetCoverage _betCoverage;
	/// <summary>The token copied for each new bet (kept inactive in the view).</summary>
	public BetToken _tokenPrefab;

	List<BetToken> _tokens = new List<BetToken>();
	int _winCoins;

	/// <summary>True when some bet covers the number.</summary>
	public bool CheckBestsToken(int number)
	{
		foreach (BetToken token in _tokens) {
			if (token.IsCover(number)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>The bet placed at a marker position, or null.</summary>
	public BetToken GetBetToken(Vector2 pos)
	{
		foreach (BetToken token in _tokens) {
			if (token.markerPosition == pos) {
				return token;
			}
		}
		return null;
	}

	/// <summary>Sets the coins of the bet at pos; a new position gets a new token covering what the table covers now.</summary>
	public void SetBet(Vector2 pos, int value, int odds)
	{
		BetToken token = GetBetToken(pos);
		if (token == null) {
			GameObject go = (GameObject)Instantiate(_tokenPrefab.gameObject);
			token = go.GetComponent<BetToken>();
			token.markerPosition = pos;
			token.numbers = _betCoverage.GetCoverNumbers();
			go.name = "Token_" + string.Join("_", token.numbers);
			go.transform.parent = _betCoverage.transform;
			go.transform.localPosition = new Vector3(pos.x, pos.y, -1f);
			go.transform.localScale = Vector3.one;
			go.SetActive(true);
			_tokens.Add(token);
		}
		token.SetValue(value);
		token.betOdds = odds;
		Debug.Log("[roulette] bet " + value + " on " + string.Join(",", token.numbers) + " (x" + odds + ")");
	}

	/// <summary>Forgets a bet (its owner destroys the token).</summary>
	public void RemoveBet(BetToken token)
	{
		_tokens.Remove(token);
	}

	/// <summary>Takes every bet off the table.</summary>
	public void Reset()
	{
		foreach (BetToken token in _tokens) {
			NGUITools.Destroy(token.gameObject);
		}
		_tokens.Clear();
		_winCoins = 0;
	}

	public void TestBestsForWin(int number)
	{
		_winCoins = 0;
		foreach (BetToken token in _tokens) {
			if (token.IsCover(number)) {
				_winCoins += token.betValue * token.betOdds;
			}
		}
		Debug.Log("[roulette] number " + number + ": bets pay " + _winCoins);
	}

	public int GetWinCoins()
	{
		return _winCoins;
	}
}
