/// <summary>
/// One &lt;IF_keyword&gt; of the battle messages: its keyword (and length), the handler that
/// copies the branch the condition picks, and how many characters after the keyword close the
/// tag. The entry made with no arguments ends the table (its keyword is empty).
/// </summary>
public class BtlIfCode
{
	public delegate int BTLIF_FUNC(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf);

	public BTLIF		code;
	public int			key_word_len;
	public string		key_word;
	public BTLIF_FUNC	pFunc;
	public int			close_add;

	public BtlIfCode()
	{
		code = BTLIF.NONE;
		key_word_len = 0;
		key_word = string.Empty;
		pFunc = null;
		close_add = 0;
	}

	public BtlIfCode(BTLIF code, int key_word_len, string key_word, BTLIF_FUNC pFunc, int close_add)
	{
		this.code = code;
		this.key_word_len = key_word_len;
		this.key_word = key_word;
		this.pFunc = pFunc;
		this.close_add = close_add;
	}
}
