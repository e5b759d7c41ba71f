/// <summary>
/// Field helpers.
/// </summary>
public static class field_sub
{
	/// <summary>
	/// A fixed object placed on the field (UnityMapManager.WorldAreaBuildFixObj takes a list of
	/// them; world areas build none).
	/// </summary>
	public class FLD_FIXOBJ_INFO
	{
	}

	/// <summary>The field's treasure boxes follow their function points (an opened box's point is off).</summary>
	public static bool FieldTrasureEnable = true;

	public static bool IsFieldTrasureEnable()
	{
		return FieldTrasureEnable;
	}
}
