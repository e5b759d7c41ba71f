/// <summary>The states of the field's character tab flow (FieldCharacterTab); None is no state.</summary>
public enum FieldCharacterTabStatus
{
	None = 0,
	Load,
	Create,
	Ready,
}
