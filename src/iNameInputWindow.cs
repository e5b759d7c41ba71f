using UnityEngine;

/// <summary>
/// The name entry window: what is named (the player or a monster team) and the keyboard it
/// offers (kana or the alphabet). The typed name is kept by CSTR_NAMEREGIST_.
/// </summary>
public class iNameInputWindow : MonoBehaviour
{
	public enum eMode
	{
		Player,
		MonsterTeam,
	}

	public enum eInputLangMode
	{
		JAPANESE,
		ALPHABET,
	}
}
