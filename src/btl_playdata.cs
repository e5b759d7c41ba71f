/// <summary>
/// Battle play data: the queue of level-ups to show after a battle, one entry per party character
/// (units 1000-1003), handed out in the order they were set.
/// </summary>
public static class btl_playdata
{
	public const int	LVUP_INFO_NUM	= 4;	// レベルアップ情報数.

	private static LVUP_INFO[]	s_LvUpInfo;		// レベルアップ情報.
	private static int			s_LvUpNum;		// 登録数.
	private static int			s_LvUpRead;		// 取り出し位置.

	/// <summary>Whether the battle being fought is a battle-load fight (monster teams on both sides).</summary>
	public static bool IsBattleLoadPlayMode()
	{
		return dq_battle.btlMainInfo.btl_mode == DQ_BATTLE_MODE.BATTLEROAD;
	}

	/*
	 *	レベルアップ情報の領域を確保する.
	 */
	public static void AssignLvUpInfo( mgCStack stack )
	{
		s_LvUpInfo = new LVUP_INFO[ LVUP_INFO_NUM ];
		InitLvUpInfo();
	}

	/*
	 *	レベルアップ情報を空にする.
	 */
	public static void InitLvUpInfo()
	{
		if( s_LvUpInfo == null )
			s_LvUpInfo = new LVUP_INFO[ LVUP_INFO_NUM ];
		s_LvUpNum	= 0;
		s_LvUpRead	= 0;
	}

	/*
	 *	レベルアップ情報を登録する. A full queue keeps what it has.
	 */
	public static void SetLvUpInfo( ref LVUP_INFO info )
	{
		Debug.AssertMsg( s_LvUpNum < LVUP_INFO_NUM, "LVUP INFO OVER!!!!" );
		if( s_LvUpNum >= LVUP_INFO_NUM )
			return;

		s_LvUpInfo[ s_LvUpNum++ ] = info;
	}

	/*
	 *	レベルアップ情報を取り出す. When none is left the result has unit_id -1.
	 */
	public static LVUP_INFO PopLvUpInfo()
	{
		if( s_LvUpRead >= s_LvUpNum )
		{
			LVUP_INFO	none = new LVUP_INFO();
			none.unit_id = -1;
			return none;
		}
		return s_LvUpInfo[ s_LvUpRead++ ];
	}

	/// <summary>
	/// The round's actions as the battle shows them, in order (battle_cmd fills it); the reading
	/// position is the action being shown.
	/// </summary>
	public class CDQActionTable
	{
		System.Collections.Generic.List<VIS_COMMAND_OBJ>	m_list = new System.Collections.Generic.List<VIS_COMMAND_OBJ>();
		int		m_read;

		public void Clear()
		{
			m_list.Clear();
			m_read = 0;
		}

		public void Add( VIS_COMMAND_OBJ vis )
		{
			m_list.Add( vis );
		}

		/// <summary>Back to the first action.</summary>
		public void Rewind()
		{
			m_read = 0;
		}

		/// <summary>The action offset places after the one being shown; null past the last.</summary>
		public VIS_COMMAND_OBJ GetCurrentVisCOMMAND( int offset )
		{
			int i = m_read + offset;
			if( i < 0 || i >= m_list.Count )
				return null;
			return m_list[ i ];
		}

		/// <summary>Moves on to the next action.</summary>
		public void GetVISInfo()
		{
			if( m_read < m_list.Count )
				m_read++;
		}

		/// <summary>True when every action has been shown.</summary>
		public bool IsEndData()
		{
			return m_read >= m_list.Count;
		}

		public int GetNum()
		{
			return m_list.Count;
		}
	}

	public static CDQActionTable	DQActionTable	= new CDQActionTable();

	public static void InitDQActionTable()
	{
		DQActionTable.Clear();
	}
}
