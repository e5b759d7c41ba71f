using UnityEngine;

/// <summary>
/// Talking to the party on the field: the party members who can be talked to (edataPT: scene
/// character id, position and party index, charaID -1 for an empty place), whether the party
/// rides the horse (and which member's balloon is moved by how much then), and the press of a
/// member's balloon, sent to this object as PlayTouch0 to PlayTouch5.
/// </summary>
public class TalkPartyMember : MonoBehaviour
{
	[System.Serializable]
	public class EDATA_PT
	{
		public int charaID = -1;
		public Vector3 charaPos;
		public int charIndex;
	}

	public EDATA_PT[] edataPT = new EDATA_PT[0];
	public bool IsRidingHorse;
	public int RidingHorseTorodeIndex = -1;
	public Vector3 AdjustRidingHorseTorode;

	static TalkPartyMember instance;

	public static TalkPartyMember Get()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>Sends a member's balloon press (PlayTouchN) to the party talk.</summary>
	public static void PressTalkButton(string methodName)
	{
		if (instance != null) {
			instance.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
