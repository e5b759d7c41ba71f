/*
 * Variant of the circular page manager that only ever moves one page at a time: both moves ignore
 * their count argument, and setting a page steps a single page toward it instead of jumping there.
 */
using UnityEngine;


public class CircularPhysicalPageManager : CircularPageManager
{
	public CircularPhysicalPageManager(int totalPage) : base(totalPage)
	{
	}
	public override bool MoveForward(int num=1)
	{
		bool ret=false;
		if(totalPageNum>=2)
		{
			oldPage = currentPage;
			int step = 1;
			currentPage = currentPage + step;
			if(currentPage>=totalPageNum)
			{
				currentPage-=totalPageNum;
			}
			ret=true;
		}
		return ret;
	}
	public override bool MoveBack(int num=1)
	{
		bool ret=false;
		if(totalPageNum>=2)
		{
			oldPage = currentPage;
			int step = 1;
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
	/// Example: with currentPage 2, pageNo 5 only reaches page 3, and an equal pageNo still moves
	/// forward one; with no pages, nothing changes.
	/// </summary>
	public override void SetCurrentPage(int pageNo)
	{
		if(totalPageNum<1)
		{
			return;
		}
		else if(pageNo < currentPage)
		{
			MoveBack();
		}
		else
		{
			MoveForward();
		}
	}
}
