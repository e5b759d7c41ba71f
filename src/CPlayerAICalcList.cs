using System.Collections.Generic;

/// <summary>The formulas of the player-AI data, by id.</summary>
public class CPlayerAICalcList
{
	private Dictionary<int, CPlayerAICalc> m_calc = new Dictionary<int, CPlayerAICalc>();

	public void Add(CPlayerAICalc calc)
	{
		m_calc[calc.ID] = calc;
	}

	/// <summary>The formula of an id, null when there is none.</summary>
	public CPlayerAICalc GetCalc(int id)
	{
		CPlayerAICalc calc;
		return m_calc.TryGetValue(id, out calc) ? calc : null;
	}
}
