/// <summary>
/// The party's items in the save: twelve places for each of the four members, with a flag on
/// the places whose item is equipped, and the bag (holder 4), whose places each hold a stack of
/// one item kind.
/// </summary>
[System.Serializable]
public class CPartyItemData
{
	public const int PERSON_NUM			= 4;
	public const int PERSON_ITEM_MAX	= 12;
	public const int HUKURO_ID			= 4;
	public const int HUKURO_ITEM_MAX	= 396;
	public const int HUKURO_NUM_MAX		= 99;
	public const int EQUIP_NUM			= 5;

	public USER_PERSON_ITEM_DATA[][]	person_item	= NewPersonItem();
	public byte[][]						equip_flag	= NewEquipFlag();
	public USER_ITEM_DATA[]				hukuro		= ItemUtility.DimCreate<USER_ITEM_DATA>(HUKURO_ITEM_MAX);

	static USER_PERSON_ITEM_DATA[][] NewPersonItem()
	{
		USER_PERSON_ITEM_DATA[][] list = new USER_PERSON_ITEM_DATA[PERSON_NUM][];
		for (int i = 0; i < PERSON_NUM; i++) {
			list[i] = ItemUtility.DimCreate<USER_PERSON_ITEM_DATA>(PERSON_ITEM_MAX);
		}
		return list;
	}

	static byte[][] NewEquipFlag()
	{
		byte[][] list = new byte[PERSON_NUM][];
		for (int i = 0; i < PERSON_NUM; i++) {
			list[i] = new byte[PERSON_ITEM_MAX];
		}
		return list;
	}

	public void Initialize()
	{
		for (int i = 0; i < PERSON_NUM; i++) {
			for (int j = 0; j < PERSON_ITEM_MAX; j++) {
				person_item[i][j].Init();
				equip_flag[i][j] = 0;
			}
		}
		foreach (USER_ITEM_DATA d in hukuro) {
			d.Init();
		}
	}

	public void CopyTo(CPartyItemData other)
	{
		for (int i = 0; i < PERSON_NUM; i++) {
			for (int j = 0; j < PERSON_ITEM_MAX; j++) {
				person_item[i][j].CopyTo(other.person_item[i][j]);
			}
			equip_flag[i].CopyTo(other.equip_flag[i], 0);
		}
		for (int i = 0; i < HUKURO_ITEM_MAX; i++) {
			hukuro[i].CopyTo(other.hukuro[i]);
		}
	}

	static bool IsPerson(int who)
	{
		return 0 <= who && who < PERSON_NUM;
	}

	public USER_PERSON_ITEM_DATA[] GetItemAdr(int who)
	{
		return person_item[who];
	}

	public USER_ITEM_DATA[] GetItemAdrHukuro()
	{
		return hukuro;
	}

	/// <summary>The item number at a place of a member or the bag; 0 when empty or out of range.</summary>
	public int GetItemListNo(int who, int pos)
	{
		if (IsPerson(who)) {
			if (pos < 0 || PERSON_ITEM_MAX <= pos) {
				return 0;
			}
			return person_item[who][pos].item_no;
		}
		if (who == HUKURO_ID) {
			if (pos < 0 || HUKURO_ITEM_MAX <= pos) {
				return 0;
			}
			return hukuro[pos].num > 0 ? hukuro[pos].item_no : 0;
		}
		return 0;
	}

	/// <summary>Non-zero when the item at a member's place is equipped (the bag equips nothing).</summary>
	public int CheckEquipListNo(int who, int pos)
	{
		if (!IsPerson(who) || pos < 0 || PERSON_ITEM_MAX <= pos) {
			return 0;
		}
		return equip_flag[who][pos];
	}

