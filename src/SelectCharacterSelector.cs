/// <summary>A party place (0 to 3) or the bag (4) was touched once.</summary>
public delegate void SelectCharacterSelector( int index );
