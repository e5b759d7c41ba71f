using System.Collections.Generic;

/// <summary>
/// The results of an analysed action, one brsCAction per target reached, read in order:
/// GetStart, then Get until it returns null, then GetEnd.
/// </summary>
public class brsCActionResult : CppClass
{
	private List<brsCAction>	m_list	= new List<brsCAction>();
	private int					m_read	= -1;

	public static implicit operator bool(brsCActionResult r)
	{
		return r != null;
	}

	public void Add(brsCAction action)
	{
		m_list.Add(action);
	}

	public void GetStart()
	{
		m_read = 0;
	}

	/// <summary>The next result, null past the last one (or outside GetStart and GetEnd).</summary>
	public brsCAction Get()
	{
		if (m_read < 0 || m_read >= m_list.Count) {
			return null;
		}
		return m_list[m_read++];
	}

	public void GetEnd()
	{
		m_read = -1;
	}

	public void Clear()
	{
		m_list.Clear();
		m_read = -1;
	}
}
