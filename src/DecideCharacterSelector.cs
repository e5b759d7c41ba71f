/// <summary>A party place (0 to 3) or the bag (4) was chosen (touched twice).</summary>
public delegate void DecideCharacterSelector( int index );
