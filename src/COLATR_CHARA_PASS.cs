/// <summary>Which collision a hit check lets through: the parts only the control character passes.</summary>
public enum COLATR_CHARA_PASS
{
	NONE = 0,
	CTRLCHRONLY,
}
