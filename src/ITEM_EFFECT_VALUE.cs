/// <summary>
/// What an item adds when equipped: value[0] attack, [1] defence, [2] agility, [3] wisdom.
/// </summary>
public class ITEM_EFFECT_VALUE
{
	public const int VALUE_NUM = 4;

	public int[] value = new int[VALUE_NUM];
}
