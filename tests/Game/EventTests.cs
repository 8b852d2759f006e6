using System.IO;
using System.Linq;
using Raldevex;
using UnityEngine;
using Xunit;

// Events, the coupon, attendance, review and the map's settings as a person uses them. The server lists
// coupon_hungry, episode, invite, one_plus_one, first_purchase, review; FREECOIN is its coupon. Each test has
// a server of its own, as the guest and the Kakao user are the same in every test.
public class EventTests : GameRun, System.IDisposable
{
	readonly GameServer.Server own = new GameServer.Server(Path.Combine(System.AppContext.BaseDirectory, "data"));

	public EventTests(ServerFixture fixture) : base(fixture) { fixture.server.Stop(); own.Start(fixture.port); }
	public void Dispose() { own.Stop(); fixture.server.Start(fixture.port); }

	string Close() => Type("press GUI_Map_Event_Full.OnClose", "screen");

	// The entry's event pages and the day's reward, closed.
	void CloseEvents()
	{
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) { }
		Type("wait 1", "press GUI_Map_Attend_Frame.Close", "wait 1");
	}

	// The next start on this save, signed in with the intro's button (0 Kakao, 2 guest).
	void Restart(int button)
	{
		Engine.Reset();
		Program.Start(save);
		ToIntro();
		Type("tap GUI_Intro_Button#" + button, "wait 4");
	}

	[Fact]
	public void Events_PagesOneAfterAnother_HiddenForGood_AttendanceOnceADay()
	{
		ToMap();
		Assert.Contains("GUI_Map_Event_Full Event_Episode:", Type("screen"));
		Assert.Contains("Event_Invite", Close());
		Assert.Contains("Event_OnePlusOne", Type("press GUI_Map_Event_Full.OnCheck", "screen"));
		Assert.Contains("Event_FirstPurchase", Close());
		Assert.Contains("Event_Review", Close());
		int mail = Information.Instance.mail_recv.Count;
		Assert.Contains("\"Daily Reward sent you 300 coins.\", button_text \"Mailbox\", item_image [coin_002], item_count \"x300\"", Type("press GUI_Map_Event_Full.OnClose", "wait 2", "screen"));
		Type("press GUI_Map_Attend_Frame.Close", "wait 1");
		Assert.Equal(mail + 1, Information.Instance.mail_recv.Count);

		// Invite stays hidden; the review link sends EVENT_REVIEW and opens the store; no second reward today.
		Restart(2);
		Assert.Contains("Event_Episode", Type("screen"));
		Assert.Contains("Event_OnePlusOne", Close());
		Close(); Close();
		string review = Type("press GUI_Map_Event_Full.OnLink", "wait 1", "screen");
		Assert.Contains("[phone] web view: market://details?id=com.torravo.jungle", review);
		Assert.Contains("msg \"Thank you for your review!\"", review);
		Assert.DoesNotContain("GUI_Map_Attend_Frame", Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Event_Full.OnClose", "wait 1", "screen"));

		// From the event list (Invite ticked): a page's link opens its web view, the invite frame or the coin shop.
		Assert.Contains("[phone] web view: http://event.example/event/event3.html", Type("tap GUI_Map_Button#0", "tap GUI_Map_Event_Item#1", "press GUI_Map_Event_Full.OnLink"));
		Assert.Contains("Event_Invite: check_mark [check]", Type("press GUI_Map_Event_Full.OnClose", "tap GUI_Map_Event_Item#2", "screen"));
		Assert.Contains("GUI_Map_Invite_Frame", Type("press GUI_Map_Event_Full.OnClose", "tap GUI_Map_Event_Item#3", "press GUI_Map_Event_Full.OnLink", "wait 1", "screen"));
		Assert.Contains("GUI_Common_CoinShop", Type("tap GUI_Map_Button#0", "tap GUI_Map_Event_Item#4", "press GUI_Map_Event_Full.OnLink", "wait 1", "screen"));
	}

	[Fact]
	public void EventList_SixthReachedByADrag()
	{
		ToMap();
		CloseEvents();
		Type("tap GUI_Map_Button#0");
		Texture2D banner = GUI_Map_Event_Frame.Instance.root_item.GetComponentsInChildren<GUI_Map_Event_Item>()[0].image.sprite2D.texture;
		bool loaded = banner != null;
		Assert.Contains("GUI_Map_Event_Full Event_Review", Type("drag 320 300 320 900", "tap GUI_Map_Event_Item#0", "screen"));
		Assert.Equal(new[] { true, true }, new[] { loaded, banner == null });	// the first row's first banner is released for the sixth
	}

	[Fact]
	public void Coupon_GoodCodeReceived_WrongCodeOrHintRefused()
	{
		ToMap();
		CloseEvents();
		Assert.Contains("input_text \"Type here\"", Type("tap GUI_Map_Button#0", "tap GUI_Map_Event_Item#0", "screen"));
		Assert.Contains("msg \"This coupon is not valid.\"", Type("press GUI_Map_Event_Coupon.Confirm", "wait 1", "screen"));
		int mail = Information.Instance.mail_recv.Count;
		string Coupon(string code) => Type("press GUI_Common_Message_Frame.Close true", "wait 1", "tap GUI_Map_Event_Item#0",
			"type GUI_Map_Event_Coupon.input_text " + code, "press GUI_Map_Event_Coupon.Confirm", "wait 1", "screen");
		Assert.Contains("msg \"This coupon is not valid.\"", Coupon("NOCOIN"));
		Assert.Contains("msg \"Received\"", Coupon("FREECOIN"));
		Assert.Contains("msg \"This coupon is not valid.\"", Coupon("FREECOIN"));
		Assert.Equal(mail + 1, Information.Instance.mail_recv.Count);
	}

	[Fact]
	public void Config_EachSettingSaved_ReadBackAtNextStart_CreditsAndSupport()
	{
		ToIntro();
		Type("press GUI_Intro_License.OnCheck_0", "press GUI_Intro_License.OnCheck_1", "tap GUI_Intro_Button#0", "wait 4");
		CloseEvents();
		Type("tap GUI_Map_Button#3");
		// sound, music, game alerts and tutorial off, colour-blind on, Japanese, Kakao messages off, profile private
		foreach (int i in new[] { 0, 1, 3, 4, 6, 7 }) Type("press GUI_Map_Config_Item#" + i + ".OnClick_0", "wait 1");
		Assert.Contains("[phone] alarms off", Type("press GUI_Map_Config_Item#5.OnClick_0", "press GUI_Map_Config_Item#2.OnClick_1"));
		Assert.Contains("title \"[JPN] Language\", buttons_text[0] \"[JPN] Japanese\"", Type("screen"));
		Assert.Contains("Thank you for playing.", Type("press GUI_Map_Config_Frame.OnClick_Credit", "screen"));
		Assert.Contains("[phone] web view: http://support.example/webapp/board.php",
			Type("press GUI_Map_Credit_Frame.Close", "press GUI_Map_Config_Frame.OnClick_ServiceCenter"));

		string[] keys = { "SOUND", "BGM", "BLIND", "LANGUAGE", "KAKAO_ALARM", "GAME_ALARM", "TUTORIAL", "PROFILE" };
		int[] values = { 1, 1, 0, 2, 1, 1, 1, 1 };
		for (int i = 0; i < keys.Length; i++) Assert.Contains("\"UI_CONFIG_TITLE_" + keys[i] + "\",\"value\":\"" + values[i] + "\"", File.ReadAllText(save + "/save/data.txt"));
		Engine.Reset();
		Program.Start(save);	// the saved friends are back before the sign-in
		Assert.Equal(new[] { "1002", "1003" }, Information.Instance.user_ingame_by_id.Keys.OrderBy(k => k));
		Restart(0);
		CloseEvents();
		Assert.Equal(values, keys.Select(k => Information.Instance.GetConfigValue(MESSAGE.Parse("UI_CONFIG_TITLE_" + k))));
		Assert.Contains("title \"[JPN] Colour-blind mode\", buttons_text[0] \"[JPN] On\"", Type("tap GUI_Map_Button#3", "screen"));

		// colour-blind on: the bubbles blink with their colour-blind sprites; the tutorial stays off
		Type("press GUI_Map_Config_Frame.Close", "tap GUI_Map_Island#0", "wait 1", "tap GUI_Map_Stage#0", "wait 1", "press GUI_Map_Prepare_Frame.Play", "wait 5");
		Assert.Equal(ROOT_STATE.GAME_PLAY, Root.Instance.State);
		Assert.DoesNotContain("GUI_Game_Tutorial", Type("screen"));
		Assert.Contains(Enumerable.Range(0, 4), _ => Type("wait 0.5", "screen").Contains(" [bubble_color_blind_mode_"));
	}
}
