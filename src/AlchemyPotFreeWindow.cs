using UnityEngine;

/// <summary>
/// Free alchemy (view Renkin/AlchemyPotFree): the bag's items, six a page over the circular list's
/// pages, through PartyBagAlchemyPotFreeInner: the lines that hold an item are usable, the others
/// not; the selected line blinks again on every page; the pages are flicked while there is more
/// than one.
/// </summary>
public class AlchemyPotFreeWindow : ListWindowBase
{
	private const int NUM_PER_PAGE = PartyBagListPage.NumPerPage;

	private PartyBagAlchemyPotFreeInner inner;

	/// <summary>The bag's items (as many places as the bag has).</summary>
	private PARTYBAG_USER_ITEM_DATA[] bagItem;

	public override void Init()
	{
		InitItemList(windowPrefabTag.circularList[0], windowPrefabTag.areaItemPanelList);
		ChangeCurrentUIAreaItemPanel(windowPrefabTag.areaItemPanelList[0]);
		InitCusrorRecord();
		circularManager.SetDelegateWhenMoveBack(OnChangePage);
		circularManager.SetDelegateWhenMoveForward(OnChangePage);
		inner = new PartyBagAlchemyPotFreeInner(this, new AlchemyPotWindowUtility(this), circularManager, itemListItem);
	}

	/// <summary>Lists the bag on the first page and shows the window.</summary>
	public void Open()
	{
		windowInstance.SetActive(true);
		bagItem = new PARTYBAG_USER_ITEM_DATA[dq_main.SaveData.UserData.PartyItemData.GetItemAdrHukuro().Length];
		listPageData = utility.ApplyItemListForBag(bagItem, NUM_PER_PAGE, new ITEMTYPE[] { ITEMTYPE.NONE });
		circularManager.SetLogicalPageNum(listPageData.totalPageNum);
		circularManager.ResetPageManager();
		circularManager.InitPageNum();
		circularManager.RestartInitialPanel(circularManager.CurrentPanel, 0);
		ChangeCurrentUIAreaItemPanel(windowPrefabTag.areaItemPanelList[circularManager.currentPhysicalPanelIndex], 0);
		SetPage(0);
		inner.SetListFlickAreaEnable(listPageData.totalPageNum > 1);
		inner.SetEnable(true);
		MoveWindow(true);
	}

	/// <summary>Hides the window (its view goes once the slide has ended).</summary>
	public void Close()
	{
		inner.SetEnable(false);
		MoveWindowAndDisablePanel(false);
	}

	/// <summary>A flick turned the page: the physical page now shown takes the page's items.</summary>
	private void OnChangePage(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex)
	{
		ChangeCurrentUIAreaItemPanel(windowPrefabTag.areaItemPanelList[setPhysicalPageIndex], 0);
		SetPage(currentLogicalPageIndex);
	}

	/// <summary>The panel shown takes page pageNo; its lines with an item are usable and it blinks again.</summary>
	private void SetPage(int pageNo)
	{
		PartyBagListPage page = new PartyBagListPage();
		page.guiWindow = this;
		page.SetUIAreaItemPanelFromListPageData(areaItemPanel, listPageData, pageNo);
		int dataNum = AbstractGetSetListPage.GetPageDataNum(listPageData, pageNo);
		for (int line = 0; line < areaItemPanel.listItems.Length; line++) {
			bool enb = line < dataNum;
			inner.SetEnableListLine(areaItemPanel, line, enb, enb);
		}
		inner.RestartCursorBlinkAll();
	}
}
