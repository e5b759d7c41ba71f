// Plain stand-in for the original engine's draw manager: it keeps the current light; nothing is drawn.

/// <summary>
/// The draw manager: the light the scene is drawn with.
/// </summary>
public class mgCDrawManager
{
	mgLightInfo lightInfo = new mgLightInfo();

	/// <summary>The current light (the object itself: changes to it change the light).</summary>
	public mgLightInfo GetLightInfo()
	{
		return lightInfo;
	}

	System.Collections.Generic.Stack<mgLightInfo> lightStack = new System.Collections.Generic.Stack<mgLightInfo>();
	float projFov;

	/// <summary>
	/// Puts the current light aside and makes work (a copy of it) the current one, so the caller can
	/// change work; it returns the light put aside, which PopLightInfo brings back.
	/// </summary>
	public mgLightInfo PushLightInfo(ref mgLightInfo work, bool useLocalLitePosition)
	{
		mgLightInfo pushed = lightInfo;
		lightStack.Push(pushed);
		work.CopyFrom(pushed);
		lightInfo = work;
		return pushed;
	}

	/// <summary>Makes light the current light again.</summary>
	public void PopLightInfo(mgLightInfo light)
	{
		if (lightStack.Count > 0) {
			lightStack.Pop();
		}
		lightInfo = light;
	}

	/// <summary>The height of the screen drawn to, in dots.</summary>
	public int GetScreenHeight()
	{
		return UnityEngine.Screen.height;
	}

	/// <summary>Sets the projection's vertical view angle (radians).</summary>
	public void SetProjMatrixFov(float fovRad)
	{
		projFov = fovRad;
	}

	public float GetProjMatrixFov()
	{
		return projFov;
	}
}
