/// <summary>
/// Allocation as the original code did it; the stack argument (an arena in C) is not needed here.
/// </summary>
public static class mg_memory
{
	public static T[] NEW_TABLE<T>(mgCStack stack, int num) where T : new()
	{
		T[] table = new T[num];
		for (int i = 0; i < num; i++) {
			table[i] = new T();
		}
		return table;
	}

	public static T NEW<T>(mgCStack stack) where T : new()
	{
		return new T();
	}
}
