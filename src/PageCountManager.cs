using UnityEngine;

/// <summary>
/// The page counter of a window whose lists take turns (tabs, or the lists of a battle command):
/// each list, when it shows, sets its page count and the page it shows here.
/// </summary>
public class PageCountManager : MonoBehaviour, IUICommonSpecification09
{
	public PageCounter counter;

	PageCounter Counter
	{
		get
		{
			if (counter == null) {
				counter = GetComponentInChildren<PageCounter>();
			}
			return counter;
		}
	}

	/// <summary>Shows page current of total (both from the list that shows now).</summary>
	public void SetCurrentPage(int current, int total)
	{
		if (Counter == null) {
			return;
		}
		Counter.InitPageCounter(total, null, PageCounter.PageNumberDisp.Auto, null, null);
		Counter.SetPageCurrentIndex(current);
	}

	public void InitPageCounter(int totalPage, PageCounter.ControlOtherDelegate dfunc, PageCounter.PageNumberDisp dispType, PageCounter.IsEnableDispDelegate iedfunc, PageCounter.PageCounterActiveObjectDelegate pcaodFunc)
	{
		if (Counter != null) {
			Counter.InitPageCounter(totalPage, dfunc, dispType, iedfunc, pcaodFunc);
		}
	}

	public void SetPageCurrentIndex(int index)
	{
		if (Counter != null) {
			Counter.SetPageCurrentIndex(index);
		}
	}

	public void EnablePausePageChanger(bool sw)
	{
		if (Counter != null) {
			Counter.EnablePausePageChanger(sw);
		}
	}

	public void ActPageChanger(int changerIndex, int mode)
	{
		if (Counter != null) {
			Counter.ActPageChanger(changerIndex, mode);
		}
	}
}
