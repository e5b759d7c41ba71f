/// <summary>
/// Which present codes of the system save have been used in this save: Code[i] is 1 once the
/// code at index i of CPresentCode has given its item here.
/// </summary>
[System.Serializable]
public class CUsedPresentCode
{
	public const int CODE_NUM = 500;

	public int[] Code = new int[CODE_NUM];

	public void Initialize()
	{
		System.Array.Clear(Code, 0, Code.Length);
	}

	public void Set(int index)
	{
		Code[index] = 1;
	}

	public void CopyTo(CUsedPresentCode other)
	{
		Code.CopyTo(other.Code, 0);
	}
}
