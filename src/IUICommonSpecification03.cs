/// <summary>A window whose texts take the colour of a member's HP rate.</summary>
public interface IUICommonSpecification03
{
	void InitFontColorByRate();
	void SetFontColorByRate(float rate);
	void ResetFontColorByRate();
}
