/*
 * Checks buying and using items through the prepare frame, the in-game bottom buttons and the coin
 * shop. Held compares the game's counts with what the test server holds for the player. Prepare,
 * Buy and Play go through the map, the purchase frame and the game start in that order. Pack sets
 * the billing flag on the platform activity so a coin pack is paid or cancelled, then clears it
 * again. Some tests stop the server to show item use counted offline and sent with the result.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Raldevex;
using Xunit;

// Items, coins and the shop, each test as a new guest: 1000 coins, no items.
public class ShopTests : GameRun
{
	public ShopTests(ServerFixture fixture) : base(fixture) { }

	static Information I { get { return Information.Instance; } }

	// Each item's count in the game and on the server, then the coins in the game and on the server.
	int[] Held(params E_ITEM[] items)
	{
		// Pairs per item, game then server, found by the item number of the item's price entry;
		// Holding's second value is the item count and, for number 0, its first is the coins. With
		// no items only the two coin values remain.
		return items.SelectMany(i => new[] { I.GetItemCount(i), fixture.server.Holding(I.save_info.sns_id, I.GetItemPrice(i).item_no)[1] })
			.Concat(new[] { I.coin_value, fixture.server.Holding(I.save_info.sns_id, 0)[0] }).ToArray();
	}

	// A pack of the open coin shop bought; the phone's billing pays only when this call says so.
	string Pack(int pack, bool pays)
	{
		Android.UnityPlayerActivity.billing_pays = pays;
		// The flag is cleared in finally so a failing press cannot leave later purchases paying;
		// the message is closed after the dump that shows it.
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

	// Stage 1-<stage>'s prepare frame.
	void Prepare(int stage)
	{
		Map();
		// Clearing the stage before makes the requested one open on the map; its button index is
		// stage - 1.
		I.cleared_stage = stage - 1;
		Type("tap GUI_Map_Island#0", "wait 1", "tap GUI_Map_Stage#" + (stage - 1), "wait 1");
	}

	string Buy(int slot)
	{
		// Opens the slot's purchase frame, dumps it, buys, dumps the outcome and closes the
		// message; both dumps come back together.
		return Type("press GUI_Map_Prepare_Item_Button#" + slot + ".OnClick", "screen", "press GUI_Common_Purchase_Frame.Purchase", "wait 1", "screen", "press GUI_Common_Message_Frame.Close true");
	}

	// Plays the prepared stage, the tutorials off in the config.
	void Play()
	{
		// 1 turns the tutorial off, so the stage is playing after the 8 s wait.
		I.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_TUTORIAL, 1);
		Type("press GUI_Map_Prepare_Frame.Play", "wait 8");
		Assert.Equal(SceneGame.STATE.PLAYING, SceneGame.Instance.State);
	}

	string Tap(int button) { return Type("tap GUI_Game_Bottom_Button#" + button, "screen"); }

	[Fact]
	public void Item_BoughtWithCoins_FromPrepareSlot()
	{
		Prepare(1);
		string screen = Buy(0);
		Assert.Contains("title \"Bomb\", message \"Buy a bomb?\", button_text \"Buy\", count_base[0] \"x3\", bonus_count \"x1\", prices[0] \"300\"", screen);
		Assert.Contains("msg \"You bought a bomb.\"", screen);
		Assert.Contains("item_buttons[0]: icon [bubble_bomb_005], text \"4\"", screen);
		Assert.Contains("coin \"700\"", screen);
		// Three bombs plus a bonus of one for 300 coins: 4 bombs and 1000 - 300 = 700, the same on
		// the server.
		Assert.Equal(new[] { 4, 4, 700, 700 }, Held(E_ITEM.BOMB));
	}

	[Fact]
	public void TooFewCoins_LeadToCoinShop_AndBackToTheItem()
	{
		Prepare(1);
		Buy(0); Buy(0); Buy(0);
		Play();
		// Three purchases at 300 leave 100 coins.
		Assert.Equal(100, I.coin_value);
		Assert.Contains("title \"Telescope\"", Tap(3));
		// With too few coins the purchase frame closes and the need-coin frame opens.
		Assert.Contains("GUI_Common_NeedCoin_Frame: title \"Bubble Shooter\", desc \"You need more coins.\"", Type("press GUI_Common_Purchase_Frame.Purchase", "screen"));
		Assert.Null(GUI_Common_Purchase_Frame.Instance);
		Assert.Contains("GUI_Common_CoinShop: title \"Coins\"", Type("press GUI_Common_NeedCoin_Frame.Click_OK", "screen"));
		// OK leads to the coin shop, and closing it reopens the item's purchase frame.
		Assert.Contains("title \"Telescope\"", Type("press GUI_Common_CoinShop.Close", "screen"));
	}

	[Fact]
	public void CoinShop_FivePacks_AddCoinsOnlyWhenPaid()
	{
		Map();
		string[] packs = Type("press GUI_Map_Coin_Frame.OnClick", "screen").Split('\n').Where(l => l.Contains("GUI_Common_CoinShop_Item")).ToArray();
		Assert.Equal(new[] { "1,000", "5,500", "12,000", "26,000", "75,000" }, packs.Select(l => Regex.Match(l, "text_coin\\[0\\] \"(.*?)\"").Groups[1].Value));
		Assert.EndsWith("text_price \"₩ 55,000\"", packs[4]);
		// A cancelled pack changes nothing; a paid one adds 5,500 on both sides.
		Assert.Contains("msg \"The purchase was cancelled.\"", Pack(1, false));
		Assert.Equal(new[] { 1000, 1000 }, Held());
		Assert.Contains("msg \"You bought 5500 coins.\"", Pack(1, true));
		Assert.Equal(new[] { 6500, 6500 }, Held());
		Type("press MobileManager.purchase_item_data {\"productId\":\"cash_50000\",\"price\":\"₩60,000\",\"price_currency_code\":\"KRW\"}");	// the store's won price
		// The won sign of the store price shows as a backslash in the currency text.
		Assert.Equal("\\60,000", I.store_list[E_STORE.COIN_050000].currency_text);
	}

	[Fact]
	public void Items_InGame_ChangeTheBullet_AndAreRecordedAsUsed()
	{
		Prepare(1);
		foreach (int slot in new[] { 0, 1, 2, 3 }) Buy(slot);
		Play();
		Tap(0);
		Assert.Equal(E_CELL.BOMB, SceneGame.Instance.bullets[1].color);
		Tap(1);
		// Button 0 loads a bomb; button 1 replaces it with a rainbow and clears the bomb flag.
		Assert.Equal(new object[] { E_CELL.RAINBOW, false }, new object[] { SceneGame.Instance.bullets[1].color, I.use_bomb });
		Assert.Contains("guide 7 dots", Type("hold 320 400 320 700", "screen", "release", "wait 3"));	// the aim held, then let go
		// The replaced bomb is not spent, still 4; the fired rainbow goes from 4 to 3, and all
		// coins are spent.
		Assert.Equal(new[] { 4, 4, 3, 3, 0, 0 }, Held(E_ITEM.BOMB, E_ITEM.RAINBOW));
		fixture.server.Stop();	// offline, the guide's use goes with the result
		try { Tap(2); } finally { fixture.server.Start(fixture.port); }
		Assert.True(I.use_guide);
		int left = I.game_bullet_remain;
		// With the guide on, the aim shows at least 10 dots, against 7 before.
		Assert.Matches("guide (1\\d|[2-9]\\d) dots", Type("hold 320 400 320 700", "screen"));
		Type("release", "wait 3");
		Assert.Equal(left - 1, I.game_bullet_remain);
		Tap(3);
		Type("wait 4");
		// Three guides in the game but 4 on the server, the offline use not yet sent; telescopes
		// at 3 on both.
		Assert.Equal(new[] { 3, 4, 3, 3, 0, 0 }, Held(E_ITEM.GUIDE, E_ITEM.TELESCOPE));
		WebManager.Instance.Request_SaveResult(false, 1, 1, 0, 1);	// as the stage's clear sends it
		Type("wait 1");
		// After the save, the server has 3 guides too and no loss data is left.
		Assert.Equal(new[] { 3, 3, 0, 0 }, Held(E_ITEM.GUIDE));
		Assert.Empty(I.game_loss_data);
	}

	[Fact]
	public void NoneLeft_BoughtInGame_ShieldOnlyWhileAHazardHangs()
	{
		Prepare(9);
		Play();
		// Stage 9 with no shields: button 3 opens the shield purchase.
		Assert.Contains("title \"Shield\"", Tap(3));
		Type("press GUI_Common_Purchase_Frame.Purchase", "wait 1", "press GUI_Common_Message_Frame.Close true");
		// Three shields for 300 coins.
		Assert.Equal(new[] { 3, 3, 700, 700 }, Held(E_ITEM.SHIELD));
		Object_Ball ball = Object_Ball_List.Instance.Balls.Values.Single(b => b.color == E_CELL.THORN);	// the stage's hazard
		ball.color = E_CELL.RED_EMPTY;
		Tap(3);
		// With no thorn on the board the shield button spends nothing.
		Assert.Equal(new[] { 3, 3, 700, 700 }, Held(E_ITEM.SHIELD));
		ball.color = E_CELL.THORN;
		Tap(3);
		Assert.Contains("THORN [bubble_needle_003] [bubble_shield_001]", Type("wait 2", "screen"));
		Assert.True(ball.is_shield);
		// With the thorn back, the shield lands on it and one is spent on both sides.
		Assert.Equal(new[] { 2, 2, 700, 700 }, Held(E_ITEM.SHIELD));
	}
}
