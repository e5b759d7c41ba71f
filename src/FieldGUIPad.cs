/// <summary>
/// The field's touch pad: whether it is being moved (isAnyMove, set by its touch input), and
/// whether its centre (talk) button works while a talk's cancel is blocked (a script sets it).
/// </summary>
public class FieldGUIPad
{
	public bool isAnyMove;

	bool centerEnableAtTalkCancelBlock = true;
	bool centerEnableQuick;

	/// <summary>Lets the centre button work (or not) while a talk's cancel is blocked; quick applies it without the button's fade.</summary>
	public void SetCenterEnableAtTalkCancelBlock(bool enable, bool quick)
	{
		centerEnableAtTalkCancelBlock = enable;
		centerEnableQuick = quick;
	}
}
