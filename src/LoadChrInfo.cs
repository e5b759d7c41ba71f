using System.Collections.Generic;

/// <summary>
/// What to load for a character. Its Unity part names the model bundle and the motion bundles
/// (paths relative to the data folder) and flags which of them this load asks for.
/// </summary>
public class LoadChrInfo
{
	public class Unity
	{
		[System.Flags]
		public enum Flag
		{
			Model = 0x01,
			Motion = 0x02,
		}

		public Flag flag;
		public string model = string.Empty;
		public List<string> motions = new List<string>();

		public bool IsFlag(Flag f)
		{
			return (flag & f) == f;
		}

		public int GetMotionCount()
		{
			return motions.Count;
		}
	}

	public Unity unity = new Unity();
}
