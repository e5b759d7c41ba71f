/// <summary>An integer rectangle: left, top, and right and bottom (used as the width and height where a size is meant).</summary>
public class mgIRECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;

	public mgIRECT()
	{
	}

	public mgIRECT(int left, int top, int right, int bottom)
	{
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}
}
