using UnityEngine;

/// <summary>
/// The recipes of the alchemy pot (view Renkin/AlchemyPotRecipe): a line per recipe of the
/// recipe table, in recipe order, with the items it is made from and the item made (message 61880
/// for two items, 61881 for three). Lines beyond the recipes stay empty.
/// </summary>
public class AlchemyPotRecipeWindow : GUIDelayWindow
{
	private const int MSG_RECIPE_2 = 61880;
	private const int MSG_RECIPE_3 = 61881;

	/// <summary>Words of a hint: up to three items it is made from and the item made.</summary>
	private const int RECIPE_WORD_MAX = 4;

	/// <summary>Fills the lines from the recipe table and shows the window.</summary>
	public void Open()
	{
		windowInstance.SetActive(true);
		string[] words = new string[RECIPE_WORD_MAX];
		UILabel[] lines = windowPrefabTag.textList;
		int line = 0;
		for (int recipe_no = 1; line < lines.Length; recipe_no++) {
			int num = dq_renkin.GetRecipeHintTango(recipe_no, ref words);
			if (num == 0) {
				break;
			}
			for (int i = 0; i < num; i++) {
				SetTagString(lines[line], i, words[i], false);
			}
			SetLabelText(lines[line], (num <= 3) ? MSG_RECIPE_2 : MSG_RECIPE_3);
			line++;
		}
		for (; line < lines.Length; line++) {
			SetLabelText(lines[line], string.Empty);
		}
		MoveWindow(true);
	}

	/// <summary>Hides the window (its view goes once the slide has ended).</summary>
	public void Close()
	{
		MoveWindowAndDisablePanel(false);
	}
}
