// Plain stand-in for a party member's battle model parts (its weapons, blade and coffin of the original renderer): it keeps which weapon it holds and shows, its coffin state and its blade stack; nothing is drawn.
/// <summary>
/// A party member in battle: the models of its weapon (scene ids 8 + member * 3, read from the
/// weapon it has equipped), the weapon it holds (0: sheathed, 1: drawn), its coffin state (0: it
/// lies in its coffin, 1: it stands) and whether its skin was taken off for a battle-load fight.
/// </summary>
public class CBtlPCInfo
{
	public const int WEAPON_SCENE_TOP = 8;

	public mgCStack b_stack = new mgCStack();

	int pc = -1;
	int weapon;
	bool weaponDraw;
	int coffinState = 1;
	bool delSkin;
	string weaponFile;
	float weaponStep;
	float weaponAlpha = 1f;

	public void Initialize(int pc_id)
	{
		pc = pc_id;
		weapon = 0;
		weaponDraw = false;
		coffinState = 1;
		delSkin = false;
		weaponFile = null;
	}

	public void Exit()
	{
		weaponFile = null;
	}

	/// <summary>The model file of the weapon the member has equipped (slot 0); null when it has none.</summary>
	string GetWeaponFile()
	{
		CUserData user = dq_main.SaveData.UserData;
		int item = user.GetNowEquipNo(pc, 0);
		if (item <= 0) {
			return null;
		}
		return btl_file.ConvCharacterFilePath(string.Format("wep{0:D3}.chr", item));
	}

	/// <summary>Queues the read of the weapon's model into the stack.</summary>
	public void LoadBGWeapon(mgCStack stack)
	{
		weaponFile = GetWeaponFile();
		if (weaponFile == null) {
			return;
		}
		int size;
		FileBytePtr adr = (FileBytePtr)stack.GetAddress();
		@file.LoadFileBG(weaponFile, ref adr, out size);
		stack.Alloc((size >> 4) + 1);
		stack.Align64();
	}

	/// <summary>Builds the weapon's model from the read file into the member's weapon slot.</summary>
	public void BuildWeapon(dqCScene scene)
	{
		if (weaponFile == null) {
			return;
		}
		BG_READ_INFO info = @file.GetReadBGFile(weaponFile);
		if (info == null) {
			return;
		}
		scene.LoadChara(WEAPON_SCENE_TOP + pc * 3, info.GetFileBytePtr(), mloop._chara_build_cfgname, b_stack);
	}

	public void SetWeaponDrawFlag(bool bDraw)
	{
		weaponDraw = bDraw;
	}

	public bool GetWeaponDrawFlag()
	{
		return weaponDraw;
	}

	/// <summary>Holds the weapon sheathed (0) or drawn (1).</summary>
	public void ChangeWeapon(int no)
	{
		weapon = no;
	}

	public int GetWeapon()
	{
		return weapon;
	}

	public void StepWeapon(float rate)
	{
		weaponStep += rate;
	}

	public void DrawWeapon(float alpha)
	{
		weaponAlpha = alpha;
	}

	/// <summary>Sets the coffin state from the member's HP: standing while it has HP, in its coffin at 0.</summary>
	public void SetCoffinState(int hp)
	{
		coffinState = hp > 0 ? 1 : 0;
	}

	public int GetCoffinState()
	{
		return coffinState;
	}

	public bool GetDelSkinFlag()
	{
		return delSkin;
	}

	public void SetDelSkinFlag(bool flag)
	{
		delSkin = flag;
	}
}
