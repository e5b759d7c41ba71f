/// <summary>A party place (0 to 3) was held down.</summary>
public delegate void OnHoldDelegate( int index );
