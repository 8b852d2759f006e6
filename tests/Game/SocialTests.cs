using System;
using System.IO;
using System.Linq;
using Raldevex;
using Xunit;

// Mail, friends, invites and rankings as a person uses them on the map; Kakao through the phone
// stand-in (kakao.json: Mina and Joon play, Joon blocks messages; Hana and Tae don't play).
public class SocialTests : GameRun
{
	public SocialTests(ServerFixture fixture) : base(fixture) { }

	void Map(E_SNS sns)
	{
		Type("wait 3");
		Root.Instance.SetState(ROOT_STATE.INTRO_LOAD);
		Type("wait 2");
		WebManager.Instance.Request_Version(sns);
		Type("wait 5");
		while (GUI_Map_Event_Full.Instance != null) Type("press GUI_Map_Event_Full.OnClose");
		if (Information.common_ui_count > 0) Type("press GUI_Map_Attend_Frame.Close");
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}

	[Fact]
	public void MailReceiveOneAndAll()
	{
		Map(E_SNS.KAKAO);
		var info = Information.Instance;
		int coins = info.coin_value + info.mail_recv.Where(m => m.item_id == E_ITEM.COIN).Sum(m => m.coin);
		string screen = Type("tap GUI_Map_Button#2", "wait 1", "screen");
		Assert.Contains("badge_count \"" + info.mail_recv.Count + "\"", screen);
		Assert.Contains("desc \"Welcome gift for new players. sent you 500 coins.\"", screen);
		Assert.Contains("desc \"Unknown sent you a banana.\"", screen);
		Assert.Contains("You received 500 coins.", Type("press GUI_Map_Mail_Item#0.Receive", "wait 1", "screen"));
		// the banana is refused while bananas are at 7; Receive all asks first, as it would pass 7
		Assert.Equal(7, info.banana_value);
		Assert.Contains("Your bananas are full.", Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Mail_Item#0.Receive", "wait 1", "screen"));
		Assert.Contains("Receive all mail?", Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Mail_Frame.ReceiveAll", "screen"));
		screen = Type("press GUI_Map_Mail_Ask_Receive_All.Confirm", "wait 1", "tap GUI_Map_Button#2", "tap GUI_Map_Button#2", "wait 1", "screen");
		Assert.Contains("empty_text \"No mail.\"", screen);
		Assert.DoesNotContain("badge_count", screen);
		Assert.Equal(coins, info.coin_value);
		Assert.Equal(7, info.banana_value);
	}

	[Fact]
	public void BananaToFriendsAndFromRanking()
	{
		Map(E_SNS.KAKAO);
		string screen = Type("tap GUI_Map_Button#1", "wait 1", "press GUI_Map_Friend_Item#0.Gift", "screen");
		Assert.Contains("GUI_Map_Friend_Item: nickname \"Joon\"", screen);
		Assert.Contains("desc \"Send a gift to Mina?\"", screen);
		screen = Type("press GUI_Map_Prize_Send.Confirm", "wait 1", "screen");
		Assert.Contains("[phone] kakao banana from Me to Mina", screen);
		Assert.Contains("msg \"Gift sent.\"", screen);
		Assert.Contains("nickname \"Mina\", remain_time \"23 Hours\"", screen);
		// the stage's ranking: Mina has had hers today (no banana to send), Joon gets one without a message
		screen = Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Friend_Frame.Close", "tap GUI_Map_Island#0", "wait 3", "tap GUI_Map_Stage#0", "wait 2", "screen");
		Assert.Contains("GUI_Common_Ranking_Item: nickname \"Mina\", score \"520\"", screen);
		Assert.Contains("GUI_Common_Ranking_Item: banana [ranking_banana_001], nickname \"Joon\", rank \"2\", score \"200\"", screen);
		Assert.DoesNotContain("GUI_Map_Prize_Send", Type("press GUI_Common_Ranking_Item#0.Send", "screen"));
		screen = Type("press GUI_Common_Ranking_Item#1.Send", "press GUI_Map_Prize_Send.Confirm", "wait 1", "screen");
		Assert.DoesNotContain("[phone] kakao banana", screen);
		Assert.Contains("msg \"Gift sent. Joon blocked messages.\"", screen);
		Assert.Equal(new[] { "1002", "1003" }, Information.Instance.mail_send.Select(m => m.receiver_id));
	}

	[Fact]
	public void InviteOnceIn31Days()
	{
		Map(E_SNS.KAKAO);
		int invites = Information.Instance.invite_value, mails = Information.Instance.mail_recv.Count;
		string screen = Type("tap GUI_Map_Button#1", "wait 1", "press GUI_Map_Friend_Frame.Invite", "wait 1", "screen");
		Assert.Contains("GUI_Map_Invite_Item: nickname \"Tae\", button_text \"Invite\"", screen);
		screen = Type("press GUI_Map_Invite_Item#0.Invite", "press GUI_Map_Invite_Send.Confirm", "wait 1", "screen");
		Assert.Contains("[phone] kakao invite to Hana", screen);
		Assert.Contains("msg \"Invitation sent to Hana.\"", screen);
		Assert.Contains("invite_count \"" + (invites + 1) + "\"", screen);
		Assert.Contains("nickname \"Hana\", button_text \"30 Days\"", screen);
		Assert.Equal(mails + 1, Information.Instance.mail_recv.Count);
		Assert.DoesNotContain("GUI_Map_Invite_Send", Type("press GUI_Common_Message_Frame.Close true", "press GUI_Map_Invite_Item#0.Invite", "screen"));
	}

	[Fact]
	public void WeeklyRankAndStage()
	{
		Map(E_SNS.GUEST);
		string screen = Type("tap GUI_Map_Weekly_Button", "wait 2", "screen");
		Assert.Contains("nickname \"1: Ari\", score \"1200 pts\"", screen);
		Assert.Contains("nickname \"2: Mina\", score \"800 pts\"", screen);
		Assert.Contains("desc \"Rewards are given every Monday.\"", Type("press GUI_Map_Weekly_Rank_Frame.Help", "wait 1", "screen"));
		screen = Type("press GUI_Map_Weekly_Info_Frame.Close", "wait 1", "press GUI_Map_Weekly_Rank_Frame.LastInfo", "wait 1", "screen");
		Assert.Contains("title \"Last Week's Ranking\"", screen);
		Assert.Contains("nickname \"1: Ari\", score \"900 pts\"", screen);
		// Play, pressed twice, takes one banana: the weekly stage is downloaded and played as stage 0
		int bananas = Information.Instance.banana_value, week = Information.Instance.selected_week_number;
		Type("press GUI_Map_Weekly_Last_Frame.Close", "wait 1", "press GUI_Map_Weekly_Rank_Frame.Play", "press GUI_Map_Weekly_Rank_Frame.Play", "wait 4");
		Assert.Equal(bananas - 1, Information.Instance.banana_value);
		Assert.Equal(ROOT_STATE.GAME_PLAY, Root.Instance.State);
		Assert.Equal(week, Information.Instance.playing_episode);
		Assert.Equal(0, Information.Instance.playing_stage);
		Assert.True(File.Exists(Util.GetStageFileFullPath(week, 0)));
	}
}
