/// <summary>
/// A tag handler of the script interpreter: it reads its n arguments through the stack cursor.
/// </summary>
public delegate int SPI_FUNC(SPI_STACK st, int n);
