using UnityEngine;

/// <summary>
/// A shop window that lists goods in pages. The view holds one radio-button panel a page
/// (windowPrefabTag.areaItemPanelList), each with the same number of lines; only the page shown
/// is active. A subclass fills a page from the goods table (abSetItemPage) and sets which lines
/// can be touched (abSetEnableItemPage); the selected index counts lines from the first page.
/// </summary>
public abstract class ShopListDelayWindow : ShopDelayWindow
{
	/// <summary>Turns the pages of a list, round from the last to the first and back.</summary>
	public class PageList
	{
		ShopListDelayWindow	window;

		public PageList( ShopListDelayWindow owner )
		{
			window = owner;
		}

		/// <summary>Shows the page before (reverseMove only picks the slide's direction).</summary>
		public bool MoveBack( bool reverseMove )
		{
			return window.ShowPage( ( window.curPage + window.pageNum - 1 ) % window.pageNum );
		}

		public bool MoveForward( bool reverseMove )
		{
			return window.ShowPage( ( window.curPage + 1 ) % window.pageNum );
		}
	}

	protected int		pageNum;	// pages that hold goods (at least one)
	protected int		curPage;	// the page shown
	protected int		lineNum;	// lines a page
	protected PageList	cclrList;

	nameShop.sItemSet[]	itemTbl;

	/// <summary>Fills the lines of one page from the table; returns how many goods it shows.</summary>
	protected abstract int abSetItemPage( nameShop.sItemSet[] set_tbl, int page );

	/// <summary>Sets which lines of one page can be touched; returns how many are shown.</summary>
	protected abstract int abSetEnableItemPage( int page );

	/// <summary>Makes the list empty, on its first page (call once the view is created).</summary>
	protected void bsInitList()
	{
		cclrList = new PageList( this );
		lineNum = ( windowPrefabTag.areaItemPanelList.Length > 0 ) ? windowPrefabTag.areaItemPanelList[0].listItems.Length : 0;
		pageNum = 1;
		curPage = 0;
		itemTbl = null;
	}

	/// <summary>
	/// Fills every page from the goods table (which must cover every line of every page) and
	/// shows the first; returns the number of goods.
	/// </summary>
	protected int SetItemList( nameShop.sItemSet[] set_tbl )
	{
		itemTbl = set_tbl;
		int panels = windowPrefabTag.areaItemPanelList.Length;
		int num = 0;
		for( int page = 0; page < panels; page++ ){
			num += abSetItemPage( set_tbl, page );
			abSetEnableItemPage( page );
		}
		pageNum = ( lineNum > 0 ) ? ( num + lineNum - 1 ) / lineNum : 1;
		pageNum = Mathf.Clamp( pageNum, 1, Mathf.Max( panels, 1 ) );
		ShowPage( 0 );
		return num;
	}

	/// <summary>Shows one page and hides the others; false for a page out of range.</summary>
	bool ShowPage( int page )
	{
		if( page < 0 || page >= pageNum ){
			return false;
		}
		curPage = page;
		for( int i = 0; i < windowPrefabTag.areaItemPanelList.Length; i++ ){
			windowPrefabTag.areaItemPanelList[i].gameObject.SetActive( i == curPage );
		}
		return true;
	}

	protected UIAreaItemPanelRadioButton GetUIAreaItemPanelRadioButton( int page )
	{
		if( page < 0 || page >= windowPrefabTag.areaItemPanelList.Length ){
			return null;
		}
		return windowPrefabTag.areaItemPanelList[page];
	}

	/// <summary>
	/// A line of a page: isEnable shows it, isTouchEnable lets it be touched (a line shown but not
	/// touchable is dimmed).
	/// </summary>
	protected void SetEnableListLine( UIAreaItemPanelRadioButton radio, int line, bool isTouchEnable, bool isEnable )
	{
		GameObject obj = radio.listItems[line].gameObject;
		obj.SetActive( isEnable );
		radio.ListItemEnable( line, isTouchEnable );
		EnableObjectColor( obj, isTouchEnable );
	}

	/// <summary>The selected line, counted from the first line of the first page; -1 for none.</summary>
	public int GetSelectedIndex()
	{
		UIAreaItemPanelRadioButton radio = GetUIAreaItemPanelRadioButton( curPage );
		if( radio == null || radio.selectBtnIndex < 0 ){
			return -1;
		}
		return curPage * lineNum + radio.selectBtnIndex;
	}

	/// <summary>Selects a line of the page shown (index counts from any page's first line).</summary>
	public void SetSelectedIndex( int index )
	{
		UIAreaItemPanelRadioButton radio = GetUIAreaItemPanelRadioButton( curPage );
		if( radio == null || index < 0 || lineNum == 0 ){
			return;
		}
		radio.SetNowTouchButtonFromOutside( index % lineNum );
	}

	/// <summary>
	/// A button of the list window: its NGUI button message (the view gives each button of
	/// setInvokeList one beside its invoke).
	/// </summary>
	public new MonoBehaviour GetInvoke( int index )
	{
		return windowPrefabTag.setInvokeList[index].GetComponent<UIButtonMessage>();
	}

	/// <summary>Called by the page's panel when a line is touched once.</summary>
	protected virtual void ActivateRadioButton()
	{
		UIDebug.Log( name + ": selected " + GetSelectedIndex() );
	}

	/// <summary>Takes touches (again) or not; enabling applies the lines' own rules again.</summary>
	public new void SetEnable( bool enable )
	{
		base.SetEnable( enable );
		if( enable && itemTbl != null ){
			for( int page = 0; page < windowPrefabTag.areaItemPanelList.Length; page++ ){
				abSetEnableItemPage( page );
			}
		}
	}

	public virtual bool Open()
	{
		return base.Open( 0 );
	}

	public virtual bool Close()
	{
		return base.Close( 0 );
	}
}
