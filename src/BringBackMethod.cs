/// <summary>What a field-menu flow does when the flow it opened hands back to it.</summary>
public delegate void BringBackMethod(int type);
