using UnityEngine;
using System;
using System.Collections.Generic;

//------------------------------------
// 本クラスはプレゼンター+ビューです
// このクラスから,プレゼンターを継承して貰えれば安定
//------------------------------------


//-----------------------------
//   本クラスを継承しなかった人たちへ
//-----------------------------

/*
1：設計者はFlickControllerやFlickAreaに継承して貰えればと思う
   (但しセットでMonoBehaviour側に CircularListに関する情報【子供達】,Update()を入れる
2：本クラス【NGUICircularListManager】を継承しても良いと思うが
   15年1月6日の時点では、最初から作りたいがためStart()などは継承できない
*/

public class NGUICircularListManager : MonoBehaviour {
	private FlickArea flickArea;

	private CircularPhysicalPageManager physicalPageManager;
	private CircularPageManager logicalPageManager;

	//総数取得方法が独自すぎてCircularPageManagerで合体できない
	private IUICommonSpecification09 pageCountManager;
	private DelegatePageNum delegatePageNum;

	//-------------------------------
	//   delegatePageNum以外はGetとSetでセットで使用して下さい
	//-------------------------------
	private WhenChangePage moveBack;
	private WhenChangePage moveForward;
	private WhenChangePage noMoveBack;
	private WhenChangePage noMoveForward;

	// ------------------------ Initialization
	public NGUICircularPage initialPanel;
	public bool deactivateAllButInitialAtStart;
	
	public NGUICircularListManager()
	{
		physicalPageManager = new CircularPhysicalPageManager(0);
		logicalPageManager = new CircularPageManager(0);
	}
	
	/// <summary>論理上のページ数を設定する</summary>
	public void SetLogicalPageNum(int pageNum)
	{
		int r = pageNum - logicalPageManager.totalPageNum;
		if(r > 0)
		{
			logicalPageManager.AddPage(r);
		}else if(r < 0)
		{
			logicalPageManager.RemovePage((-r));
		}
	}
	/// <summary>物理上のページ数を設定する</summary>
	public void SetPhysicalPageNum(int pageNum)
	{
		int r = pageNum - physicalPageManager.totalPageNum;
		if(r > 0)
		{
			physicalPageManager.AddPage(r);
		}else if(r < 0)
		{
			physicalPageManager.RemovePage((-r));
		}
	}
	/// <summary>MonoBehaviourに貼り付いていない,psgePageManagerの各変数を再計算する</summary>
	public void ResetPageManager(bool logicalSw = true, bool physicalSw = true)
	{
		if(logicalSw)
		{
			logicalPageManager.ResetPageManager();
		}
		if(physicalSw)
		{
			physicalPageManager.ResetPageManager();
		}
	}
	
	/// <summary>ページの総数ラベル表示用のIFをセットする</summary>
	public void SetUICommonSpecification09(IUICommonSpecification09 targetObject)
	{
		pageCountManager = targetObject;
	}

	/// <summary>IUICommonSpecification09.InitPageCounter()</summary>
	public void InitPageNum(PageCounter.ControlOtherDelegate dfunc = null, PageCounter.PageNumberDisp dispType = PageCounter.PageNumberDisp.Default, 
	                        PageCounter.IsEnableDispDelegate iedfunc = null ,PageCounter.PageCounterActiveObjectDelegate pcaodFunc = null)
	{
		if(pageCountManager != null)
		{
			pageCountManager.InitPageCounter(totalPanelCount, dfunc, dispType, iedfunc, pcaodFunc);
		}
	}

	/// <summary>IUICommonSpecification09.EnablePausePageChanger()</summary>
	public void PausePageCountManager(bool sw)
	{
		if(pageCountManager != null)
		{
			pageCountManager.EnablePausePageChanger(sw);
		}
	}
	
	/// <summary>pageCountManagerを返す</summary>
	public IUICommonSpecification09 GetUICommonSpecification09()
	{
		return pageCountManager;
	}

	/// 継承先を仮定してGetとSetのみ作成
	/// Unityの設計思想的に、とりあえずRenderリストを返すメソッドはこの書式で
	/// ---パクり始め
	/// <summary>デリゲートでGetPageNumを呼び出し可能にする</summary>
	public void SetDelegatPageNum(DelegatePageNum method){
		delegatePageNum = method;
	}

