/// <summary>
/// A stream that plays along with a movie (a voice): stepped once a frame while the movie plays.
/// It plays through the sound layer; the stream keeps how many frames it has been stepped.
/// </summary>
public class CStrmObj
{
	public int frame;

	public void Step()
	{
		frame++;
	}
}
