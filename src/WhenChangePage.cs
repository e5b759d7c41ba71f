/// <summary>Called when a circular list turns its page: the old logical page, the page count, the physical page now shown and the logical page now shown.</summary>
public delegate void WhenChangePage(int current, int num, int setPhysicalPageIndex, int currentLogicalPageIndex);
