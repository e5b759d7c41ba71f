/// <summary>What a field balloon does when it is pressed (called a moment after the tap).</summary>
public delegate void BalloonPressDelegate();
