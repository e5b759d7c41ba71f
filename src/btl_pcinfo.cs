// Plain stand-in for the party members' battle parts (weapons and extra parts of the original renderer): it keeps each member's battle info and its extra parts' state; nothing is drawn.
/// <summary>
/// The party members' battle parts: btlPCInfo (weapons, coffin) and btlPCParts (extra parts such
/// as a held whip), one per member.
/// </summary>
public static class btl_pcinfo
{
	/// <summary>A member's extra model parts: their alpha and whether they are attached.</summary>
	public class CBtlPCParts
	{
		public float alpha = 1f;
		public bool attached;
		public float frame;
		public BTL_WHIP whip = BTL_WHIP.NRMON;

		public void Step()
		{
			frame += 1f;
		}

		public void SetCharaAlphaPCParts(float a)
		{
			alpha = a;
		}

		public void Draw()
		{
		}
	}

	public static CBtlPCInfo[] btlPCInfo = { new CBtlPCInfo(), new CBtlPCInfo(), new CBtlPCInfo(), new CBtlPCInfo() };
	public static CBtlPCParts[] btlPCParts = { new CBtlPCParts(), new CBtlPCParts(), new CBtlPCParts(), new CBtlPCParts() };

	/// <summary>Gives the members' weapons the battle's stack (nothing is kept in it here).</summary>
	public static void InitBtlPCInfo(mgCStack stack)
	{
	}

	/// <summary>Sets up the members' extra parts for a battle (a null stack: after it).</summary>
	public static void InitBtlPCParts(mgCStack stack)
	{
		for (int i = 0; i < btlPCParts.Length; i++) {
			btlPCParts[i].alpha = 1f;
			btlPCParts[i].attached = stack != null;
			btlPCParts[i].whip = BTL_WHIP.NRMON;
		}
	}

	public static void BtlPCAddPartsDelete(int pc)
	{
		btlPCParts[pc].attached = false;
	}

	/// <summary>Sets how the whip-holding member holds its whip.</summary>
	public static void ZesicaMutiCtrl2(dqCScene scene, BTL_WHIP mode)
	{
		for (int i = 0; i < btlPCParts.Length; i++) {
			btlPCParts[i].whip = mode;
		}
	}
}
