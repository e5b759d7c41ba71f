using UnityEngine;

/// <summary>
/// A row of tabs on a part of a view (its tag): which tab is selected, stepping to the previous or
/// next one, and telling the owner and the page counter when the selection changes.
/// </summary>
public class TabControl : MonoBehaviour
{
	public delegate void ChangeSelectTabDelegate(int tabIndex);

	/// <summary>Shows the selected tab as the page of the tabs.</summary>
	public PageCountManager pageCountManager;

	private PrefabChildTag tag;
	private int tabNum;
	private int selectIndex = -1;
	private ChangeSelectTabDelegate changeSelectTabDelegate;

	protected PrefabChildTag Tag
	{
		get { return tag; }
	}

	protected int TabNum
	{
		get { return tabNum; }
		set { tabNum = value; }
	}

	/// <summary>The selected tab (-1 for none); setting it shows the change.</summary>
	public int SelectIndex
	{
		get { return selectIndex; }
		set
		{
			selectIndex = value;
			OnChangeSelectIndex();
		}
	}

	public virtual void Init()
	{
		selectIndex = -1;
	}

	public virtual void SetPrefabChildTag(PrefabChildTag tag)
	{
		this.tag = tag;
	}

	public void SetChangeSelectTabDelegate(ChangeSelectTabDelegate dlg)
	{
		changeSelectTabDelegate = dlg;
	}

	/// <summary>Selects the tab before; from the first, the last one when loop is set.</summary>
	public virtual void ChangePrebTag(bool loop)
	{
		if (tabNum <= 0) {
			return;
		}
		int next = selectIndex - 1;
		if (next < 0) {
			if (!loop) {
				return;
			}
			next = tabNum - 1;
		}
		SelectIndex = next;
	}

	/// <summary>Selects the tab after; from the last, the first one when loop is set.</summary>
	public virtual void ChangeNextTag(bool loop)
	{
		if (tabNum <= 0) {
			return;
		}
		int next = selectIndex + 1;
		if (next >= tabNum) {
			if (!loop) {
				return;
			}
			next = 0;
		}
		SelectIndex = next;
	}

	protected virtual void OnChangeSelectIndex()
	{
		CallChangeSelectTabDelegate();
		SetCurrentPageToPageCountManager();
	}

	protected void CallChangeSelectTabDelegate()
	{
		if (changeSelectTabDelegate != null) {
			changeSelectTabDelegate(selectIndex);
		}
	}

	protected void SetCurrentPageToPageCountManager()
	{
		if (pageCountManager != null && selectIndex >= 0) {
			pageCountManager.SetCurrentPage(selectIndex, tabNum);
		}
	}
}
