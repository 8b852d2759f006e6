/*
 * Drives the game from its first frame through the Host's typed commands, asserting on what the
 * Host prints and on Root, Information and SceneIntro state. Each test begins with the fresh
 * engine and save folder that GameRun gives it. Restart resets the engine but reuses that save
 * folder, so a saved account, the ticked terms and settings carry into the next start. Serve swaps
 * the shared server on the shared port for one whose map_info has a single text change, and puts
 * the shared one back afterwards. ColourTests checks the cell-colour helpers directly, with no
 * engine or server.
 */
using System;
using System.IO;
using System.Linq;
using Raldevex;
using UnityEngine;
using Xunit;

// Splash, cinema, intro, sign-in and account, typed as a person would, from the start.
public class IntroTests : GameRun
{
	public IntroTests(ServerFixture fixture) : base(fixture) { }

	/// <summary>
	/// Keeps the save folder, so this acts as the next launch on the same phone rather than a new
	/// install.
	/// </summary>
	void Restart() { Engine.Reset(); Program.Start(save); }

	// The events the map shows on arrival and the day's reward closed.
	void CloseEvents()
	{
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		// Reached once a press is answered with "nothing active", that is, once no event page is
		// left to close.
		Type("press GUI_Map_Attend_Frame.Close");
	}

	// The terms ticked, then a start button pressed.
	string Start(int button) { return Type("press GUI_Intro_License.OnCheck_0", "press GUI_Intro_License.OnCheck_1", "tap GUI_Intro_Button#" + button, "wait 4", "screen"); }

