using UnityEngine;

/// <summary>
/// Battle helpers shared by the battle code and the camera rig.
/// </summary>
public static class btl_cmn
{
	/// <summary>
	/// The battle camera keeps the pose the scene gives it and the battle camera's lens (the
	/// caller turns it into degrees).
	/// </summary>
	public static void AdjustCameraParameters(ref Vector3 position, ref Vector3 target, out float fovDeg, Vector3 dir)
	{
		CCameraControl cam = mloop.GetMainScene().GetCamera(CameraID.BATTLE);
		fovDeg = cam.GetFov();
	}

	/// <summary>What the next character file load takes (one load at a time fills it).</summary>
	public static CHR_LOAD_INFO sLoadInfo = new CHR_LOAD_INFO();

	static FIRST_ATTACK s_firstAttack = FIRST_ATTACK.NONE;

	/// <summary>Makes the next encounter start with that side striking first (NONE: rolled as usual).</summary>
	public static void SetFirstAttack(FIRST_ATTACK first)
	{
		s_firstAttack = first;
	}

	/// <summary>The first strike the next encounter is set to; NONE when it is rolled.</summary>
	public static FIRST_ATTACK GetFirstAttack()
	{
		return s_firstAttack;
	}

	/// <summary>An encounter has used the setting: the next one is rolled again.</summary>
	public static void PostEncount()
	{
		s_firstAttack = FIRST_ATTACK.NONE;
	}
}