	/// <summary>delegatePageNumにメソッドが登録されていればそれを呼び出す</summary>
	public void SetPageNum(){
		if(delegatePageNum != null){
			delegatePageNum(currentPanelIndex,totalPanelCount);

		}
		if(pageCountManager != null)
		{
			pageCountManager.SetPageCurrentIndex(currentPanelIndex);
		}
	}
	/// <summary>moveBackにメソッドを登録する</summary>
	public void SetDelegateWhenMoveBack(WhenChangePage method){
		moveBack = method;
	}
	/// <summary>moveForwardにメソッドを登録する</summary>
	public void SetDelegateWhenMoveForward(WhenChangePage method){
		moveForward = method;
	}
	/// <summary>MoveBackを呼び出す</summary>
	public void CallDelegateWhenMoveBack(){
		if(moveBack != null){
			moveBack(logicalPageManager.oldPage, totalPanelCount, physicalPageManager.currentPage, currentPanelIndex);
		}
	}
	/// <summary>MoveFowardを呼び出す</summary>
	public void CallDelegateWhenMoveForward(){
		if(moveForward != null){
			moveForward(logicalPageManager.oldPage, totalPanelCount, physicalPageManager.currentPage, currentPanelIndex);
		}
	}
	/// <summary>noMoveBackにメソッドを登録する</summary>
	public void SetDelegateWhenNoMoveBack(WhenChangePage method){
		noMoveBack = method;
	}
	/// <summary>noMoveForwardにメソッドを登録する</summary>
	public void SetDelegateWhenNoMoveForward(WhenChangePage method){
		noMoveForward = method;
	}
	/// <summary>noMoveBackを呼び出す</summary>
	public void CallDelegateWhenNoMoveBack(){
		if(noMoveBack != null){
			noMoveBack(logicalPageManager.oldPage, totalPanelCount, physicalPageManager.currentPage, currentPanelIndex);
		}
	}
	/// <summary>noMoveFowardを呼び出す</summary>
	public void CallDelegateWhenNoMoveForward(){
		if(noMoveForward != null){
			noMoveForward(logicalPageManager.oldPage, totalPanelCount, physicalPageManager.currentPage, currentPanelIndex);
		}
	}
	/// ---パクり終わり

	/// <summary>子供達の数</summary>
	/// <value>The total panel count.</value>
	public int totalPanelCount{
		get{
			return logicalPageManager.totalPageNum;
		}
	}
	
	/// <summary>何ページ表示か</summary>
	/// <value>The index of the current panel.</value>
	public int currentPanelIndex{
		get{
			return logicalPageManager.currentPage;
		}
	}
	public int totalPysicalPanelCount{
		get{
			return physicalPageManager.totalPageNum;
		}
	}
	public int currentPhysicalPanelIndex{
		get{
			return physicalPageManager.currentPage;
		}
	}
	/// <summary>Get_リストからpage番目を取り出す</summary>
	/// <returns>The circular page.</returns>
	/// <param name="page">Page.</param>
	public NGUICircularPage GetCircularPage(int page){
		return panels[page];
	}

	#region ---パクリ

	/*################################

		以下まるパクり

		#################################*/



	
	// ------------------------
	public void RestartInitialPanel()
    {
		BringInInitialPanel(initialPanel,0);
    }

	/// <summary>NGUICircularPage bringPageを持ってきて,newPageIndex番目に表示する</summary>
	/// <param name="bringPage">Bring page.</param>
	/// <param name="newPageIndex">New page index.</param>
	public void RestartInitialPanel(NGUICircularPage bringPage, int newPageIndex)
	{
		BringInInitialPanel(bringPage, newPageIndex);
	}

	public void RestartInitialPanelImmediate()
	{
		foreach(NGUICircularPage cp in panels){
			cp.tweenImmediate = true;
		}
		
		BringInInitialPanel(initialPanel,0);
		
		foreach(NGUICircularPage cp in panels){
			cp.tweenImmediate = false;
		}
	}

	public void RestartInitialPanelImmediate(NGUICircularPage bringPage, int newPageIndex)
	{
		foreach(NGUICircularPage cp in panels){
			cp.tweenImmediate = true;
		}
		
		BringInInitialPanel(bringPage, newPageIndex);
		
		foreach(NGUICircularPage cp in panels){
			cp.tweenImmediate = false;
		}
	}

