/// <summary>Shows a circular list's page number (current is zero-based).</summary>
public delegate void DelegatePageNum(int current, int total);