	/// <summary>How many places of a member are used; for the bag, how many kinds it holds.</summary>
	public int CountNumChara(int who)
	{
		int count = 0;
		if (IsPerson(who)) {
			foreach (USER_PERSON_ITEM_DATA d in person_item[who]) {
				if (d.item_no != 0) {
					count++;
				}
			}
		} else if (who == HUKURO_ID) {
			foreach (USER_ITEM_DATA d in hukuro) {
				if (d.item_no != 0 && d.num > 0) {
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>How many of one item a member (or the bag) holds.</summary>
	public int CountNumItemNo(int who, int item_no)
	{
		int count = 0;
		if (IsPerson(who)) {
			foreach (USER_PERSON_ITEM_DATA d in person_item[who]) {
				if (d.item_no == item_no) {
					count++;
				}
			}
		} else if (who == HUKURO_ID) {
			foreach (USER_ITEM_DATA d in hukuro) {
				if (d.item_no == item_no) {
					count += d.num;
				}
			}
		}
		return count;
	}

	/// <summary>The first place of a member holding the item, or -1.</summary>
	public int SearchSameItemTopPos(int who, int item_no)
	{
		if (!IsPerson(who)) {
			return -1;
		}
		for (int i = 0; i < PERSON_ITEM_MAX; i++) {
			if (person_item[who][i].item_no == item_no) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The equipped item numbers of a member in slot order (weapon, dress, shield, head,
	/// accessory); 0 where nothing is equipped.
	/// </summary>
	public void GetEquipItemNoList(int who, int[] list)
	{
		for (int i = 0; i < list.Length; i++) {
			list[i] = 0;
		}
		if (!IsPerson(who)) {
			return;
		}
		for (int i = 0; i < PERSON_ITEM_MAX; i++) {
			if (equip_flag[who][i] == 0) {
				continue;
			}
			int item_no = person_item[who][i].item_no;
			int slot = user_param.equip_type_convert2(item_no);
			if (0 <= slot && slot < list.Length) {
				list[slot] = item_no;
			}
		}
	}

	/// <summary>The place of a member's equipped item in a slot, or -1.</summary>
	public int GetEquipListPos(int who, int slot)
	{
		if (!IsPerson(who)) {
			return -1;
		}
		for (int i = 0; i < PERSON_ITEM_MAX; i++) {
			if (equip_flag[who][i] != 0 && user_param.equip_type_convert2(person_item[who][i].item_no) == slot) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Equips the item at a member's place; whatever was equipped in the same slot is taken off.
	/// Items the member cannot wear are left alone.
	/// </summary>
	public void EquipItem(int who, int pos)
	{
		if (!IsPerson(who) || pos < 0 || PERSON_ITEM_MAX <= pos) {
			return;
		}
		int item_no = person_item[who][pos].item_no;
		int slot = user_param.equip_type_convert2(item_no);
		if (slot < 0 || itemdata.CheckEquipItemChara(item_no, who) == 0) {
			return;
		}
		int old = GetEquipListPos(who, slot);
		if (old >= 0) {
			equip_flag[who][old] = 0;
		}
		equip_flag[who][pos] = 1;
	}

	public void RemoveEquip(int who, int pos)
	{
		if (!IsPerson(who) || pos < 0 || PERSON_ITEM_MAX <= pos) {
			return;
		}
		equip_flag[who][pos] = 0;
	}

	/// <summary>
	/// After items were moved: equip flags stay only on items the member can wear, one per slot
	/// (the first place wins).
	/// </summary>
	public void CheckAfterEquip(int who)
	{
		if (!IsPerson(who)) {
			return;
		}
		bool[] used = new bool[EQUIP_NUM];
		for (int i = 0; i < PERSON_ITEM_MAX; i++) {
			if (equip_flag[who][i] == 0) {
				continue;
			}
			int item_no = person_item[who][i].item_no;
			int slot = user_param.equip_type_convert2(item_no);
			if (item_no == 0 || slot < 0 || used[slot] || itemdata.CheckEquipItemChara(item_no, who) == 0) {
				equip_flag[who][i] = 0;
				continue;
			}
			used[slot] = true;
		}
	}

	/// <summary>Closes the gaps of a member's places (equip flags move with their items) or of the bag.</summary>
	public void PackItem(int who)
	{
		if (IsPerson(who)) {
			int dst = 0;
			for (int src = 0; src < PERSON_ITEM_MAX; src++) {
				if (person_item[who][src].item_no == 0) {
					continue;
				}
				if (dst != src) {
					person_item[who][dst].item_no = person_item[who][src].item_no;
					equip_flag[who][dst] = equip_flag[who][src];
					person_item[who][src].Init();
					equip_flag[who][src] = 0;
				}
				dst++;
			}
		} else if (who == HUKURO_ID) {
			int dst = 0;
			for (int src = 0; src < HUKURO_ITEM_MAX; src++) {
				if (hukuro[src].item_no == 0 || hukuro[src].num <= 0) {
					hukuro[src].Init();
					continue;
				}
				if (dst != src) {
					hukuro[src].CopyTo(hukuro[dst]);
					hukuro[src].Init();
				}
				dst++;
			}
		}
	}

	/// <summary>
	/// Gives a member (or the bag) items; a member takes one per free place. Returns how many
	/// were taken.
	/// </summary>
	public int GetItem(int who, short item_no, int num)
	{
		if (who == HUKURO_ID) {
			return GetItemHukuro(item_no, num);
		}
		if (!IsPerson(who)) {
			return 0;
		}
		int added = 0;
		for (int i = 0; i < PERSON_ITEM_MAX && added < num; i++) {
			if (person_item[who][i].item_no == 0) {
				person_item[who][i].item_no = item_no;
				equip_flag[who][i] = 0;
				added++;
			}
		}
		return added;
	}

	/// <summary>
	/// Puts items in the bag: onto the stack of the same item, else into the first free place.
	/// A stack holds at most HUKURO_NUM_MAX. Returns how many went in.
	/// </summary>
	public int GetItemHukuro(short item_no, int num)
	{
		if (item_no <= 0 || num <= 0) {
			return 0;
		}
		int pos = -1;
		int free = -1;
		for (int i = 0; i < HUKURO_ITEM_MAX; i++) {
			if (hukuro[i].item_no == item_no && hukuro[i].num > 0) {
				pos = i;
				break;
			}
			if (free < 0 && (hukuro[i].item_no == 0 || hukuro[i].num <= 0)) {
				free = i;
			}
		}
		if (pos < 0) {
			if (free < 0) {
				return 0;
			}
			pos = free;
			hukuro[pos].item_no = item_no;
			hukuro[pos].num = 0;
		}
		int add = System.Math.Min(num, HUKURO_NUM_MAX - hukuro[pos].num);
		hukuro[pos].num += (short)add;
		return add;
	}

	/// <summary>
	/// Puts one item at an exact place: a member's empty place, or the bag place (onto its stack
	/// when it holds the same item).
	/// </summary>
	public void GetItemOrder(int who, short item_no, int pos)
	{
		if (IsPerson(who)) {
			if (pos < 0 || PERSON_ITEM_MAX <= pos) {
				return;
			}
			person_item[who][pos].item_no = item_no;
			equip_flag[who][pos] = 0;
		} else if (who == HUKURO_ID) {
			if (pos < 0 || HUKURO_ITEM_MAX <= pos) {
				return;
			}
			if (hukuro[pos].item_no == item_no && hukuro[pos].num > 0) {
				if (hukuro[pos].num < HUKURO_NUM_MAX) {
					hukuro[pos].num++;
				}
			} else {
				hukuro[pos].item_no = item_no;
				hukuro[pos].num = 1;
			}
		}
	}

	/// <summary>
	/// Takes num items from a place (a member's place holds one). With pack the emptied place is
	/// closed up; without it the place stays empty so another item can go there.
	/// </summary>
	public void DeleteItemOrder(int who, int pos, int num, bool pack)
	{
		if (IsPerson(who)) {
			if (pos < 0 || PERSON_ITEM_MAX <= pos) {
				return;
			}
			person_item[who][pos].Init();
			equip_flag[who][pos] = 0;
		} else if (who == HUKURO_ID) {
			if (pos < 0 || HUKURO_ITEM_MAX <= pos) {
				return;
			}
			hukuro[pos].num -= (short)num;
			if (hukuro[pos].num <= 0) {
				hukuro[pos].Init();
			}
		} else {
			return;
		}
		if (pack) {
			PackItem(who);
		}
	}

	/// <summary>
	/// Takes num of one item: from the bag's stack, or from a member's unequipped places.
	/// </summary>
	public void DeleteItem(int who, int item_no, short num)
	{
		if (who == HUKURO_ID) {
			for (int i = 0; i < HUKURO_ITEM_MAX && num > 0; i++) {
				if (hukuro[i].item_no != item_no || hukuro[i].num <= 0) {
					continue;
				}
				short take = (short)System.Math.Min((int)num, hukuro[i].num);
				hukuro[i].num -= take;
				num -= take;
				if (hukuro[i].num <= 0) {
					hukuro[i].Init();
				}
			}
		} else if (IsPerson(who)) {
			for (int i = 0; i < PERSON_ITEM_MAX && num > 0; i++) {
				if (person_item[who][i].item_no == item_no && equip_flag[who][i] == 0) {
					person_item[who][i].Init();
					num--;
				}
			}
		} else {
			return;
		}
		PackItem(who);
	}

	/// <summary>Swaps the contents of two places (of members or the bag), equip flags included.</summary>
	public void ExchangeItem(int who1, int pos1, int who2, int pos2)
	{
		if (who1 == HUKURO_ID && who2 == HUKURO_ID) {
			USER_ITEM_DATA tmp = new USER_ITEM_DATA();
			hukuro[pos1].CopyTo(tmp);
			hukuro[pos2].CopyTo(hukuro[pos1]);
			tmp.CopyTo(hukuro[pos2]);
			return;
		}
		if (IsPerson(who1) && IsPerson(who2)) {
			short item = person_item[who1][pos1].item_no;
			byte flag = equip_flag[who1][pos1];
			person_item[who1][pos1].item_no = person_item[who2][pos2].item_no;
			equip_flag[who1][pos1] = equip_flag[who2][pos2];
			person_item[who2][pos2].item_no = item;
			equip_flag[who2][pos2] = flag;
			if (who1 != who2) {
				CheckAfterEquip(who1);
				CheckAfterEquip(who2);
			}
			return;
		}
		// A member's place and a bag place: one item each way.
		int p_who = IsPerson(who1) ? who1 : who2;
		int p_pos = IsPerson(who1) ? pos1 : pos2;
		int h_pos = IsPerson(who1) ? pos2 : pos1;
		short p_item = person_item[p_who][p_pos].item_no;
		short h_item = GetItemListNo(HUKURO_ID, h_pos) != 0 ? hukuro[h_pos].item_no : (short)0;
		person_item[p_who][p_pos].item_no = h_item;
		equip_flag[p_who][p_pos] = 0;
		if (h_item != 0) {
			DeleteItemOrder(HUKURO_ID, h_pos, 1, false);
		}
		if (p_item != 0) {
			GetItemHukuro(p_item, 1);
		}
	}

	/// <summary>
	/// Moves a member's unequipped items into the bag to free places; returns how many moved.
	/// </summary>
	public int SeiriItemPerson(int who)
	{
		if (!IsPerson(who)) {
			return 0;
		}
		int moved = 0;
		for (int i = 0; i < PERSON_ITEM_MAX; i++) {
			short item_no = person_item[who][i].item_no;
			if (item_no == 0 || equip_flag[who][i] != 0) {
				continue;
			}
			if (GetItemHukuro(item_no, 1) == 0) {
				continue;
			}
			person_item[who][i].Init();
			moved++;
		}
		PackItem(who);
		return moved;
	}
}
