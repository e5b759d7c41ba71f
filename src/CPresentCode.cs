/// <summary>
/// Present codes entered on this device (system save): Code[i] and the item description Id[i]
/// (JSON) share an index; a null code marks a free entry.
/// </summary>
[System.Serializable]
public class CPresentCode
{
	public const int CODE_NUM = 500;

	public string[] Code	= new string[CODE_NUM];
	public string[] Id		= new string[CODE_NUM];

	public void Initialize()
	{
		System.Array.Clear(Code, 0, Code.Length);
		System.Array.Clear(Id, 0, Id.Length);
	}

	/// <summary>Stores a code and its item in the first free entry; false when all are taken.</summary>
	public bool Set(string code, string json)
	{
		for (int i = 0; i < Code.Length; i++) {
			if (Code[i] == null) {
				Code[i] = code;
				Id[i] = json;
				return true;
			}
		}
		return false;
	}

	public void CopyTo(CPresentCode other)
	{
		Code.CopyTo(other.Code, 0);
		Id.CopyTo(other.Id, 0);
	}
}
