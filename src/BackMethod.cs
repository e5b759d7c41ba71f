/// <summary>What a field-menu flow does on the back button.</summary>
public delegate void BackMethod();
