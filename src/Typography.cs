/// <summary>
/// Computes one-dimensional layout coordinates: the start, middle and end of a span for a given
/// alignment, and evenly spaced positions for a row of objects.
/// </summary>
public static class Typography
{
	public enum Alignment
	{
		Left = 0,
		Center,
		Right
	};
	
	/// <summary>
	/// pos needs at least three entries, and origin is the left edge, center or right edge
	/// according to type. For example, Center with length 10 and origin 0 gives -5, 0, 5.
	/// </summary>
	public static void CalcTypographicAlignment( ref float[] pos, float length, Alignment type, float origin = 0.0f )
	{
		switch( type ) {
		case Alignment.Left:
			pos[0] = origin;
			pos[1] = pos[0] + length / 2.0f;
			pos[2] = pos[0] + length;
			break;
		case Alignment.Center:
			pos[1] = origin;
			pos[2] = pos[1] + length / 2.0f;
			pos[0] = pos[1] - length / 2.0f;
			break;
		case Alignment.Right:
			pos[2] = origin;
			pos[1] = pos[2] - length / 2.0f;
			pos[0] = pos[2] - length;
			break;
		}
	}
	
	// 物体間隔配置
	public static float CalcPlacementCoordinate( ref float[] pos, int posNum, float objectW, float betweenW, float origin = 0.0f )
	{
		float length = -1.0f;
		Debug.AssertMsg( pos.Length >= posNum, "pos is not enough" );
		if( posNum <= 0 ) {
			// -1 signals that there are no objects to place.
			return length;
		}
		
		int index = 0;
		pos[index] = origin;
		index++;
		
		for( ; index < posNum; index++ ) {
			// Example: 3 objects of width 10 with gap 2 and origin 0 give 0, 12 and 24, and a
			// length of 34.
			pos[index] = origin + ( objectW * (float)index ) + ( betweenW * (float)index );
		}

		// 指定オブジェクトが収まる全長サイズを返す。
		length = ( objectW * (float)posNum ) + ( betweenW * ( (float)posNum - 1.0f ) );
		return length;
	}

}
