/*
 * Plays the shop, bank, church and inn from a newly started adventure, driving their UI with
 * click, touch, hold and frames commands and checking both dialogue labels and the user's saved
 * data. Each test starts with 120 gold, and the expected totals are derived from it. The constants
 * are widget path prefixes joined to a button name to form a click command. Adventure and
 * Afflicted build the starting state, and User reads the live save data so each assert sees the
 * changes made by the frames just run.
 */
using Xunit;

namespace Game.Tests
{
	public class TownTests
	{
		const string MSG = "click MessageWindow/MessageWindow(Clone)/Frame", YES = "click MessageWindow/MessageWindow(Clone)/Select/Yes";
		const string TOP = "click iShopUI/TopMenu/TopMenu(Clone)/", BUY = "click iShopUI/ItemBuy/ItemBuy(Clone)/", INC = "click iShopUI/IncDec/IncDec(Clone)/";
		const string CHURCH = "click ChurchUI/", TREAT = "click ChurchUI/Treat/Church_Treat(Clone)/", MENU = "click ChurchUI/TopMenu/Church_TopMenu(Clone)/";

		/// <summary>Boots the game and starts a new adventure (or loads log 1 of data) from the title.</summary>
		public static Play Adventure(string data = null)
		{
			// The 400 frames pass the logos; the last 100 let the field finish coming up before
			// commands are sent to it.
			return new Play(data: data, frames: 400).Run("click TaptoStart", "frames 60", "click btn_02_2", "frames 60", "click Row1", "frames 100");
		}

		/// <summary>
		/// Matches a whole label, quotes included, so a longer label that merely contains the text
		/// does not count.
		/// </summary>
		public static bool Shows(Play p, string text) { return p.Screen().Contains("label \"" + text + "\""); }

		/// <summary>
		/// Read on every access, so asserts always see the data as it stands after the latest
		/// frames.
		/// </summary>
		static CUserData User { get { return dq_main.SaveData.UserData; } }

		[Fact]
		public void BuyTakesPriceTimesCountAndDeliversToTheBagOrEquips()
		{
			Play p = Adventure().Run("open NGUI/Field/Shop/iShopUI", "frames 20", TOP + "BuyBtn", "frames 10", MSG, "frames 10",
				BUY + "ItemList/btnNextBack/ForwardPage", "frames 3", "touch 280 370", "frames 3", BUY + "UseButton/BuyBtn", "frames 5",
				INC + "BtnArrowForward", INC + "BtnArrowForward", INC + "DecideBtn", "frames 5");
			// Two forward presses raise the count from 1 to 3, and 3 at 8 gold each is 24.
			Assert.True(Shows(p, "3 Healing herb? That's 24 gold. All right?"));
			p.Run(YES, "frames 5", MSG, "frames 5", "touch 540 560", "frames 3", "click iShopUI/CharaSelect/CharaSelect(Clone)/HandBtn", "frames 5", MSG, "frames 60");
			// 120 - 24 = 96; a bag count of 8 means it held 5 herbs before, the same 5 the sell
			// test brings down to 2.
			Assert.Equal(96, User.Money);
			Assert.Equal(8, User.PartyItemData.CountNumItemNo(4, 10));

			// The Leather hat (65 G) for Aldo, who can wear it: the shop asks and equips it.
			p.Run(MSG, "frames 10", BUY + "ItemList/btnNextBack/BackPage", "frames 3", "touch 280 220", "frames 3", BUY + "UseButton/BuyBtn", "frames 5",
				MSG, "frames 5", YES, "frames 10", MSG, "frames 10", "touch 100 560", "frames 5");
			Assert.True(Shows(p, "Would you like to equip it now?"));
			p.Run(YES, "frames 10");
			Assert.True(Shows(p, "Aldo equipped the Leather hat."));
			p.Run(MSG, "frames 60");
			// 96 - 65 = 31, and the item now sits in Aldo's (index 0) hat slot.
			Assert.Equal(31, User.Money);
			Assert.Equal(7, User.GetNowEquipNo(0, (int)EQUIP_ITEM.EQUIP_ITEM_HAT));
			p.Run(MSG, "frames 5");
		}

		[Fact]
		public void BuyOffersOnlyWhatTheGoldCovers()
		{
			Play p = Adventure();
			// Set after boot but before the shop opens, so the list is filtered against 20 gold.
			User.Money = 20;
			p.Run("open NGUI/Field/Shop/iShopUI", "frames 20", TOP + "BuyBtn", "frames 10", MSG, "frames 10",
				"touch 280 320", "frames 3", BUY + "ItemList/btnNextBack/ForwardPage", "frames 3", "touch 280 320", "frames 3", BUY + "UseButton/BuyBtn", "frames 5",
				"hold iShopUI/IncDec/IncDec(Clone)/BtnArrowForward 60");
			Assert.DoesNotContain("ItemBuy: selected 3", p.Text);	// Leather armour, 180 G
			Assert.True(Shows(p, "x2"));	// Antidote leaf, 10 G each
			Assert.True(Shows(p, "Total: 20 G"));
		}