	// Typed while the server stand-in serves a map_info with one change (maintenance, a newer install).
	string Serve(string from, string to, params string[] lines)
	{
		// The changed data lives under this test's own save folder, so the shipped data folder
		// stays as it is.
		string data = Path.Combine(save, "server");
		foreach (string dir in new[] { "Database", "weekly_update" }) Directory.CreateDirectory(Path.Combine(data, dir));
		// Replace changes every occurrence of from; if from is not found, the file is served
		// unchanged. For example, "install_version":"12" becomes "install_version":"13".
		File.WriteAllText(Path.Combine(data, "map_info.txt"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "map_info.txt")).Replace(from, to));
		var other = new GameServer.Server(data);
		// Both servers listen on the same port that GAME_SERVER points at, so the shared one must
		// stop before the other can start.
		fixture.server.Stop();
		other.Start(fixture.port);
		// The finally block restores the shared server even when a typed line throws, so later
		// tests still find it.
		try { return Type(lines); }
		finally { other.Stop(); fixture.server.Start(fixture.port); }
	}

	[Fact]
	public void SplashLogosThenCinemaCaptionsToIntro()
	{
		// After 2 seconds the splash logos are still showing.
		Type("wait 2");
		Assert.Equal(ROOT_STATE.SPLASH_PLAY, Root.Instance.State);
		// the captions are the message table's texts that Root loaded
		Assert.Contains("GUI_Cinema_BG_0: desc \"Long ago, the animals lived happily", Type("wait 2", "screen"));
		Assert.Contains("GUI_Cinema_BG_0: desc \"One day, a witch trapped them", Type("tap 320 568", "screen"));
		Assert.Contains("GUI_Cinema_BG_1: desc \"Free your friends", Type("tap 320 568", "screen"));
		// With no more taps, the remaining slides run out on their own and the game reaches the
		// intro.
		Type("wait 16");
		Assert.Equal(ROOT_STATE.INTRO_PLAY, Root.Instance.State);
	}

	[Fact]
	public void TermsBlockTheButtonsUntilBothAreTicked()
	{
		ToIntro();
		// With the terms unticked, the guest button leaves the intro unlocked: no sign-in starts.
		Type("tap GUI_Intro_Button#2");
		Assert.False(SceneIntro.Instance.locked);
		// The second term's detail asks first, and only its OK opens the service agreement in the
		// phone's web view.
		Assert.Contains("[phone] web view: " + Config.url_agreement_service, Type("press GUI_Intro_License.OnShowDetail_1", "press GUI_Common_Confirm.Click_OK"));
		Type("press GUI_Intro_License.OnCheck_0", "press GUI_Intro_License.OnClose");
		// Only the first term was ticked before the close, so after a restart the terms frame
		// appears again.
		Restart();
		ToIntro();
		Assert.NotNull(GUI_Intro_License.Instance);
		// Ticking both terms, in either order, closes the frame.
		Type("press GUI_Intro_License.OnCheck_1", "press GUI_Intro_License.OnCheck_0");
		Assert.Null(GUI_Intro_License.Instance);
		// The acceptance is saved, so the next start skips the terms.
		Restart();
		ToIntro();
		Assert.Null(GUI_Intro_License.Instance);
	}

	[Fact]
	public void GuestSignsInNextStartLogsInLogoutForgets()
	{
		ToMap();
		// The account and wallet are recorded here and compared after the restart.
		int uidx = Information.Instance.save_info.uidx, coins = Information.Instance.coin_value, bananas = Information.Instance.banana_value;
		Assert.Contains(string.Format("GUI_Map_Coin_Frame: coin \"{0:N0}\"", coins), Type("screen"));
		Assert.True(File.Exists(Path.Combine(save, "save", "data.txt")));
		Restart();
		ToIntro();
		// The second start uses the saved guest account: the Host output shows a LOGIN and no
		// REGISTER.
		string run = Type("tap GUI_Intro_Button#2", "wait 4");
		Assert.DoesNotContain("REGISTER ->", run);
		Assert.Contains("LOGIN -> 0", run);
		Assert.True(Information.Instance.save_info.uidx == uidx && Information.Instance.coin_value == coins && Information.Instance.banana_value == bananas);
		CloseEvents();
		// Logging out returns to the cinema and clears the account index to 0.
		Type("tap GUI_Map_Button#3", "press GUI_Map_Config_Frame.OnClick_Logout", "wait 2");
		Assert.Equal(ROOT_STATE.CINEMA_PLAY, Root.Instance.State);
		Assert.Equal(0, Information.Instance.save_info.uidx);
	}

	[Fact]
	public void KakaoSignsInThroughThePhoneWithFriends()
	{
		ToIntro();
		Assert.Contains("friend_count \"2\"", Start(0));
		Assert.True(Root.Instance.State == ROOT_STATE.MAP_PLAY && Information.Instance.save_info.sns_type == E_SNS.KAKAO);
		Assert.True(Information.Instance.user_ingame_by_id.ContainsKey("1002"));
	}

	[Fact]
	public void ServerDownMaintenanceAndOldInstallAreRefused()
	{
		ToIntro();
		// The finally block restarts the server even if the assertion fails.
		fixture.server.Stop();
		try { Assert.Contains("msg \"Cannot connect to the server.", Start(2)); }
		finally { fixture.server.Start(fixture.port); }
		Assert.Equal(ROOT_STATE.INTRO_PLAY, Root.Instance.State);
		Type("press GUI_Common_Message_Frame.Close true");
		// The maintenance flag turns from False to True, and the text is placed at the start of
		// server_msg.
		Assert.Contains("msg \"Back at 6 pm.\"", Serve("\"False\",\"server_msg\":\"", "\"True\",\"server_msg\":\"Back at 6 pm.",
			"tap GUI_Intro_Button#2", "wait 2", "screen", "press GUI_Common_Message_Frame.Close true"));
		// A newer install_version on the server makes this install out of date; message button 1
		// opens the store page.
		string update = Serve("\"install_version\":\"12\"", "\"install_version\":\"13\"", "tap GUI_Intro_Button#2", "wait 2", "screen", "tap GUI_Common_Message_Button#1");
		Assert.Contains("msg \"" + Util.GetString(E_MESSAGE.ERR_VERSION_INSTALL) + "\"", update);
		// Splitting on the marker gives one more piece than there are occurrences, so after
		// Skip(1) Single asserts that the store opened exactly once.
		Assert.Single(update.Split("[phone] web view 2: market://").Skip(1));
		Assert.True(Root.Instance.State == ROOT_STATE.INTRO_PLAY && !SceneIntro.Instance.locked);
	}

	[Fact]
	public void UnregisteredAccountRejoinsOrIsForgotten()
	{
		ToMap();
		CloseEvents();
		Assert.Contains("UNREGISTER -> 0", Type("tap GUI_Map_Button#3", "press GUI_Map_Config_Frame.OnClick_Unregister", "press GUI_Map_Unregister_Frame.Confirm", "wait 2"));
		Assert.Equal(ROOT_STATE.CINEMA_PLAY, Root.Instance.State);
		// Without taps, the cinema runs through to the intro.
		Type("wait 24");
		// Signing up again right after unregistering brings up the rejoin frame.
		Assert.Contains("desc \"You can sign up again after a while.\"", Type("tap GUI_Intro_Button#2", "wait 1", "screen"));
		Type("press GUI_Intro_ReJoin_Frame.Close");
		// Closing the rejoin frame forgets the account id and unlocks the intro.
		Assert.True(Information.Instance.save_info.sns_id == "" && !SceneIntro.Instance.locked);
		Assert.Contains("REJOIN -> 0", Type("tap GUI_Intro_Button#2", "wait 1", "press GUI_Intro_ReJoin_Frame.Confirm", "wait 4"));
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}

	[Fact]
	public void ExitButtonAsksBackKeyQuits()
	{
		ToIntro();
		Type("press GUI_Intro_License.OnCheck_0", "press GUI_Intro_License.OnCheck_1");
		Assert.Contains("msg \"Quit the game?\"", Type("tap GUI_Intro_Button#1", "screen"));
		// Button 0 dismisses the question without quitting.
		Type("tap GUI_Common_Message_Button#0");
		Assert.False(SceneIntro.Instance.locked || Engine.quit);
		// The back key goes through the phone's own quit dialog and sets Engine.quit.
		Assert.Contains("[phone] quit: Quit the game?", Type("back"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void BackKeyInAGameOpensTheConfig()
	{
		ToMap();
		CloseEvents();
		Type("tap GUI_Map_Island#0", "wait 1", "tap GUI_Map_Stage#0", "wait 1", "press GUI_Map_Prepare_Frame.Play", "wait 8");
		// Each press closes one tutorial page until the Host answers "nothing active".
		while (!Type("press GUI_Game_Tutorial.Close").Contains("nothing active")) { }
		Assert.Contains("GUI_Game_Config_Frame: text_continue \"Continue\"", Type("wait 3", "back", "screen"));
		Type("back");
		// A second back closes the in-game config without quitting.
		Assert.True(GUI_Game_Config_Frame.Instance == null && !Engine.quit);
	}

	[Fact]
	public void ResumeRefreshesMailOrChecksTheVersionAgain()
	{
		ToMap();
		// With new mail flagged, a resume only fetches the mail list and does not sign in again.
		Information.Instance.mail_updated = true;
		string mail = Type("press MobileManager.on_resume -", "wait 1");
		Assert.Contains("MAIL_LIST_RECEIVE -> 0", mail);
		Assert.DoesNotContain("LOGIN", mail);
		// An old enough last refresh makes the next resume sign in again from the start.
		Root.Instance.last_refresh_time = DateTime.Now.AddMinutes(-106);
		Assert.Contains("LOGIN -> 0", Type("press MobileManager.on_resume -", "wait 4"));
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}
}

// The library's E_CELL under the game's colour rules (seven colours of seven kinds).
public class ColourTests
{
	[Fact]
	public void ChangedColourKeepsTheKind()
	{
		// as ink spreads (Object_Ball): a bubble takes the ink's colour
		Assert.Equal(E_CELL.BLUE_COIN, Util.GetChangedColor(E_CELL.RED_COIN, Util.InkColor(E_CELL.INK_BLUE)));
		// The kind is kept and only the colour follows the ink: YELLOW_PLUS becomes PURPLE_PLUS.
		Assert.Equal(E_CELL.PURPLE_PLUS, Util.GetChangedColor(E_CELL.YELLOW_PLUS, Util.InkColor(E_CELL.INK_PURPLE)));
		// An ink cell also takes the new ink's colour.
		Assert.Equal(E_CELL.INK_PINK, Util.GetChangedColor(E_CELL.INK_RED, Util.InkColor(E_CELL.INK_PINK)));
		// STAR has no colour, so the ink leaves it as it is.
		Assert.Equal(E_CELL.STAR, Util.GetChangedColor(E_CELL.STAR, Util.InkColor(E_CELL.INK_GREEN)));
		Assert.True(Util.IsBubbleNormal(E_CELL.PINK_PLUS) && !Util.IsBubbleNormal(E_CELL.INK_GREEN) && !Util.IsBubbleNormal(E_CELL.RAINBOW));
		// Same colour means same colour whatever the kind: YELLOW_BEE matches YELLOW_MINUS.
		Assert.True(Util.IsSameColor(E_CELL.YELLOW_BEE, E_CELL.YELLOW_MINUS) && !Util.IsSameColor(E_CELL.BROWN_ANIMAL, E_CELL.PURPLE_ANIMAL));
	}
}
