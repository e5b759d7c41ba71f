/// <summary>The steps of the common title bar (CommonTitleBar); None (0) is no step.</summary>
public enum CommonTitleBarStatus
{
	None = 0,
	Load,
	Create,
	Ready,
}