		[Fact]
		public void SellPaysTheSellPriceAndRefusesTheUnsellable()
		{
			Play p = Adventure().Run("open NGUI/Field/Shop/iShopUI", "frames 20", TOP + "SellBtn", "frames 10", MSG, "frames 5",
				"touch 280 370", "frames 3", "click iShopUI/ItemSell/ItemSell(Clone)/SellBtn", "frames 5");
			Assert.True(Shows(p, "I'll give you 6 gold for the Healing herb. Deal?"));
			p.Run(YES, "frames 60", MSG, "frames 5", MSG, "frames 5");
			// Selling one herb from Aldo's own items: 120 + 6 = 126, and his count drops to 0.
			Assert.Equal(126, User.Money);
			Assert.Equal(0, User.PartyItemData.CountNumItemNo(0, 10));

			p.Run("touch 530 600", "frames 3", "touch 280 370", "frames 3", "click iShopUI/ItemSellBag/ItemSellBag(Clone)/SellBtn");
			Assert.Contains("ItemSellBag(Clone)/SellBtn: refused", p.Text);	// the Old key
			p.Run("touch 280 470", "frames 3", "click iShopUI/ItemSellBag/ItemSellBag(Clone)/SellBtn", "frames 5",
				INC + "BtnArrowForward", INC + "BtnArrowForward", INC + "DecideBtn", "frames 5",
				MSG, "frames 5", YES, "frames 60");
			// Three herbs from the bag at 6 each: 126 + 18 = 144, leaving 2 of its 5.
			Assert.Equal(144, User.Money);
			Assert.Equal(2, User.PartyItemData.CountNumItemNo(4, 10));
			p.Run(MSG, "frames 5", MSG, "frames 5");
		}

		[Fact]
		public void BankMovesGoldWithinTheSavingsAndTheLimit()
		{
			const string PAD = "click iBankUI/Colculator/BankColculator(Clone)/";
			Play p = Adventure().Run("open NGUI/BankCoin/iBankUI", "frames 10", "click iBankUI/TopMenu/BankTopMenu(Clone)/DepositBtn", "frames 5", MSG, "frames 5",
				PAD + "btn_5", PAD + "btn_0", PAD + "FixBtn", "frames 10", MSG, "frames 5", MSG, "frames 10");
			Assert.Equal(70, User.Money);
			Assert.Equal(50, User.BankMoney);

			// 99 is more than the 50 saved, so the withdrawal is refused; 30 is then taken, giving
			// 70 + 30 = 100 on hand and 50 - 30 = 20 saved.
			p.Run("open NGUI/BankCoin/iBankUI", "frames 10", "click iBankUI/TopMenu/BankTopMenu(Clone)/WithdrawBtn", "frames 5", MSG, "frames 5",
				PAD + "btn_9", PAD + "btn_9", PAD + "FixBtn", "frames 10");
			Assert.True(Shows(p, "You don't have that much saved with us."));
			p.Run(MSG, "frames 5", MSG, "frames 5", PAD + "btn_3", PAD + "btn_0", PAD + "FixBtn", "frames 10", MSG, "frames 5", MSG, "frames 10");
			Assert.Equal(100, User.Money);
			Assert.Equal(20, User.BankMoney);

			// With 99999990 saved the banker allows only 9 more, so the cap is 99999999; the 50
			// deposit is refused and the gold on hand stays 100.
			User.BankMoney = 99999990;
			p.Run("open NGUI/BankCoin/iBankUI", "frames 10", "click iBankUI/TopMenu/BankTopMenu(Clone)/DepositBtn", "frames 5", MSG, "frames 5",
				PAD + "btn_5", PAD + "btn_0", PAD + "FixBtn", "frames 10");
			Assert.True(Shows(p, "We can take only 9 gold more."));
			Assert.Equal(100, User.Money);
			p.Run(MSG, "frames 5", MSG, "frames 5");
		}

		/// <summary>Brin fallen, Cora poisoned, Dane in the cursed Grim mask; then the church.</summary>
		static Play Afflicted(int money)
		{
			Play p = Adventure();
			User.GetUnitParamCharaID(1).SetHp(0, 0);
			User.SetStatusInfo(2, 0x200000L, 1);
			// The hat slot is emptied first, then item 9 is added, and equipping Dane's last list
			// entry, CountNumChara(3) - 1, equips that newly added item.
			User.RemoveEquipType(3, (int)EQUIP_ITEM.EQUIP_ITEM_HAT);
			User.GetItem(3, 9, 1);
			User.EquipItem(3, User.CountNumChara(3) - 1);
			User.Money = money;
			return p.Run("open NGUI/Church/ChurchUI", "frames 10");
		}

