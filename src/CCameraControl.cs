/// <summary>
/// A scene camera's lens: its field of view in the original game's dimensionless units.
/// </summary>
public class CCameraControl
{
	protected float fov = 1.0f;

	public float GetFov()
	{
		return fov;
	}

	public void SetFov(float value)
	{
		fov = value;
	}

	protected UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
	protected UnityEngine.Vector3 refPos = new UnityEngine.Vector3(0.0f, 0.0f, 1.0f);
	protected UnityEngine.Matrix4x4 transMatrix = UnityEngine.Matrix4x4.identity;

	/// <summary>Where the camera is, in the space of its transform matrix.</summary>
	public UnityEngine.Vector3 GetPos()
	{
		return pos;
	}

	public virtual void SetPos(UnityEngine.Vector3 p)
	{
		pos = p;
	}

	/// <summary>The point the camera looks at.</summary>
	public UnityEngine.Vector3 GetRef()
	{
		return refPos;
	}

	public virtual void SetRef(UnityEngine.Vector3 r)
	{
		refPos = r;
	}

	/// <summary>The viewing direction (unit length; forward when position and look point meet).</summary>
	public UnityEngine.Vector3 GetDir()
	{
		UnityEngine.Vector3 d = refPos - pos;
		return d.sqrMagnitude > 0.0f ? d.normalized : new UnityEngine.Vector3(0.0f, 0.0f, 1.0f);
	}

	/// <summary>The matrix that takes the camera's position and look point to world space.</summary>
	public void GetTransMatrix(out UnityEngine.Matrix4x4 m)
	{
		m = transMatrix;
	}

	public void SetTransMatrix(UnityEngine.Matrix4x4 m)
	{
		transMatrix = m;
	}

	public static implicit operator bool(CCameraControl cam)
	{
		return !ReferenceEquals(cam, null);
	}

	// ---- What the event script commands ask of the camera ----

	protected CameraParam param = new CameraParam();
	protected UnityEngine.Vector3 oldRef;
	protected float speed = 1.0f;
	protected int speedFrames = -1;
	protected bool stepCancel;

	/// <summary>The camera's height setting.</summary>
	public CameraParam GetParam()
	{
		return param;
	}

	/// <summary>Where the camera is in the world (its position through its transform matrix).</summary>
	public UnityEngine.Vector3 GetCameraPos()
	{
		return transMatrix.MultiplyPoint(pos);
	}

	/// <summary>Sets the look point the camera had last (where a smooth move starts from).</summary>
	public void SetOldRef(UnityEngine.Vector3 r)
	{
		oldRef = r;
	}

	/// <summary>How fast the camera moves to its targets, and for how many frames (-1: until changed).</summary>
	public void SetSpeed(float s, int frames)
	{
		speed = s;
		speedFrames = frames;
	}

	/// <summary>Moves the camera's own motion on by frames frames (a scene camera's Step).</summary>
	public void Step(int frames)
	{
		CCamera cam = this as CCamera;
		if (cam != null) {
			cam.Step((float)frames);
		}
	}

	/// <summary>The scene does not step the camera itself this frame (a script stepped it).</summary>
	public void SetStepCancel(bool cancel)
	{
		stepCancel = cancel;
	}
}
