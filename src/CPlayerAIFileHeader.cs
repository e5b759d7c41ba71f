using System;
using System.Collections.Generic;

/// <summary>
/// The player-AI data (bin_ext/player_ai.txt, read by playerai_data.LoadAIFile): the formulas, the
/// action choices, the flow table and where each tactic's flow starts. Tab-separated lines, '#'
/// starts a comment:
/// <list type="bullet">
/// <item>CALC id tokens... : a formula in postfix order. A token is an integer, a float (with a
/// point), an operator (+ - * / &amp; | ^ &lt;= &lt; &gt;= &gt; == ! %), a function ($id, or a
/// DQ_PLAYERAI_VALUE name), a loop opening (PARTY, ENEMY, ACTOR, TARGET) or its close (END).</item>
/// <item>ACTION id second_check what... : NORMAL, ACTION_EFFECT_E names, ACTION_EFFECT_FLAG names
/// and action ids.</item>
/// <item>FLOW index ID progress calc_judge calc_score rnd_rate next_true next_false action
/// allow_score.</item>
/// <item>TACTIC PLAYER_AI_TYPE-name index : where the tactic's flow starts (index 0, the end of
/// every flow, for a tactic without one).</item>
/// </list>
/// </summary>
public class CPlayerAIFileHeader
{
	static readonly string[] OPERATOR = { "", "+", "-", "*", "/", "&", "|", "^", "<=", "<", ">=", ">", "==", "!", "%" };

	private CPlayerAICalcList					m_calc_list	= new CPlayerAICalcList();
	private CPlayerAIFlow[]						m_flow		= new CPlayerAIFlow[0];
	private Dictionary<int, CPlayerAIAction>	m_action	= new Dictionary<int, CPlayerAIAction>();
	private int[]								m_flow_top	= new int[Enum.GetValues(typeof(PLAYER_AI_TYPE)).Length];

	public CPlayerAICalcList GetCalcListHead()
	{
		return m_calc_list;
	}

	public CPlayerAICalc GetCalc(int id)
	{
		return m_calc_list.GetCalc(id);
	}

	public CPlayerAIFlow[] GetFlowTop()
	{
		return m_flow;
	}

	public int GetFlowOffset(PLAYER_AI_TYPE type)
	{
		return m_flow_top[(int)type];
	}

	public CPlayerAIFlow GetFlow(PLAYER_AI_TYPE type)
	{
		return m_flow[GetFlowOffset(type)];
	}

	/// <summary>The action choice of an id, null when there is none.</summary>
	public CPlayerAIAction GetPlayerAIAction(int id)
	{
		CPlayerAIAction action;
		return m_action.TryGetValue(id, out action) ? action : null;
	}

	/// <summary>Reads the data from its text; false when a line cannot be read.</summary>
	public bool Load(string text)
	{
		List<CPlayerAIFlow> flow = new List<CPlayerAIFlow>();
		foreach (string raw in text.Split('\n')) {
			string line = raw.TrimEnd('\r');
			int comment = line.IndexOf('#');
			if (comment >= 0) {
				line = line.Substring(0, comment);
			}
			string[] col = line.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (col.Length == 0) {
				continue;
			}
			switch (col[0]) {
			case "CALC":
				{
					CPlayerAICalc calc = new CPlayerAICalc();
					calc.ID = int.Parse(col[1]);
					calc.data = new VARIANT_DATA[col.Length - 2];
					for (int i = 2; i < col.Length; i++) {
						calc.data[i - 2] = ParseToken(col[i]);
						if ((object)calc.data[i - 2] == null) {
							Debug.LogError("player_ai: bad token " + col[i] + " in CALC " + calc.ID);
							return false;
						}
					}
					calc.length = calc.data.Length;
					m_calc_list.Add(calc);
				}
				break;
			case "ACTION":
				{
					CPlayerAIAction action = new CPlayerAIAction();
					action.ID = int.Parse(col[1]);
					action.second_check = int.Parse(col[2]);
					List<ACTION_EFFECT_E> effect = new List<ACTION_EFFECT_E>();
					List<int> ids = new List<int>();
					for (int i = 3; i < col.Length; i++) {
						ACTION_EFFECT_E e;
						ACTION_EFFECT_FLAG f;
						int id;
						if (col[i] == "NORMAL") {
							action.normal = true;
						} else if (int.TryParse(col[i], out id)) {
							ids.Add(id);
						} else if (Enum.TryParse(col[i], out e)) {
							effect.Add(e);
						} else if (Enum.TryParse(col[i], out f)) {
							action.flag |= (uint)f;
						} else {
							Debug.LogError("player_ai: bad action " + col[i] + " in ACTION " + action.ID);
							return false;
						}
					}
					action.effect = effect.ToArray();
					action.action_id = ids.ToArray();
					m_action[action.ID] = action;
				}
				break;
			case "FLOW":
				{
					int index = int.Parse(col[1]);
					CPlayerAIFlow f = new CPlayerAIFlow();
					f.ID = int.Parse(col[2]);
					f.progress = int.Parse(col[3]);
					f.calc_judge = int.Parse(col[4]);
					f.calc_score = int.Parse(col[5]);
					f.rnd_rate = int.Parse(col[6]);
					f.next_true = int.Parse(col[7]);
					f.next_false = int.Parse(col[8]);
					f.action = int.Parse(col[9]);
					f.allow_score = float.Parse(col[10], System.Globalization.CultureInfo.InvariantCulture);
					while (flow.Count <= index) {
						flow.Add(new CPlayerAIFlow());
					}
					flow[index] = f;
				}
				break;
			case "TACTIC":
				m_flow_top[(int)(PLAYER_AI_TYPE)Enum.Parse(typeof(PLAYER_AI_TYPE), col[1])] = int.Parse(col[2]);
				break;
			default:
				Debug.LogError("player_ai: bad line " + line);
				return false;
			}
		}
		if (flow.Count == 0) {
			flow.Add(new CPlayerAIFlow());
		}
		m_flow = flow.ToArray();
		return true;
	}

	/// <summary>One token of a formula; null when it is none of the kinds.</summary>
	static VARIANT_DATA ParseToken(string token)
	{
		int i;
		float f;
		if (int.TryParse(token, out i)) {
			return new VARIANT_DATA(i);
		}
		if (token.IndexOf('.') >= 0 && float.TryParse(token, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) {
			return new VARIANT_DATA(f);
		}
		int op = Array.IndexOf(OPERATOR, token);
		if (op > 0) {
			return new VARIANT_DATA(op, VARIANT_DATA.TYPE.OPERATOR);
		}
		if (token[0] == '$' && int.TryParse(token.Substring(1), out i)) {
			return new VARIANT_DATA(i, VARIANT_DATA.TYPE.FUNCTION);
		}
		DQ_PLAYERAI_VALUE value;
		if (token.StartsWith("STAT_") && Enum.TryParse(token, out value)) {
			return new VARIANT_DATA((int)value, VARIANT_DATA.TYPE.FUNCTION);
		}
		if (token == "END") {
			return new VARIANT_DATA((int)AI_DATA_SENTENCE.NONE, VARIANT_DATA.TYPE.SENTENCE);
		}
		AI_DATA_SENTENCE sentence;
		if (Enum.TryParse(token, out sentence) && sentence != AI_DATA_SENTENCE.NONE) {
			return new VARIANT_DATA((int)sentence, VARIANT_DATA.TYPE.SENTENCE);
		}
		return null;
	}
}
