using UnityEngine;
/// <summary>
/// ループ式ページ管理クラス
/// </summary>
public class CircularPageManager
{
	/// <summary>
	/// Page number used when there are no pages, or when there is no earlier page yet.
	/// </summary>
	public const int INVALID_PAGE = -1;	// 範囲外参照(書かれたページを参照されたら返す)

	public int currentPage;	// 現在のページ
	public int oldPage;		// 前のページ
	public int totalPageNum;// ページの数

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CircularPageManager(int totalPage)
	{
		Debug.AssertMsg(totalPage>=0, "totalPage is Error.");
		totalPageNum = totalPage;
		ResetPageManager();
	}

	/// <summary>
	/// リセット
	/// ページの数はそのままに、ページ数情報をリセット
	/// </summary>
	public virtual void ResetPageManager()
	{
		if(totalPageNum>=1)
		{
			currentPage = 0;
		}
		else
		{
			currentPage = INVALID_PAGE;
		}
		oldPage = INVALID_PAGE;
	}

	/// <summary>
	/// ページを次に進める
	/// </summary>
	/// <returns>ページ送り可能かどうかを返す</returns>
	public virtual bool MoveForward(int num=1)
	{
		bool ret=false;
		// With fewer than two pages nothing changes, oldPage included, and false is returned.
		if(totalPageNum>=2)
		{
			oldPage = currentPage;
			// The step is reduced mod the page count, so one subtraction or addition brings the
			// result back in range. With 5 pages, page 3 moving forward 7 goes to 0.
			int step = num % totalPageNum;
			currentPage = currentPage + step;
			if(currentPage>=totalPageNum)
			{
				currentPage-=totalPageNum;
			}
			ret=true;
		}
		return ret;
	}

	/// <summary>
	/// ページを前に戻す
	/// </summary>
	/// <returns>ページ送り可能かどうかを返す</returns>
	public virtual bool MoveBack(int num=1)
	{
		bool ret=false;
		if(totalPageNum>=2)
		{
			oldPage = currentPage;
			int step = num % totalPageNum;
			currentPage = currentPage - step;
			if(currentPage<0)
			{
				currentPage+=totalPageNum;
			}
			ret=true;
		}
		return ret;
	}

	/// <summary>
	/// 現在のページを直接変更
	/// </summary>
	/// <param name="pageNo">現在のページ番号</param>
	public virtual void SetCurrentPage(int pageNo)
	{
		oldPage = currentPage;
		// No range check is made here; pageNo is stored as it is.
		currentPage = pageNo;
	}

	/// <summary>
	/// 現在と古いページを直接変更
	/// </summary>
	/// <param name="current">現在のページ番号</param>
	/// <param name="old">古いページ番号</param>
	public virtual void InitCurrentPage(int current, int old)
	{
		oldPage = old;
		currentPage = current;
	}

	/// <summary>
	/// ページの数を追加
	/// </summary>
	/// <param name="num">増えるページの数</param>
	public virtual void AddPage(int num=1)
	{
		totalPageNum += num;
	}


	/// <summary>
	/// ページの数を削除（減らす）
	/// </summary>
	/// <param name="num">減るページの数</param>
	public virtual void RemovePage(int num=1)
	{
		totalPageNum -= num;
		Debug.AssertMsg(totalPageNum>=0, "totalPageNum is minus.");
		
		// When the current page is cut off, it moves to the new last page; if no pages are left
		// this gives -1, which equals INVALID_PAGE.
		if(currentPage>=totalPageNum)
		{
			SetCurrentPage(totalPageNum-1);
		}
	}
}