	/// <summary>NGUICircularPageを持ってきてNewLogicalIndex番目に表示する</summary>
	/// <param name="newPanel">New panel.</param>
	/// <param name="newLogicalIndex">New logical index.</param>
	private void BringInInitialPanel(NGUICircularPage newPanel, int newLogicalIndex){
		int currentPanelIndex = -1;
		
		if(curPanel != null)
		{
			StartAndTrack(curPanel, PAGE_MOVE_MODE.DismissForward);
		}
		
		curPanel = newPanel;
		
		if(deactivateAllButInitialAtStart && !curPanel.gameObject.activeInHierarchy)
		{
			curPanel.gameObject.SetActive(true);
		}
		
		StartAndTrack(curPanel, PAGE_MOVE_MODE.BringInForward);

		currentPanelIndex = curPanel.index;
		physicalPageManager.InitCurrentPage(currentPanelIndex, -1);
		logicalPageManager.InitCurrentPage(newLogicalIndex, -1);
		SetPageNum();
	}
	public void SetCurPanel(int index)
	{
		curPanel = panels[index] as NGUICircularPage;
	}
	
	public NGUICircularPage CurrentPanel{
		get {return curPanel;}
	}
	
	// ------------------------
	// Semi-sleazy for now:
	// Can use this to dynamically add panels to the stack
	// or remove like so:
	//   CircularListManager.AddChild(go);
	//   CircularListManager.RemoveChild(go);
	//   CircularListManager.MakeChild(go);
	// For best results, keep the child ordered
	public void AddChild(GameObject go){
		NGUICircularPage l;
		
		l = (NGUICircularPage)go.GetComponent(typeof(NGUICircularPage));
		if(l == null){
			return;
		}
		if(panels.IndexOf(l) >= 0){
			return;
		}
		panels.Add(l);
		panels.Sort(NGUICircularPage.CompareIndices);
	}
	
	public void RemoveChild(GameObject go){
		NGUICircularPage l;
		
		l = (NGUICircularPage)go.GetComponent(typeof(NGUICircularPage));
		if(l == null){
			return;
		}
		panels.Remove(l);
	}
	
	public void MakeChild(GameObject go){
		AddChild(go);
		go.transform.parent = transform;
	}

	// ------------------------
	void Start(){
		

		if(m_started){
			return;
		}
		m_started = true;
		
		ScanChildren();
		
		if(physicalPageManager.totalPageNum == 0)
		{
			physicalPageManager.AddPage(panels.Count);
			physicalPageManager.ResetPageManager();
		}
		if(logicalPageManager.totalPageNum == 0)
		{
			logicalPageManager.AddPage(panels.Count);
			logicalPageManager.ResetPageManager();
		}

		// [Volatile]
		// Assume the user didn't mean to activate all the panels.
		// The reason they are active is to allow them to be at a
		// x 10000 ltoffset -- otherwise they are so far from the main camera
		// that the main camera culls them.
		// Thus the reason to deactivate them is to improve performance.
		
		if(initialPanel != null){
			curPanel = initialPanel;
		}
		
		if(deactivateAllButInitialAtStart){
			for(int i=0; i<panels.Count; ++i){
				if(panels[i] != initialPanel && panels[i] != curPanel){
					panels[i].gameObject.SetActive(false);
				}
			}
		}
		
		SetupFlickArea();
		
		UIDebug.Log("panel count="+totalPanelCount);
	}

    // ------------------------
    private void Update(){
		UIFlickDir flickDir;
		
		if(flickArea != null && flickArea.IsFlick(out flickDir)){
			if(flickDir == UIFlickDir.Left){
                MoveForward(true);
				if(pageCountManager != null)
				{
					pageCountManager.ActPageChanger(0,0);
				}
            }
			else if(flickDir == UIFlickDir.Right){
				MoveBack(true);
				if(pageCountManager != null)
				{
					pageCountManager.ActPageChanger(1,0);
				}
			}
        }
    }

	// ------------------------
	private void SetupFlickArea(){
		flickArea = GetComponent(typeof(FlickArea)) as FlickArea;	
		if(flickArea == null){
			return;
		}

		// make flick area comfortable:
		Vector3 offset = curPanel.tweenPageMove[0].to;		
		flickArea.OffsetPosition(offset);
	}

