/// <summary>
/// Single item number record; Init zeroes it, and CopyTo copies it into another record.
/// </summary>
[System.Serializable]
public class USER_PERSON_ITEM_DATA
{
	//item本体
	public short item_no;
	
	public USER_PERSON_ITEM_DATA() {}

	public void Init() 
	{ 
		item_no = 0;
	}

	public void CopyTo(USER_PERSON_ITEM_DATA other)
	{
		other.item_no = this.item_no;
	}

}
