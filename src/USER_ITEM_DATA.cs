/// <summary>
/// Item number and count pair; Init zeroes both, and CopyTo copies them into another record.
/// </summary>
[System.Serializable]
public class USER_ITEM_DATA 
{

	public short 	item_no;		// 持っているitemの番号
	public short	num;

	public USER_ITEM_DATA() {}

	public void Init() 
	{ 
		item_no = 0;
		num = 0;
    }

	public void CopyTo(USER_ITEM_DATA other)
	{
		other.item_no 	= this.item_no;
		other.num 		= this.num;
	}
}
