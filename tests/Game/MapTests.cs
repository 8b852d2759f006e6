/*
 * Drives the map screen through the text commands of the inherited Type helper and checks two
 * things: the screen dump and the game singletons such as GUI_Map_BG and Information. Each test
 * starts from the local Map helper, so it begins on a clear map with no popups. Lines filters a
 * dump line by line, and Bananas counts banana icons. Some tests set Information fields directly
 * to reach a state that would otherwise take play, such as the cleared stage or the banana time.
 * One test ages the saved ranking file's timestamps instead of waiting for them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Raldevex;
using UnityEngine;
using Xunit;

public class MapTests : GameRun
{
	public MapTests(ServerFixture fixture) : base(fixture) { }

	// A new guest (or Kakao's, whose friends play) on the map, the entry's events and the day's reward closed.
	void Map(bool kakao = false)
	{
		// The signed-in path ticks both license boxes, takes intro button 0 and waits 4 seconds
		// for sign-in; the default path uses the shared ToMap.
		if (kakao) { ToIntro(); Type("press GUI_Intro_License.OnCheck_0", "press GUI_Intro_License.OnCheck_1", "tap GUI_Intro_Button#0", "wait 4"); }
		else ToMap();
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		Type("press GUI_Map_Attend_Frame.Close");
	}

	// Taps the first island and its stage; what the screen shows then.
	string Stage(int stage) { return Type("tap GUI_Map_Island#0", "wait 1", "tap GUI_Map_Stage#" + (stage - 1), "wait 1", "screen"); }

	/// <summary>
	/// Splits the dump on newlines and keeps every line containing the text; an empty array means
	/// the element was not on screen.
	/// </summary>
	static string[] Lines(string screen, string what) { return screen.Split('\n').Where(l => l.Contains(what)).ToArray(); }

	/// <summary>
	/// Splitting the first banana-frame line on the icon tag gives one piece more than there are
	/// tags, so seven tags give eight pieces and a count of 7; with no such line, indexing [0]
	/// throws.
	/// </summary>
	static int Bananas(string screen) { return Lines(screen, "GUI_Map_Banana_Frame")[0].Split("[banana]").Length - 1; }

	[Fact]
	public void Map_IslandsStagesAndEnding()
	{
		Map();
		// A fresh guest sees exactly two islands, episodes 1 and 2, in that order.
		Assert.Equal(new[] { 1, 2 }, GUI_Map_BG.Instance.islands.Select(i => i.episode_number));
		Information.Instance.TouchStageData(1, 1, 450, 3);	// as RECORDS_MINE gives a cleared 1-1
		// Raising cleared_stage to 1 is what shows stage 2 as open below; the stars come from the
		// record touched above.
		Information.Instance.cleared_stage = 1;
		Vector3 at = GUI_Map_BG.Instance.root.localPosition;
		Type("drag 320 600 200 500", "wait 1");
		// The drag must move the map root, proving the map scrolls.
		Assert.NotEqual(at, GUI_Map_BG.Instance.root.localPosition);

		// Tapping island 0 zooms in; only stage button lines are kept, one per stage in order.
		string[] stages = Lines(Type("tap GUI_Map_Island#0", "wait 1", "screen"), "GUI_Map_Stage:");
		Assert.Equal(GUI_Map_BG.STATE2.CLOSE_UP, GUI_Map_BG.Instance.state2);
		// Stage 1 shows three stars from the 3-star record, stage 2 is open without stars, and
		// every later stage is locked.
		Assert.EndsWith("normal [stage_open], stars[0] [star], stars[1] [star], stars[2] [star]", stages[0]);
		Assert.EndsWith("normal [stage_open]", stages[1]);
		Assert.All(stages.Skip(2), l => Assert.EndsWith("locked [stage_locked]", l));

		// The tap at 320,250 leaves the close-up, as the WAIT state shows; the second island then
		// opens the ending frame instead of stages.
		Type("tap 320 250", "wait 1");
		Assert.Equal(GUI_Map_BG.STATE2.WAIT, GUI_Map_BG.Instance.state2);
		Assert.Contains("GUI_Map_Ending_Frame", Type("tap GUI_Map_Island#1", "screen"));
	}

	[Fact]
	public void Map_LockedStageOpensNothing()
	{
		Map();
		// With nothing cleared, stage 3 is locked and tapping it opens no prepare frame.
		Assert.DoesNotContain("GUI_Map_Prepare_Frame", Stage(3));
		Information.Instance.cleared_stage = 2;	// once 1-2 is cleared, 1-3 opens
		// Without leaving the close-up, the same stage button now opens the prepare frame with the
		// stage's title and mission.
		Assert.Contains("title \"Episode 1-3\", quest_title \"Mission\", quest_desc \"Drop\"", Type("tap GUI_Map_Stage#2", "wait 1", "screen"));
	}

	// Play takes one (shown before the game loads), the timer counts to the next; when its time comes one is back.
	[Fact]
	public void Bananas_OneBackEvery15Minutes()
	{
		Map();
		// A fresh guest holds 7 bananas, seven icons on the frame.
		Assert.Equal(7, Bananas(Stage(1)));
		// Prepare button 1 is Play; the dump 0.3 s later comes before the game scene loads.
		string screen = Type("tap GUI_Map_Prepare_Button#1", "wait 0.3", "screen");
		Assert.Equal(6, Bananas(screen));
		// The local alarm is set 900 to 999 seconds ahead, the span of one banana's 15 minutes.
		Assert.Matches("alarm in 9\\d\\d s: Your bananas are full. Come and play!", screen);
		// The timer starts at 14:5x, the first seconds of the wait.
		Assert.Contains("remain_time \"+1 in 14:5", screen);
		Information.Instance.banana_update_time = DateTime.Now;	// the 15 minutes have passed
		// After running on, the count is back at 7 and, being full, no timer text shows.
		screen = Type("run 1", "screen");
		Assert.Equal(7, Bananas(screen));
		Assert.DoesNotContain("remain_time", screen);
	}

	// With bananas the buy button does nothing; with none (seven plays) PLAY is refused and the purchase frame opens, as the button does then.
	[Fact]
	public void Bananas_NoneLeft()
	{
		Map();
		Assert.DoesNotContain("GUI_Common_Purchase_Frame", Type("press GUI_Map_Banana_Frame.OnClick", "screen"));
		// Seven play requests sent straight to the server spend all 7 bananas, half a second apart
		// for each answer.
		for (int i = 0; i < 7; ++i) { WebManager.Instance.Request_Play(1, 1); Type("wait 0.5"); }
		Stage(1);
		// The PLAY request now gets 301 instead of the 0 a normal play gets, and the client opens
		// the banana purchase frame.
		Assert.Contains("PLAY -> 301", Type("tap GUI_Map_Prepare_Button#1", "wait 1"));
		string screen = Type("screen");
		Assert.Contains("GUI_Common_Purchase_Frame: icons[0] [ranking_banana_001], title \"Bananas\"", screen);
		Assert.Equal(0, Bananas(screen));
		Assert.False(GUI_Map_Prepare_Frame.Instance.locked);
		// Closing the purchase frame and then the prepare frame (button 0) returns to the map,
		// where the banana button now opens the purchase frame since none are left.
		Type("press GUI_Common_Purchase_Frame.Close", "tap GUI_Map_Prepare_Button#0", "wait 1");
		Assert.Contains("title \"Bananas\"", Type("press GUI_Map_Banana_Frame.OnClick", "screen"));
	}

	[Fact]
	public void Prepare_GoalItemsAndRanking()
	{
		// The signed-in path is taken so the stage ranking includes friends' scores.
		Map(true);
		string screen = Stage(1);
		// Episode 1-1's mission text and the three item prices, 300, 300 and 200.
		Assert.Contains("title \"Episode 1-1\", quest_title \"Mission\", quest_desc \"Clear the board\", prices[0] \"300\", prices[1] \"300\", prices[2] \"200\"", screen);
		Assert.Contains("nickname \"Mina\", score \"520\"", screen);
		Assert.Contains("nickname \"Joon\"", screen);
	}

	[Fact]
	public void Prepare_RankingKept15Minutes()
	{
		Map();
		// Closes the prepare frame with button 0 and reopens stage 1, kept as one string and split
		// into separate commands.
		const string reopen = "tap GUI_Map_Prepare_Button#0\nwait 1\ntap GUI_Map_Stage#0\nwait 1";
		// The first opening asks the server for the stage's records.
		Assert.Contains("RECORDS_STAGE", Stage(1));
		// Reopening at once uses the saved ranking, so no request is seen.
		Assert.DoesNotContain("RECORDS_STAGE", Type(reopen.Split('\n')));
		Assert.NotNull(GUI_Map_Prepare_Frame.Instance);
		// The stage ranking is saved as a Unicode text file in the guest's save folder; the time
		// 16 minutes ago is formatted as the file stores it.
		string file = Path.Combine(save, "save", "guest", "stage_1_1.txt"), old = DateTime.Now.AddMinutes(-16).ToString("yyyy-MM-dd HH:mm");	// 16 minutes on
		// Every date-time in the file is replaced, so the saved ranking looks older than 15
		// minutes.
		File.WriteAllText(file, Regex.Replace(File.ReadAllText(file, Encoding.Unicode), @"\d{4}-\d\d-\d\d \d\d:\d\d", old), Encoding.Unicode);
		// The aged ranking makes the next opening ask the server again.
		Assert.Contains("RECORDS_STAGE", Type(reopen.Split('\n')));
	}

	[Fact]
	public void Play_UsesABananaAndLoadsTheStage()
	{
		Map();
		Stage(1);
		// An answer of 0 means the server accepted the play.
		Assert.Contains("PLAY -> 0", Type("tap GUI_Map_Prepare_Button#1", "wait 0.5"));
		Assert.Contains("  GUI_Map_Banana\n", Type("screen"));
		// Three seconds later the Game scene is up, in GAME_PLAY with 6 bananas and stage 1-1
		// playing.
		Assert.Contains("scene Game", Type("wait 3", "screen"));
		Assert.Equal((ROOT_STATE.GAME_PLAY, 6, 1, 1), (Root.Instance.State, Information.Instance.banana_value, Information.Instance.playing_episode, Information.Instance.playing_stage));
	}

	[Fact]
	public void Menu_OpensPanelsAndCoinShop()
	{
		Map();
		// A new guest's mail button, index 2, carries a badge of 4.
		Assert.Contains("buttons[2]: badge_count \"4\"", Type("screen"));
		Assert.Contains("GUI_Map_Event_Frame", Type("tap GUI_Map_Button#0", "wait 1", "screen"));
		Assert.Contains("GUI_Map_Friend_Frame", Type("tap GUI_Map_Button#1", "wait 1", "screen"));
		Assert.Contains("GUI_Map_Mail_Frame", Type("tap GUI_Map_Button#2", "wait 1", "screen"));
		// Button 3 opens the config panel and closes the mail panel left open.
		string screen = Type("tap GUI_Map_Button#3", "wait 1", "screen");
		Assert.Contains("GUI_Map_Config_Frame", screen);
		Assert.DoesNotContain("GUI_Map_Mail_Frame", screen);
		// The coin frame opens the coin shop.
		Assert.Contains("GUI_Common_CoinShop: title \"Coins\"", Type("press GUI_Map_Coin_Frame.OnClick", "screen"));
	}

	// The badge follows the mail taken; the open panel's own button closes it.
	[Fact]
	public void Menu_SecondTapCloses()
	{
		Map();
		Assert.Contains("GUI_Map_Mail_Frame", Type("tap GUI_Map_Button#2", "wait 1", "screen"));
		Assert.DoesNotContain("GUI_Map_Mail_Frame", Type("tap GUI_Map_Button#2", "wait 1", "screen"));
	}
}
