/// <summary>
/// Collects managed memory when asked.
/// </summary>
public static class GarbageCollectManager
{
	public static void CollectDirect()
	{
		System.GC.Collect();
	}
}
