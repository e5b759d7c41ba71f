/// <summary>A page counter a circular list drives: the page count, the page shown and the page arrows.</summary>
public interface IUICommonSpecification09
{
	void InitPageCounter(int totalPage, PageCounter.ControlOtherDelegate dfunc, PageCounter.PageNumberDisp dispType, PageCounter.IsEnableDispDelegate iedfunc, PageCounter.PageCounterActiveObjectDelegate pcaodFunc);
	void SetPageCurrentIndex(int index);
	void EnablePausePageChanger(bool sw);
	void ActPageChanger(int changerIndex, int mode);
}
