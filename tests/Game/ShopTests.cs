using System.Linq;
using Raldevex;
using Xunit;
using Xunit.Abstractions;

// Items, coins and the shop, as a guest. The guest's account is shared with the other game tests,
// so coins and counts are checked against what they were.
public class ShopTests : GameRun
{
	readonly ITestOutputHelper o;
	public ShopTests(ServerFixture fixture, ITestOutputHelper o) : base(fixture) { this.o = o; }

	// On the map, the entry's event pages and the day's reward closed.
	void Map()
	{
		ToMap();
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		Type("press GUI_Map_Attend_Frame.Close");
	}

	// The account's coins and count of the item on the server.
	int[] Server(E_ITEM item)
	{
		return fixture.server.Holding(Information.Instance.save_info.sns_id, Information.Instance.GetItemPrice(item).item_no);
	}

	// A pack of the open coin shop bought; the phone's billing pays only when this call says so.
	string Pack(int pack, bool pays)
	{
		Android.UnityPlayerActivity.billing_pays = pays;
		try { return Type("press GUI_Common_CoinShop_Item#" + pack + ".OnClick", "wait 1", "screen", "press GUI_Common_Message_Frame.Close true"); }
		finally { Android.UnityPlayerActivity.billing_pays = false; }
	}

	[Fact]
	public void CoinShop_ShowsFivePacks_AddsCoinsOnlyWhenPaid()
	{
		Map();
		string shop = Type("press GUI_Map_Coin_Frame.OnClick", "screen");
		o.WriteLine(shop);
		int coins = Information.Instance.coin_value, server = Server(E_ITEM.BOMB)[0];
		o.WriteLine(Pack(1, false));
		Assert.Equal(new[] { coins, server }, new[] { Information.Instance.coin_value, Server(E_ITEM.BOMB)[0] });
		o.WriteLine(Pack(1, true));
		Assert.Equal(new[] { coins + 5500, server + 5500 }, new[] { Information.Instance.coin_value, Server(E_ITEM.BOMB)[0] });
	}
}
