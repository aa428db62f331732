using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class MenuScene
	{
		/// <summary>
		/// The 36 awards in AwardManager's slot order (slot = tier * 9 + category), each named by its claim
		/// key without "isGet" (GetReward's argument is "isGet" + the name).
		/// </summary>
		public static readonly string[] Awards = new string[36];
		static readonly string[][] awardTiers = {
			new[] { "100Enemy", "200Enemy", "500Enemy", "1000Enemy" },
			new[] { "1Lose", "10Lose", "100Lose", "500Lose" },
			new[] { "1Win", "10Win", "100Win", "500Win" },
			new[] { "1Upgrade", "20Upgrade", "100Upgrade", "500Upgrade" },
			new[] { "1000Money", "5000Money", "20000Money", "100000Money" },
			new[] { "WinIn2,5Minutes", "WinIn2Minutes", "WinIn1,5Minutes", "WinIn1Minutes" },
			new[] { "WinWithoutUseSkill", "WinWithoutSoldierDead", "WinWithBloodLess100", "WinWithoutLostBlood" },
			new[] { "Login1Day", "Login2Day", "Login10Day", "Login20Day" },
			new[] { "1Purchase", "2$Purchase", "5$Purchase", "10$Purchase" },
		};

		static MenuScene()
		{
			for (int category = 0; category < 9; category++)
				for (int tier = 0; tier < 4; tier++) Awards[tier * 9 + category] = awardTiers[category][tier];
		}

		/// <summary>
		/// AwardScene / AwardScroll (ScrollRect, the tutorial locks it) / Awards (AwardManager): each award
		/// with its claim button Receive, its received mark Received and its not-reached overlay Black.
		/// </summary>
		static void BuildAwards()
		{
			GameObject scroll = Kit.UI("AwardScroll", award);
			scroll.Add<ScrollRect>();
			GameObject list = Kit.UI("Awards", scroll);
			list.Add<AudioSource>();
			var m = list.Add<AwardManager>();
			GameObject[] slots = Kit.Many(36, i => Kit.Img(Awards[i], list, y: -i * 80));
			m.btnReceive = Kit.Many(36, i => Kit.Img("Receive", slots[i], false));
			m.imgReceived = Kit.Many(36, i => Kit.Img("Received", slots[i], false));
			m.blacks = Kit.Many(36, i => Kit.Img("Black", slots[i]));
			m.indexBar = indexBar;
			m.txtTotalMoney = headerMoney;
			m.optionBar = barOption;
		}

		/// <summary>GoldBuyScene (BuyGoldController): the five gold packs' amounts, the buttons Item_1..6 (1 removes ads).</summary>
		static void BuildBank()
		{
			var m = goldBuy.Add<BuyGoldController>();
			for (int i = 1; i <= 6; i++) Kit.Img("Item_" + i, goldBuy, x: i * 150);
			Text[] gold = Kit.Many(5, i => Text("Gold_" + (i + 1), goldBuy)).Map(g => g.GetComponent<Text>());
			m.txtGold_1 = gold[0]; m.txtGold_2 = gold[1]; m.txtGold_3 = gold[2]; m.txtGold_4 = gold[3]; m.txtGold_5 = gold[4];
			m.txtTotalMoney = headerMoney.GetComponent<Text>();
		}
	}
}
