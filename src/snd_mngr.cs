using System.Collections.Generic;

/// <summary>
/// The sound manager: loads sound banks into ports and plays their effects through the native
/// sound system.
/// </summary>
public static class snd_mngr
{
	class Bank
	{
		public SND_PORT port;
		public int bankID;
		public string name;
	}

	static SdSoundSystem _system;
	static readonly Dictionary<SND_ID, Bank> _banks = new Dictionary<SND_ID, Bank>();
	static readonly Dictionary<long, sndSeInfo> _playing = new Dictionary<long, sndSeInfo>();

	/// <summary>Hands the manager the native sound system (done once at start).</summary>
	public static void Init(SdSoundSystem system)
	{
		_system = system;
	}

	public static float sndGetDefPortVol(SND_PORT port)
	{
		return 1.0f;
	}

	/// <summary>Registers a bank read from a file into a port; SND_ID.NONE when it fails.</summary>
	public static SND_ID sndLoadSound(SND_PORT port, FileBytePtr info)
	{
		if (_system == null || info.isNull) {
			return SND_ID.NONE;
		}
		int bankID = _system.LoadSound(info.bytes);
		if (bankID == SdSoundSystem.INVALID_BANK_ID) {
			return SND_ID.NONE;
		}
		SND_ID id = (SND_ID)(uint)bankID;
		_banks[id] = new Bank { port = port, bankID = bankID, name = info.filepath };
		return id;
	}

	public static void sndDeletePort(SND_PORT port)
	{
		foreach (KeyValuePair<SND_ID, Bank> kv in new List<KeyValuePair<SND_ID, Bank>>(_banks)) {
			if (kv.Value.port == port) {
				_system.ClearBank(kv.Value.bankID);
				_banks.Remove(kv.Key);
			}
		}
	}

	public static void sndSePlay(SND_ID id, int seNo, int option)
	{
		Bank bank;
		if (_system == null || !_banks.TryGetValue(id, out bank)) {
			Debug.LogWarning("sndSePlay: no bank " + id);
			return;
		}
		Debug.Log("[sound] se " + seNo + " of " + bank.name);
		sndSeInfo info = new sndSeInfo();
		info.bankID = bank.bankID;
		info.vol = 1.0f;
		_system.SEStart(ref info, bank.port);
		_playing[Key(id, seNo)] = info;
	}

	public static void sndSeStop(SND_ID id, int seNo, int option)
	{
		SeFadeOutSeID(id, seNo, 0.0f);
	}

	public static void SeFadeOutSeID(SND_ID id, int seNo, float time)
	{
		sndSeInfo info;
		if (_system != null && _playing.TryGetValue(Key(id, seNo), out info)) {
			_system.FadeOutSE(info, time);
			_playing.Remove(Key(id, seNo));
		}
	}

	static long Key(SND_ID id, int seNo)
	{
		return ((long)id << 32) | (uint)seNo;
	}

	static sceVu0FVECTOR s_micPos;
	static sceVu0FVECTOR s_micDir;

	/// <summary>Empties a port: its sounds stop and its banks are released.</summary>
	public static void sndInitPort(SND_PORT port)
	{
		sndSeAllStop(port);
		if (_system != null) {
			sndDeletePort(port);
		}
	}

	/// <summary>Stops every effect playing from the port's banks.</summary>
	public static void sndSeAllStop(SND_PORT port)
	{
		foreach (KeyValuePair<long, sndSeInfo> kv in new List<KeyValuePair<long, sndSeInfo>>(_playing)) {
			Bank bank;
			if (_banks.TryGetValue((SND_ID)(uint)(kv.Key >> 32), out bank) && bank.port == port) {
				if (_system != null) {
					_system.FadeOutSE(kv.Value, 0.0f);
				}
				_playing.Remove(kv.Key);
			}
		}
	}

	/// <summary>Where the listener is and where it faces (the camera's position and direction).</summary>
	public static void sndSetMicPos(sceVu0FVECTOR pos, sceVu0FVECTOR dir)
	{
		s_micPos = pos;
		s_micDir = dir;
	}
}
