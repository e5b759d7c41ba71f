using System.Collections.Generic;

/// <summary>
/// Alchemy (renkin): the recipe table, read once from Data/item/renkin_recipe.txt (tab-separated,
/// one recipe a line, '#' starts a comment line): recipe number, the item made, then the two or
/// three items it is made from.
/// </summary>
public static class dq_renkin
{
	const string FILE_NAME = "item/renkin_recipe.txt";

	static Dictionary<int, int[]> _recipe;

	static void Load()
	{
		_recipe = new Dictionary<int, int[]>();
		FileBytePtr buff = (FileBytePtr)BytePtr.Null;
		int size;
		if (!@file.LoadFile2(FILE_NAME, ref buff, out size)) {
			return;
		}
		foreach (string raw in buff.GetFileString(size).Split('\n')) {
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#') {
				continue;
			}
			string[] col = line.Split('\t');
			int[] items = new int[col.Length - 1];
			for (int i = 1; i < col.Length; i++) {
				items[i - 1] = int.Parse(col[i]);
			}
			_recipe[int.Parse(col[0])] = items;
		}
	}

	/// <summary>
	/// The words of a recipe's hint: the names of the items it is made from, then the name of the
	/// item made. Returns how many words were set (0 for a recipe not in the table).
	/// </summary>
	public static int GetRecipeHintTango(int recipe_no, ref string[] words)
	{
		if (_recipe == null) {
			Load();
		}
		int[] items;
		if (!_recipe.TryGetValue(recipe_no, out items)) {
			return 0;
		}
		int num = 0;
		for (int i = 1; i < items.Length && num < words.Length; i++) {
			itemdata.GetItemNameString(items[i], ref words[num++], 0);
		}
		if (num < words.Length) {
			itemdata.GetItemNameString(items[0], ref words[num++], 0);
		}
		return num;
	}
}
