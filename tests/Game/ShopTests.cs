using System.Linq;
using System.Text.RegularExpressions;
using Raldevex;
using Xunit;

// Items, coins and the shop, as a guest. The guest's account is shared with the other game tests,
// so coins and counts are checked against what they were.
public class ShopTests : GameRun
{
	public ShopTests(ServerFixture fixture) : base(fixture) { }

	static Information I { get { return Information.Instance; } }

	// The item's count in the game and on the server, then the coins in the game and on the server.
	int[] Held(E_ITEM item)
	{
		int[] server = fixture.server.Holding(I.save_info.sns_id, I.GetItemPrice(item).item_no);
		return new[] { I.GetItemCount(item), server[1], I.coin_value, server[0] };
	}

	// A pack of the open coin shop bought; the phone's billing pays only when this call says so.
	string Pack(int pack, bool pays)
	{
		Android.UnityPlayerActivity.billing_pays = pays;
		try { return Type("press GUI_Common_CoinShop_Item#" + pack + ".OnClick", "wait 1", "screen", "press GUI_Common_Message_Frame.Close true"); }
		finally { Android.UnityPlayerActivity.billing_pays = false; }
	}

	// On the map, the entry's pages closed.
	void Map()
	{
		ToMap();
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		Type("press GUI_Map_Attend_Frame.Close");
	}

	// Stage 1-<stage>'s prepare frame, with coins for its items: the biggest pack paid first.
	void Prepare(int stage)
	{
		Map();
		Type("press GUI_Map_Coin_Frame.OnClick");
		Pack(4, true);
		I.cleared_stage = stage - 1;
		Type("press GUI_Common_CoinShop.Close", "tap GUI_Map_Island#0", "wait 1", "tap GUI_Map_Stage#" + (stage - 1), "wait 1");
	}

	string Buy(int slot)
	{
		return Type("press GUI_Map_Prepare_Item_Button#" + slot + ".OnClick", "screen", "press GUI_Common_Purchase_Frame.Purchase", "wait 1", "screen", "press GUI_Common_Message_Frame.Close true");
	}

