/// <summary>What a field-menu flow does on the close button.</summary>
public delegate void CloseMethod();
