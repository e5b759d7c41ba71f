/// <summary>
/// A battle character as the action calculations see it (actor or target of ActCalcInfo).
/// </summary>
public class BTL_TARGET_INFO : CppClass
{
	private BTL_CHARA_INFO m_chara;

	public static implicit operator bool(BTL_TARGET_INFO info)
	{
		return info != null;
	}

	public void SetCharaInfo(BTL_CHARA_INFO chara)
	{
		m_chara = chara;
	}

	public BTL_CHARA_INFO GetCharaInfo()
	{
		return m_chara;
	}

	/// <summary>The character's resistance to tension (how many tension levels it takes off).</summary>
	public int GetTameDefense()
	{
		return (m_chara != null) ? m_chara.sts_param.tame_defence : 0;
	}
}
