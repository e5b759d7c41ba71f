// Plain stand-in for the trail of a party member's sword in battle: it keeps whether the trail is on and its frames; nothing is drawn.
/// <summary>
/// The sword trail: it runs while a party member's drawn sword moves (its weapon is drawn).
/// </summary>
public static class BTL_SWORD_EFFET
{
	static int s_frame;
	static bool s_on;

	/// <summary>Follows the party's swords: the trail runs while one of them is drawn.</summary>
	public static void Update(dqCScene scene)
	{
		s_on = false;
		for (int i = 0; i < 4; i++) {
			if (btl_pcinfo.btlPCInfo[i].GetWeapon() != 0 && scene.IsActive(SCNID.CHARA, i)) {
				s_on = true;
			}
		}
		s_frame = s_on ? s_frame + 1 : 0;
	}
}
