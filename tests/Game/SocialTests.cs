using System.IO;
using System.Linq;
using Raldevex;
using Xunit;

// Mail, friends, invites and rankings as a person uses them on the map; Kakao through the phone
// stand-in (kakao.json: Mina and Joon play, Joon blocks messages; Hana and Tae don't play).
public class SocialTests : GameRun
{
	public SocialTests(ServerFixture fixture) : base(fixture) { }

	// From the start, signed in by an intro button (0 Kakao, 2 guest), the map's arrival popups closed.
	void Map(int button)
	{
		ToIntro();
		Type("press GUI_Intro_License.OnCheck_0", "press GUI_Intro_License.OnCheck_1", "tap GUI_Intro_Button#" + button, "wait 5");
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		Type("press GUI_Map_Attend_Frame.Close");
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}

	static void Has(string screen, params string[] parts) { foreach (string part in parts) Assert.Contains(part, screen); }

	[Fact]
	public void MailReceiveOneAndAll()
	{
		Map(0);
		var info = Information.Instance;
		int coins = info.coin_value + info.mail_recv.Where(m => m.item_id == E_ITEM.COIN).Sum(m => m.coin);
		string screen = Type("tap GUI_Map_Button#2", "wait 1", "screen");
		Has(screen, "badge_count \"" + info.mail_recv.Count + "\"", "sent you 500 coins.\", icon [coin_002]", "desc \"Unknown sent you a banana.\"");
		Assert.Contains("You received 500 coins.", Type("press GUI_Map_Mail_Item#0.Receive", "wait 1", "screen"));
		// the banana is refused while bananas are at 7; Receive all asks first, as it would pass 7
		Assert.Equal(7, info.banana_value);
		Assert.Contains("Your bananas are full.", Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Mail_Item#0.Receive", "wait 1", "screen"));
		Assert.Contains("Receive all mail?", Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Mail_Frame.ReceiveAll", "screen"));
		screen = Type("press GUI_Map_Mail_Ask_Receive_All.Confirm", "wait 1", "tap GUI_Map_Button#2", "tap GUI_Map_Button#2", "wait 1", "screen");
		Has(screen, "empty_text \"No mail.\"");
		Assert.DoesNotContain("badge_count", screen);
		Assert.Equal(new[] { coins, 7 }, new[] { info.coin_value, info.banana_value });
	}

	[Fact]
	public void BananaToFriendsAndFromRanking()
	{
		Map(0);
		string screen = Type("tap GUI_Map_Button#1", "wait 1", "press GUI_Map_Friend_Item#0.Gift", "screen");
		Has(screen, "GUI_Map_Friend_Item: button_text \"Send Gift\", nickname \"Joon\"", "desc \"Send a gift to Mina?\"");
		screen = Type("press GUI_Map_Prize_Send.Confirm", "wait 1", "screen");
		Has(screen, "[phone] kakao banana from Me to Mina", "msg \"Gift sent.\"", "GUI_Map_Friend_Item: remain_time \"23 Hours\", nickname \"Mina\"");
		// the stage's ranking: Mina has had hers today (no banana to send), Joon gets one without a message
		screen = Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Friend_Frame.Close", "tap GUI_Map_Island#0", "wait 3", "tap GUI_Map_Stage#0", "wait 2", "screen");
		Has(screen, "Ranking_Item: nickname \"Mina\", score \"520\"", "Ranking_Item: banana [ranking_banana_001], nickname \"Joon\", rank \"2\", score \"200\"");
		Assert.DoesNotContain("GUI_Map_Prize_Send", Type("press GUI_Common_Ranking_Item#0.Send", "screen"));
		screen = Type("press GUI_Common_Ranking_Item#1.Send", "press GUI_Map_Prize_Send.Confirm", "wait 1", "screen");
		Assert.DoesNotContain("[phone] kakao banana", screen);
		Assert.Contains("msg \"Gift sent. Joon blocked messages.\"", screen);
		Assert.Equal(new[] { "1002", "1003" }, Information.Instance.mail_send.Select(m => m.receiver_id));
	}

	[Fact]
	public void InviteOnceIn31Days()
	{
		Map(0);
		for (int i = 0; i < 10; i++) Information.Instance.InUser_Add(new DocUserData { sns_id = "30" + i, nickname = "F" + i });	// 12 friends: rows are reused
		int invites = Information.Instance.invite_value, mails = Information.Instance.mail_recv.Count;
		Type("tap GUI_Map_Button#1", "wait 1");
		UnityEngine.Texture mina = GUI_Map_Friend_Frame.Instance.m_items[0].icon.mainTexture;
		bool loaded = mina != null && mina != Root.Instance.default_profile_icon;
		Assert.Contains("nickname \"F8\"", Type("drag 320 300 320 900", "screen"));
		Assert.Equal(new[] { true, true }, new[] { loaded, mina == null });	// Mina's picture released with her row
		string screen = Type("press GUI_Map_Friend_Frame.Invite", "wait 1", "screen");
		Assert.Contains("GUI_Map_Invite_Item: nickname \"Tae\", button_text \"Invite\"", screen);
		screen = Type("press GUI_Map_Invite_Item#0.Invite", "press GUI_Map_Invite_Send.Confirm", "wait 1", "screen");
		Has(screen, "[phone] kakao invite to Hana", "msg \"Invitation sent to Hana.\"", "invite_count \"" + (invites + 1) + "\"", "nickname \"Hana\", button_text \"30 Days\"");
		Assert.Equal(mails + 1, Information.Instance.mail_recv.Count);
		Assert.DoesNotContain("GUI_Map_Invite_Send", Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Invite_Item#0.Invite", "screen"));
	}

	// Kakao's refusals of an invite, as the phone sends them back: each status shows its own text.
	[Fact]
	public void InviteRefusedByKakao()
	{
		Map(0);
		foreach (var (reply, text) in new[] { ("{\"status\":-17}", "This friend blocked messages."), ("{\"status\":-31}", "this month's invitation limit"),
			("{\"status\":-32}", "today's invitation limit"), ("{\"status\":-1}", "Could not send the invitation."), ("not json", "Could not send the invitation.") })
		{
			MobileManager.Instance.kakao_send_invite_fail(reply);
			Assert.Contains(text, Type("run 1", "screen", "press GUI_Common_Message_Frame.Close true"));
		}
	}

	[Fact]
	public void WeeklyRanksStageAndMyPlace()
	{
		Map(0);
		var info = Information.Instance;
		Assert.Contains("nickname \"2: Mina\", score \"800 pts\"", Type("tap GUI_Map_Weekly_Button", "wait 2", "screen"));
		Assert.Contains("desc \"Rewards are given every Monday.\"", Type("press GUI_Map_Weekly_Rank_Frame.Help", "wait 1", "screen"));
		string screen = Type("press GUI_Map_Weekly_Info_Frame.Close", "wait 1", "press GUI_Map_Weekly_Rank_Frame.LastInfo", "wait 1", "screen");
		Has(screen, "title \"Last Week's Ranking\"", "nickname \"1: Ari\", score \"900 pts\"");
		File.Copy(Util.GetProfileImagePath("1002"), Util.GetProfileImagePath("2101"));	// Ari's picture arrives, twice
		Type("press GUI_Map_Weekly_Last_Frame.ReloadProfileImage 2101");
		UnityEngine.Texture ari = GUI_Map_Weekly_Last_Frame.Instance.GetComponentsInChildren<GUI_Map_Weekly_Last_Item>()[0].profile_image.mainTexture;
		bool loaded = ari != null && ari != Root.Instance.default_profile_icon;
		Type("press GUI_Map_Weekly_Last_Frame.ReloadProfileImage 2101");
		Assert.Equal(new[] { true, true }, new[] { loaded, ari == null });
		// Play, pressed twice, takes one banana; the downloaded weekly stage plays as stage 0
		int bananas = info.banana_value, week = info.selected_week_number;
		Type("press GUI_Map_Weekly_Last_Frame.Close", "wait 1", "press GUI_Map_Weekly_Rank_Frame.Play", "press GUI_Map_Weekly_Rank_Frame.Play", "wait 4");
		Assert.Equal(bananas - 1, info.banana_value);
		Assert.Equal(new[] { week, 0 }, new[] { info.playing_episode, info.playing_stage });
		Assert.True(File.Exists(Util.GetStageFileFullPath(week, 0)));
		// played out: the result ranks me among my friends (a first best with 3 stars gives the banana
		// back); back on the map the rank frame shows my place
		for (int i = 0; i < 60 && !Type("screen").Contains("GUI_Game_Result_Frame"); i++) Shoot();
		Assert.Contains("banana [ranking_banana_001], nickname \"Joon\", rank \"3\", score \"300\"", Type("screen"));
		Assert.Equal(bananas, info.banana_value);
		screen = Type("press GUI_Game_Result_Frame.OnClick_Close", "wait 6", "screen");
		Has(screen, "text_rank \"" + info.rank_cur_mine + " / 5\", text_point \"" + info.game_score + " pts\"", "nickname \"" + info.rank_cur_mine + ": Me\"");
		// the weekly prizes asked offline: the connection error shows
		fixture.server.Stop();
		try { WebManager.Instance.Request_Weekly_Prize_List(); Assert.Contains("Cannot connect to the server.", Type("run 3", "screen")); }
		finally { fixture.server.Start(fixture.port); }
	}

	// A shot at the lowest bubble of the ready colour with nothing under it, as a person aims (or the
	// tutorial page closed, or a wait while the game ends).
	void Shoot()
	{
		var list = Object_Ball_List.Instance;
		var open = list.Balls.Values.Where(b => b.is_hanging && !list.Balls.ContainsKey(Util.MakeKey(b.row + 1, b.col))).OrderByDescending(b => b.row).ToList();
		if (SceneGame.Instance.State != SceneGame.STATE.PLAYING || open.Count == 0) { Type("press GUI_Game_Tutorial.Close", "wait 1"); return; }
		var p = Camera_Obj.Instance.cam.WorldToScreenPoint((open.FirstOrDefault(b => b.color == SceneGame.Instance.bullets[1].color) ?? open[0]).transform.position);
		Type(string.Format("drag 320 400 {0} {1}", (int)p.x, (int)p.y - 20), "wait 1.5");
	}
}