	// ------------------------
	public void ScanChildren(){
		panels.Clear();
		panels.TrimExcess();
		
		foreach(Component comp in transform.GetComponentsInChildren(typeof(NGUICircularPage), true))
		{
			panels.Add(comp as NGUICircularPage);
		}
		
		panels.Sort(NGUICircularPage.CompareIndices);
	}
	
	
	// ------------------------
	/// <summary>移動中サーフェスーを返す</summary>
	public int TransitioningPanelCount{
		get{return transitioningPanelCount;}
	}
	protected void DecrementTransitioningPanels(NGUICircularPage p){
		--transitioningPanelCount;
	}
	protected void StartAndTrack(NGUICircularPage p, PAGE_MOVE_MODE mode){
		p.StartTransition(mode);
	}

	// ------------------------
	/// <summary>フリック関数</summary>
	bool MoveForward(){
		bool flag = MoveForward(true);
		if (!flag)
		{
			CallDelegateWhenNoMoveForward();
		}
		return flag;
	}
	/// <summary>フリック関数</summary>
	/// <param name="reverseMove">If set to <c>true</c> move backward.</param>
	public bool MoveForward(bool reverseMove){
		bool returnValue = false;

		if(logicalPageManager.MoveForward(1))
		{
			UIDebug.Log("MoveForward");
			if(physicalPageManager.MoveForward(1))
			{
				CallDelegateWhenMoveForward();
		
				if(physicalPageManager.oldPage != -1)
				{
					curPanel = panels[physicalPageManager.oldPage] as NGUICircularPage;
				}else{
					curPanel = null;
				}
				
				if(curPanel != null){
					if(reverseMove){
						StartAndTrack(curPanel, PAGE_MOVE_MODE.DismissBack);
					}
					else{
						StartAndTrack(curPanel, PAGE_MOVE_MODE.DismissForward);
					}
				}
				
				if(physicalPageManager.currentPage != -1)
				{
					curPanel = panels[physicalPageManager.currentPage] as NGUICircularPage;
				}else{
					curPanel = null;
				}
				
				if(curPanel != null){
					if(reverseMove){
						StartAndTrack(curPanel, PAGE_MOVE_MODE.BringInBack);
					}
					else{
						StartAndTrack(curPanel, PAGE_MOVE_MODE.BringInForward);
					}
				}
				
				SetPageNum();

				if(logicalPageManager.currentPage >= totalPanelCount && !circular){
					returnValue = false;
				}else{
					returnValue = true;
				}
			}
		}
		return returnValue;
	}

    private bool MoveBack(){
		bool flag = MoveBack(true);
		if(!flag)
		{
			CallDelegateWhenNoMoveBack();
		}
		return flag;
	}

	/// <summary>前送り</summary>
	public bool MoveBack(bool reverseMove)
	{
		bool returnValue = false;
		if(logicalPageManager.MoveBack(1))
		{
			UIDebug.Log("MoveBack");
			if(physicalPageManager.MoveBack(1))
			{
				CallDelegateWhenMoveBack();

				if(physicalPageManager.oldPage != -1)
				{
					curPanel = panels[physicalPageManager.oldPage] as NGUICircularPage;
				}else{
					curPanel = null;
				}
				
				if(curPanel != null){
					if(reverseMove){
						StartAndTrack(curPanel, PAGE_MOVE_MODE.DismissForward);
					}
					else{
						StartAndTrack(curPanel, PAGE_MOVE_MODE.DismissBack);
					}
				}

				if(physicalPageManager.currentPage != -1)
				{
					curPanel = panels[physicalPageManager.currentPage] as NGUICircularPage;
				}else{
					curPanel = null;
				}
				
				if(curPanel != null){
					if(reverseMove){
						StartAndTrack(curPanel, PAGE_MOVE_MODE.BringInForward);
					}
					else{
						StartAndTrack(curPanel, PAGE_MOVE_MODE.BringInBack);
					}
				}

				SetPageNum();
				// 前送りでこの条件を満たすのは左端→右端
				if(logicalPageManager.currentPage < 0 && !circular){
					returnValue = false;
				}else{
					returnValue = true;
				}
			}
		}
		return returnValue;
	}
	
	// ------------------------ State

	protected bool m_started = false;
	
	protected List<NGUICircularPage> panels = new List<NGUICircularPage>();

	protected NGUICircularPage curPanel;

	protected int transitioningPanelCount;

	private bool circular = true;
	
	// ------------------------
	#endregion
	
}
