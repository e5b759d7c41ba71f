/// <summary>
/// Marks an object that takes touch input through the interface (the state flows).
/// </summary>
public interface IControlTouchObject
{
}
