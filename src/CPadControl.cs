using UnityEngine;

/// <summary>
/// The game pad's buttons as bits (16: the fast-forward button the battle reads). Btn is true
/// while a button is held; Down only on the frame it was pressed.
/// </summary>
public class CPadControl
{
	int now;
	int old;
	int frame = -1;

	/// <summary>Sets the buttons held from this frame on.</summary>
	public void SetButton(int bits)
	{
		Advance();
		now = bits;
	}

	/// <summary>Keeps the last frame's buttons once per frame, so Down sees the change.</summary>
	void Advance()
	{
		if (frame != Time.frameCount) {
			frame = Time.frameCount;
			old = now;
		}
	}

	public bool Btn(int mask)
	{
		return (now & mask) != 0;
	}

	public bool Down(int mask)
	{
		Advance();
		return (now & ~old & mask) != 0;
	}
}
