using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>The field menu's item screen (FieldTool) driving the item commands (fldcmd_item).</summary>
	public class FieldItemTests
	{
		const string List = "FieldMenuUI/Tool/List/ToolList(Clone)/";
		const string Frame = "click MessageWindow/MessageWindow(Clone)/Frame";
		const string Yes = "click MessageWindow/MessageWindow(Clone)/Select/Yes";

		/// <summary>A new game in the field; prepare changes the save before the item screen opens.</summary>
		static Play Items(System.Action<CUserData> prepare = null)
		{
			Play p = new Play(frames: 400).Run("click TaptoStart", "frames 60", "click btn_02_2", "frames 60", "click Row1", "frames 120");
			if (prepare != null) prepare(dq_main.SaveData.UserData);
			return p.Run("click MenuBtn", "frames 30", "click BtnItems", "frames 30");
		}

		/// <summary>Touches a row of the list (slot n: 4 across, 3 down), then lets the command row open.</summary>
		static string[] Row(int n)
		{
			return new[] { "touch " + (150 + 160 * (n % 4)) + " " + (490 - 60 * (n / 4)), "frames 10" };
		}

		/// <summary>Picks a member (or the bag, 4) in the row below the list: a touch, and a second.</summary>
		static string[] Pick(int n)
		{
			string t = "touch " + (150 + 160 * n) + " 120";
			return new[] { t, "frames 5", t, "frames 30" };
		}

		static string[] Tab(int place)
		{
			return new[] { "touch " + (place == 4 ? 530 : 80 + 110 * place) + " 600", "frames 10" };
		}

		static int Item(int who, int pos)
		{
			return dq_main.SaveData.UserData.PartyItemData.GetItemListNo(who, pos);
		}

		[Fact]
		public void AHerbUsedOnAHurtMemberHealsItAndIsUsedUp()
		{
			Play p = Items(u => { u.AddHp(2, -12); u.GetItem(0, 10, 1); u.AddHp(0, -5); u.AddHp(3, -99); });
			CUserData user = dq_main.SaveData.UserData;
			p.Run(Row(2)).Run("click BtnUse", "frames 20").Run(Pick(2)).Run("frames 60");
			Match heal = Regex.Match(p.Text, @"message: Cora recovers (\d+) HP");
			Assert.True(heal.Success, p.Text);
			p.Run("touch 480 560", "frames 20");
			Assert.Equal(6 + int.Parse(heal.Groups[1].Value), user.GetHp(2, GETUSER_PARAM.GETUSER_PARAM_NOW));
			Assert.Equal(3, user.PartyItemData.CountNumChara(0));	// one of Aldo's two herbs
			// Aimed at fallen Dane, the other herb stays on him: it does nothing, and hurt Aldo is not healed.
			int aldo = user.GetHp(0, GETUSER_PARAM.GETUSER_PARAM_NOW);
			p.Run(Row(2)).Run("click BtnUse", "frames 20").Run(Pick(3)).Run("frames 60");
			Assert.Contains("But nothing happens to Dane.", p.Screen());
			Assert.Equal(aldo, user.GetHp(0, GETUSER_PARAM.GETUSER_PARAM_NOW));
		}

		[Fact]
		public void AnItemTheUserCannotUseOrWithoutAFieldUseIsKept()
		{
			// A fallen holder: the code's message, then the main row again (the screen goes on).
			Play p = Items(u => u.AddHp(0, -24));
			p.Run(Row(2)).Run("click BtnUse", "frames 20");
			Assert.Contains("Aldo is in no state to use Healing herb.", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.Equal(10, Item(0, 2));
			// The antidote has no field action: the command row takes the command and stays.
			p.Run(Tab(4)).Run(Row(1)).Run("click BtnUse", "frames 20");
			Assert.Equal(2, dq_main.SaveData.UserData.PartyItemData.CountNumItemNo(4, 11));
			Assert.Contains(List + "Items/Desc/BtnUse", p.Screen());
		}

		[Fact]
		public void AnItemIsHandedToAMemberToAFullMemberInExchangeAndToTheBag()
		{
			Play p = Items(u => { for (int i = 0; i < 9; i++) u.PartyItemData.GetItem(1, 11, 1); });
			// Aldo's herb onto Cora's first free place.
			p.Run(Row(2)).Run("click BtnGive", "frames 40").Run(Pick(2)).Run(Row(2)).Run(Row(2)).Run("frames 20");
			Assert.Contains("Aldo hands Healing herb to Cora.", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.Equal(10, Item(2, 2));
			Assert.Equal(0, Item(0, 2));
			// Dane's herb to Brin, whose twelve places are full: it takes the place of his club.
			p.Run(Tab(3)).Run(Row(2)).Run("click BtnGive", "frames 40").Run(Pick(1)).Run(Row(0)).Run(Row(0)).Run("frames 20");
			Assert.Contains("Dane hands Healing herb to Brin and takes Stone club", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.Equal(10, Item(1, 0));
			Assert.Equal(1, dq_main.SaveData.UserData.PartyItemData.CountNumItemNo(3, 3));
			// Aldo's clothes into the bag: they come off.
			p.Run(Tab(0)).Run(Row(1)).Run("click BtnGive", "frames 40").Run(Pick(4)).Run("frames 20");
			Assert.Contains("Aldo puts Plain clothes in the bag.", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.Equal(1, dq_main.SaveData.UserData.PartyItemData.CountNumItemNo(4, 4));
			Assert.Equal(1, dq_main.SaveData.UserData.PartyItemData.CountNumChara(0));
		}

		[Fact]
		public void AnItemIsThrownAwayButAnImportantOneIsKept()
		{
			Play p = Items();
			p.Run(Row(2)).Run("click BtnThrow", "frames 10");
			Assert.Contains("Throw away Healing herb?", p.Screen());
			p.Run(Yes, "frames 10");
			Assert.Contains("Healing herb was thrown away.", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.Equal(2, dq_main.SaveData.UserData.PartyItemData.CountNumChara(0));
			p.Run(Tab(4)).Run(Row(2)).Run("click BtnThrow", "frames 10");
			Assert.Contains("That is too important to throw away.", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.Equal(1, dq_main.SaveData.UserData.PartyItemData.CountNumItemNo(4, 12));
			Assert.DoesNotContain("MessageWindow(Clone)/Frame", p.Screen());
		}

		[Fact]
		public void APieceIsTakenOffAndEquippedAndACursedOneStaysOn()
		{
			Play p = Items(u => u.PartyItemData.GetItem(1, 9, 1));
			CPartyItemData items = dq_main.SaveData.UserData.PartyItemData;
			p.Run(Row(0)).Run("click BtnRemove", "frames 20");
			Assert.Contains("Aldo takes off Copper sword.", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.Equal(0, items.CheckEquipListNo(0, 0));
			p.Run(Row(0)).Run("click BtnEquip", "frames 20", Frame, "frames 20");
			Assert.NotEqual(0, items.CheckEquipListNo(0, 0));
			// The mask is cursed: on a companion it goes on with the curse's message and will not come off.
			p.Run(Tab(1)).Run(Row(3)).Run("click BtnEquip", "frames 60");
			Assert.Contains("Oh no! Grim mask is cursed and cannot be taken off!", p.Screen());
			p.Run(Frame, "frames 20").Run(Row(3)).Run("click BtnRemove", "frames 60");
			Assert.Contains("Grim mask is cursed, so that cannot be done!", p.Screen());
			p.Run(Frame, "frames 20");
			Assert.NotEqual(0, items.CheckEquipListNo(1, 3));
		}

		[Fact]
		public void TheBagIsSortedByKindAndByName()
		{
			Play p = Items(u => { u.PartyItemData.GetItemHukuro(1, 1); u.PartyItemData.GetItemHukuro(13, 1); });
			p.Run(Tab(4)).Run("click BtnSort", "frames 10", "click SortKind", "frames 10");
			Assert.Contains("Sort the bag by kind?", p.Screen());
			p.Run(Yes, "frames 20");
			Assert.Equal(new[] { 10, 11, 13, 1, 12 }, new[] { Item(4, 0), Item(4, 1), Item(4, 2), Item(4, 3), Item(4, 4) });
			p.Run("click BtnSort", "frames 10", "click SortName", "frames 10", Yes, "frames 20");
			Assert.Equal(new[] { 11, 1, 13, 10, 12 }, new[] { Item(4, 0), Item(4, 1), Item(4, 2), Item(4, 3), Item(4, 4) });
			Assert.Contains(List + "Items/Line1/Name: label \"Copper sword\"", p.Screen());
		}
	}
}