		[Fact]
		public void ChurchRevivesCuresAndLiftsCurseForTheFee()
		{
			// Each YES is followed by 200 frames so the treatment finishes before the next menu is
			// opened.
			Play p = Afflicted(120).Run(MENU + "DeathBtn", "frames 10", TREAT + "Row1", "frames 5");
			Assert.True(Shows(p, "An offering of 10 gold is asked. Will you give it?"));
			p.Run(YES, "frames 200", MENU + "PoisonBtn", "frames 10", TREAT + "Row2", "frames 5", YES, "frames 200",
				MENU + "CurseBtn", "frames 10", TREAT + "Row3", "frames 5", YES, "frames 200");
			Assert.Equal(30, User.GetHp(1, GETUSER_PARAM.GETUSER_PARAM_NOW));
			// The mask 0x600000 includes the 0x200000 bit set in Afflicted, so a zero result means
			// that bit was cleared.
			Assert.Equal(0, User.CheckStatusInfo(2, 0x600000L));
			Assert.Equal(0, user_param.NowCurseEquipAll(3));
			Assert.Equal(75, User.Money);	// 10 + 5 + level 1 x 30
		}

		[Fact]
		public void ChurchRefusesWhoNeedsNothingOrCannotBePaidFor()
		{
			// With only 3 gold, both rows are refused, each for its own reason, and no frames pass
			// between the clicks.
			Play p = Afflicted(3).Run(MENU + "DeathBtn", "frames 10", TREAT + "Row0", TREAT + "Row1");
			Assert.Contains("Church_Treat(Clone)/Row0: refused", p.Text);	// Aldo is alive
			Assert.Contains("Church_Treat(Clone)/Row1: refused", p.Text);	// 10 G, 3 G held
			// Leaving gives the farewell line, and the unchanged HP and gold show nothing was done
			// or charged.
			p.Run("click Top_Left_parts/BackCloseBtn/BackClose_Btn(Clone)/Bar/btn_back", "frames 5");
			Assert.True(Shows(p, "Come back whenever you have need."));
			Assert.Equal(0, User.GetHp(1, GETUSER_PARAM.GETUSER_PARAM_NOW));
			Assert.Equal(3, User.Money);
		}

		[Fact]
		public void PrayWritesTheSlotAndTheTitleLoadsItBack()
		{
			Play p = Adventure();
			User.Money = 777;
			p.Run("open NGUI/Church/ChurchUI", "frames 10", MENU + "PrayBtn", "frames 10");
			Assert.True(Shows(p, "2. Empty"));
			p.Run(CHURCH + "Pray/WritingOfAdventure(Clone)/list02_pos/save_data02/btn_02", "frames 10");
			Assert.True(Shows(p, "2. Aldo") && Shows(p, "Lv 1"));
			User.Money = 1;	// only the file holds 777 now

			// A second Play on the same data directory boots again, so its title list reads the
			// file the prayer wrote.
			Play next = new Play(data: p.Data, frames: 400).Run("click TaptoStart", "frames 60", "click btn_02_2", "frames 60");
			Assert.True(Shows(next, "Aldo  Lv 1  0:00"));
			next.Run("click Row2", "frames 100");
			Assert.Contains("title: LOAD Slot02", next.Text);
			// Loading slot 2 brings back the 777 from the file, replacing the 1 set above.
			Assert.Equal(777, User.Money);
		}

		[Fact]
		public void InnChargesTheLivingAndRestoresThem()
		{
			Play p = Adventure();
			// Aldo is set to 5 HP, Brin to 0 and Cora to 2 MP; the stay must restore Aldo to 24 HP
			// and Cora to 12 MP while Brin stays at 0.
			User.GetUnitParamCharaID(0).SetHp(5, 0);
			User.GetUnitParamCharaID(1).SetHp(0, 0);
			User.GetUnitParamCharaID(2).SetMp(2, 0);
			p.Run("open NGUI/Field/Inn/iInnUI", "frames 10", MSG, "frames 10");
			Assert.True(Shows(p, "For your party it will be 18 gold.\\nWill you stay the night, or just rest a while?"));
			p.Run("click iInnUI/TopMenu/InnTopMenu(Clone)/StayBtn", "frames 5", MSG, "frames 120");
			// 120 - 18 = 102.
			Assert.Equal(102, User.Money);
			Assert.Equal(24, User.GetHp(0, GETUSER_PARAM.GETUSER_PARAM_NOW));
			Assert.Equal(12, User.GetMp(2, GETUSER_PARAM.GETUSER_PARAM_NOW));
			Assert.Equal(0, User.GetHp(1, GETUSER_PARAM.GETUSER_PARAM_NOW));

			// 3 gold is below the 18 quoted, so the stay is refused and the gold kept.
			User.Money = 3;
			p.Run(MSG, "frames 10", "open NGUI/Field/Inn/iInnUI", "frames 10", MSG, "frames 10", "click iInnUI/TopMenu/InnTopMenu(Clone)/StayBtn", "frames 5");
			Assert.True(Shows(p, "Oh dear, you don't have enough gold."));
			Assert.Equal(3, User.Money);
			p.Run(MSG, "frames 5", MSG, "frames 10");
		}
	}
}
