using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CasinoTests
	{
		const string MSG = "click MessageWindow/MessageWindow(Clone)/Frame", YES = "click MessageWindow/MessageWindow(Clone)/Select/Yes";
		const string PAD = "click iCoinUI/Colculator/iCoinColculator(Clone)/", TABLE = "click Roulette/TableCamera/";

		/// <summary>
		/// The coin count kept in the save's casino data.
		/// </summary>
		static int Coin { get { return dq_main.SaveData.CasinoData.Coin; } set { dq_main.SaveData.CasinoData.Coin = value; } }

		/// <summary>
		/// Opens the coin exchange and steps past its two opening messages.
		/// </summary>
		static Play Exchange(Play p) { return p.Run("open NGUI/BankCoin/iCoinUI", "frames 10", MSG, "frames 3", MSG, "frames 5"); }

		[Fact]
		public void ExchangeSellsCoinsAtTwentyGold()
		{
			// 5 coins at 20 gold each cost 100, and the new adventure's 120 gold leaves 20.
			Play p = Exchange(TownTests.Adventure()).Run(PAD + "btn_5", PAD + "FixBtn", "frames 5");
			Assert.True(TownTests.Shows(p, "5 coins for 100 gold. All right?"));
			p.Run(YES, "frames 5", MSG, "frames 10");
			Assert.Equal(20, dq_main.SaveData.UserData.Money);
			Assert.Equal(5, Coin);
		}

		[Fact]
		public void ExchangeKeepsToTheGoldAndTheCoinCap()
		{
			// 120 gold buys at most 6 coins.
			Play p = Exchange(TownTests.Adventure()).Run(PAD + "MaxBtn", "frames 2");
			Assert.True(TownTests.Shows(p, "Coins to buy: 6"));
			// Typing 0 makes 60 coins, which the gold can't pay for.
			p.Run(PAD + "btn_0", PAD + "FixBtn");
			Assert.Contains("FixBtn: refused", p.Text);	// 60 coins cost 1200 G
			p.Run("click iCoinUI/CloseBtn/Close_Btn(Clone)/btn_close", "frames 5", MSG, "frames 10");

			// There is room for only 9 coins under the cap of 99999999. 9 x 20 = 180 gold, leaving
			// 820 of 1000.
			Coin = 99999990;
			dq_main.SaveData.UserData.Money = 1000;
			Exchange(p).Run(PAD + "btn_5", PAD + "btn_0", PAD + "FixBtn", "frames 5");
			Assert.True(TownTests.Shows(p, "You can hold only 9 more coins. That is 180 gold. All right?"));
			p.Run(YES, "frames 5", MSG, "frames 10", "open NGUI/BankCoin/iCoinUI", "frames 10", MSG, "frames 3");
			Assert.True(TownTests.Shows(p, "You can't hold any more coins."));
			Assert.Equal(99999999, Coin);
			Assert.Equal(820, dq_main.SaveData.UserData.Money);
			p.Run(MSG, "frames 10");
		}

		/// <summary>A new adventure with coins, at the roulette table ready to bet.</summary>
		static Play Table(int coins)
		{
			Play p = TownTests.Adventure();
			Coin = coins;
			return p.Run("open NGUI/Casino/Roulette", "frames 30", "touch 480 320", "frames 5", TABLE + "BetBtn", "frames 20");
		}

		[Fact]
		public void RouletteSpinPaysTheCoveredNumberTimesItsOdds()
		{
			// Each Plus adds one to the first coin, so the bet is 3, leaving 2 of 5.
			Play p = Table(5).Run("touch 380 300", "frames 5", TABLE + "PlaceBet", "frames 20", TABLE + "BetWindow/Plus", TABLE + "BetWindow/Plus", TABLE + "BetWindow/Enter", "frames 10");
			Assert.Contains("[roulette] bet 3 on 7 (x28)", p.Text);
			Assert.Equal(2, CasinoCommon.Coin);
			p.Run(TABLE + "StartBtn", "frames 10");
			// The seed is set just before the Yes that spins, so the ball lands on 7.
			Random.seed = 16;
			p.Run(YES, "frames 400");
			// 3 coins at x28 pay 84, and 2 + 84 = 86.
			Assert.Contains("[roulette] number 7: bets pay 84", p.Text);
			// The wheel's camera has moved from its start pose towards its end pose while the ball ran.
			Transform wheel = Engine.Roots().First(g => g.name == "Roulette").transform.Find("Wheel");
			Vector3 start = wheel.Find("CameraStart").position, end = wheel.Find("CameraEnd").position, cam = wheel.Find("WheelCamera").position;
			// The camera must lie strictly between the two poses, at least 0.1 from each.
			Assert.InRange(cam.y, end.y + 0.1f, start.y - 0.1f);
			Assert.Equal(86, Coin);
			// The table's sounds (EN_900: cursor, coin up, start, ball in) and the small fanfare.
			foreach (string s in new[] { "se 0 of snd2/mon/EN_900.snd", "se 1 of", "se 2 of", "se 4 of", "[sound] play ME 58" }) {
				Assert.Contains(s, p.Text);
			}
		}

		[Fact]
		public void RouletteBetStopsAtTheCoinsHeldAndALineCoversTwoNumbers()
		{
			// A touch on a line covers two numbers at half the single odds (x14 against x28).
			Play p = Table(2).Run("touch 380 330", "frames 5");
			Assert.Contains("[roulette] table covers 7,8 (x14)", p.Text);
			// Holding Plus keeps raising the bet, but it stops at the 2 coins held.
			p.Run(TABLE + "PlaceBet", "frames 20", "hold Roulette/TableCamera/BetWindow/Plus 30", TABLE + "BetWindow/Enter", "frames 10", TABLE + "StartBtn", "frames 10");
			Assert.Contains("[roulette] bet 2 on 7,8 (x14)", p.Text);
			Random.seed = 1;
			p.Run(YES, "frames 400");
			Assert.Contains("[roulette] number 15: bets pay 0", p.Text);
			Assert.Equal(0, Coin);
			Assert.True(TownTests.Shows(p, "You have no coins to bet. Come back with some coins!"));
		}

		[Fact]
		public void TheBackKeyStepsBackFromABetThenClosesTheTable()
		{
			// Back from the bet window drops the pending bet: the total is 0 and no coins are
			// spent.
			Play p = Table(5).Run("touch 380 300", "frames 5", TABLE + "PlaceBet", "frames 20", TABLE + "BetWindow/Plus", "back", "frames 10");
			Assert.True(TownTests.Shows(p, "Touch the table where you want to bet."));
			Assert.Contains("TableCamera/TotalBet: label \"0\"", p.Screen());
			p.Run("back", "frames 10");
			Assert.Contains("TableCamera/CloseBtn: sprite _btn_close [button]", p.Screen());
			p.Run("back", "frames 10");
			Assert.DoesNotContain("Roulette/", p.Screen());
			Assert.Equal(5, Coin);
		}

		[Fact]
		public void SlotStopsOnTheDrumTilesAndCountsThePayout()
		{
			Play p = TownTests.Adventure();
			Coin = 5;
			p.Run("open NGUI/Casino/Slot", "frames 10", "click Slot/BetBtn", "frames 2");
			Assert.Equal(1, SlotController.Instance.coinCounter.slot_bet_coin);
			Random.seed = 1;
			p.Run("click Slot/StartBtn", "frames 300");
			for (int i = 0; i < DrumController.DRUM_NUM; i++) {
				Assert.Equal(2, SlotController.Instance.drums[i].GetTile(0));
			}
			Assert.Contains("[slot] result 2 2 2 +20 (bet 1, pays 20)", p.Text);
			Assert.Equal(0, SlotController.Instance.coinCounter.slot_bet_coin);
			// 5 - 1 bet + 20 won = 24.
			Assert.Equal(24, Coin);
			// A win at the cap keeps to it.
			CasinoCommon.Coin = CasinoCommon.COIN_MAX - 1;
			p.Run("click Slot/BetBtn", "frames 2");
			Random.seed = 1;
			p.Run("click Slot/StartBtn", "frames 300");
			Assert.Equal(CasinoCommon.COIN_MAX, Coin);
			Assert.Contains("se 0 of snd2/mon/EN_902.snd", p.Text);	// the bet
			Assert.Contains("[sound] play ME 58", p.Text);
		}
	}
}