	// Plays the prepared stage, the tutorials off in the config.
	void Play()
	{
		I.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_TUTORIAL, 1);
		Type("press GUI_Map_Prepare_Frame.Play", "wait 8");
		Assert.Equal(SceneGame.STATE.PLAYING, SceneGame.Instance.State);
	}

	string Tap(int button) { return Type("tap GUI_Game_Bottom_Button#" + button, "screen"); }

	[Fact]
	public void Item_BoughtWithCoins_FromPrepareSlot()
	{
		Prepare(1);
		int[] was = Held(E_ITEM.BOMB);
		string screen = Buy(0);
		Assert.Contains("title \"Bomb\", message \"Buy a bomb?\", button_text \"Buy\", count_base[0] \"x3\", bonus_count \"x1\", prices[0] \"300\"", screen);
		Assert.Contains("msg \"You bought a bomb.\"", screen);
		Assert.Contains("item_buttons[0]: icon [bubble_bomb_005], text \"" + (was[0] + 4) + "\"", screen);
		Assert.Contains("coin \"" + (was[2] - 300).ToString("N0") + "\"", screen);
		Assert.Equal(new[] { was[0] + 4, was[1] + 4, was[2] - 300, was[3] - 300 }, Held(E_ITEM.BOMB));
	}

	[Fact]
	public void TooFewCoins_LeadToCoinShop_AndBackToTheItem()
	{
		Prepare(1);
		Play();
		I.coin_value = 0;
		I.SetItemCount(E_ITEM.TELESCOPE, 0);
		Assert.Contains("title \"Telescope\"", Tap(3));
		Assert.Contains("GUI_Common_NeedCoin_Frame: title \"Bubble Shooter\", desc \"You need more coins.\"", Type("press GUI_Common_Purchase_Frame.Purchase", "screen"));
		Assert.Null(GUI_Common_Purchase_Frame.Instance);
		Assert.Contains("GUI_Common_CoinShop: title \"Coins\"", Type("press GUI_Common_NeedCoin_Frame.Click_OK", "screen"));
		Assert.Contains("title \"Telescope\"", Type("press GUI_Common_CoinShop.Close", "screen"));
	}

	[Fact]
	public void CoinShop_FivePacks_AddCoinsOnlyWhenPaid()
	{
		Map();
		string[] packs = Type("press GUI_Map_Coin_Frame.OnClick", "screen").Split('\n').Where(l => l.Contains("GUI_Common_CoinShop_Item")).ToArray();
		Assert.Equal(new[] { "1,000", "5,500", "12,000", "26,000", "75,000" }, packs.Select(l => Regex.Match(l, "text_coin\\[0\\] \"(.*?)\"").Groups[1].Value));
		Assert.EndsWith("text_price \"₩ 55,000\"", packs[4]);
		int[] was = Held(E_ITEM.BOMB);
		Assert.Contains("GUI_Common_Message_Frame: title", Pack(1, false));
		Assert.Equal(was, Held(E_ITEM.BOMB));
		Assert.Contains("msg \"You bought 5500 coins.\"", Pack(1, true));
		Assert.Equal(new[] { was[0], was[1], was[2] + 5500, was[3] + 5500 }, Held(E_ITEM.BOMB));
	}

	[Fact]
	public void Items_InGame_ChangeTheBullet_AndAreRecordedAsUsed()
	{
		Prepare(1);
		foreach (int slot in new[] { 0, 1, 2, 3 }) Buy(slot);
		Play();
		int[] bomb = Held(E_ITEM.BOMB), rainbow = Held(E_ITEM.RAINBOW), guide = Held(E_ITEM.GUIDE), telescope = Held(E_ITEM.TELESCOPE);
		Tap(0);
		Assert.Equal(E_CELL.BOMB, SceneGame.Instance.bullets[1].color);
		Tap(1);
		Assert.Equal(new object[] { E_CELL.RAINBOW, false }, new object[] { SceneGame.Instance.bullets[1].color, I.use_bomb });
		Type("drag 320 200 320 700", "wait 3");
		Assert.Equal(new[] { bomb[0], rainbow[0] - 1, rainbow[1] - 1 }, new[] { Held(E_ITEM.BOMB)[0], Held(E_ITEM.RAINBOW)[0], Held(E_ITEM.RAINBOW)[1] });
		fixture.server.Stop();	// offline, the guide's use goes with the result
		try { Tap(2); } finally { fixture.server.Start(fixture.port); }
		Assert.True(I.use_guide);
		Object_Ball_List.Instance.Fog(true);	// as the grandmother's skill does
		Type("wait 2");
		Tap(3);
		Assert.False(Object_Ball_List.Instance.is_fog);
		Type("wait 4");
		Assert.Equal(new[] { guide[0] - 1, guide[1], telescope[0] - 1, telescope[1] - 1 }, Held(E_ITEM.GUIDE).Take(2).Concat(Held(E_ITEM.TELESCOPE).Take(2)));
		WebManager.Instance.Request_SaveResult(false, 1, 1, 0, 1);	// as the stage's clear sends it
		Type("wait 1");
		Assert.Equal(guide[1] - 1, Held(E_ITEM.GUIDE)[1]);
		Assert.Empty(I.game_loss_data);
	}

	[Fact]
	public void Shield_OnlyWhileAHazardHangs_NoneLeftOpensPurchase()
	{
		Prepare(9);
		Buy(3);
		Play();
		int[] was = Held(E_ITEM.SHIELD);
		Tap(3);
		Assert.Equal(was, Held(E_ITEM.SHIELD));
		Object_Ball ball = Object_Ball_List.Instance.Balls.Values.First(b => b.is_hanging);
		ball.color = E_CELL.RED_MINUS;
		Tap(3);
		Type("wait 2");
		Assert.True(ball.is_shield);
		Assert.Equal(new[] { was[0] - 1, was[1] - 1 }, Held(E_ITEM.SHIELD).Take(2));
		I.SetItemCount(E_ITEM.SHIELD, 0);
		Assert.Contains("title \"Shield\"", Tap(3));
	}
}
