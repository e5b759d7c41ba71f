/*
 * Displays "current/total" in a label. At Start it registers SetPageNum as the circular list's
 * page-number delegate, and the list then calls it with a zero-based current index.
 */
using UnityEngine;

public class NGUICircularListPageNum : MonoBehaviour {

	public NGUICircularListManager circularList;
	
	public enum PageStyle{
		Default
	}
	public PageStyle style = PageStyle.Default;
	
	public UILabel textField;
	
	private string pageString;
	
	void Start () {
		if(circularList != null)
		{
			// With no circularList assigned, nothing is registered and the label is never updated.
			circularList.SetDelegatPageNum(new DelegatePageNum(SetPageNum));
		}
	}

	/// <summary>ページの総数ラベル表示用のデリゲート</summary>
	public void SetPageNum(int current, int total)
	{
		textField.text = SetPageNumString(current, total);
	}
	/// <summary>SetPageNumが呼ばれた際に呼び出される</summary>
	/// <returns>The page number string.</returns>
	/// <param name="current">Current.</param>
	/// <param name="total">Total.</param>
	private string SetPageNumString(int current,int total){
		switch (style) {
		case PageStyle.Default:
			// Turns the zero-based index into one-based text: current 2 and total 5 give "3/5".
			pageString = ""+(current+1)+"/"+ total;
			break;
		}
		return pageString;
	}
	
	// ------------------------
}
