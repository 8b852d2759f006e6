/*
 * Plays stages in the Game scene and checks their outcomes. ToGame goes from the map to a started
 * stage. Shoot picks an aim from the board geometry as a player would, then drags to it. PlayOut
 * keeps shooting while the scene is PLAYING and returns every dump. The Rules tests skip aiming:
 * they empty the board, attach bubbles through Object_Ball_List and let one land as a shot. The
 * list, info and state shorthands read singletons that exist only once the game scene has loaded.
 */
using System.Linq;
using Raldevex;
using UnityEngine;
using Xunit;
using static GAME_RESULT;

public class PlayTests : GameRun
{
	public PlayTests(ServerFixture fixture) : base(fixture) { }

	/// <summary>
	/// Each getter reads the singleton again, so it follows scene reloads such as Retry.
	/// </summary>
	Object_Ball_List list { get { return Object_Ball_List.Instance; } }
	Information info { get { return Information.Instance; } }
	SceneGame.STATE state { get { return SceneGame.Instance.State; } }
	/// <summary>
	/// Start of stage 1-1's prepare frame line, which Retry returns to.
	/// </summary>
	const string prepare = "GUI_Map_Prepare_Frame: title \"Episode 1-1\"";

	// From the map: stage 1 by its button, another as a tap on an open one would; then Play.
	void ToGame(int stage, bool tutorial = false)
	{
		ToMap();
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		// Set before Play is pressed: 0 leaves the tutorial pages on, 1 turns them off.
		info.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_TUTORIAL, tutorial ? 0 : 1);
		Type("press GUI_Map_Attend_Frame.Close", "tap GUI_Map_Island#0", "wait 1");
		// Stage 1 has its own button; for any other stage the selected stage is set and the
		// prepare frame loaded directly, even when it is still locked on the map.
		if (stage == 1) Type("tap GUI_Map_Stage#0");
		else { info.selected_stage = stage; SceneMap.Instance.Load_Prepare_Frame(); }
		// Prepare button 1 is Play; 9 seconds let the scene load and the opening pass.
		Type("wait 1", "tap GUI_Map_Prepare_Button#1", "wait 9");
	}

	// A shot as a person aims: at the free cell in sight touching most bubbles of the ready colour,
	// highest first (`miss`: one touching none).
	void Shoot(bool miss)
	{
		Transform st = Object_Starter.Instance.transform;
		// bullets[1] is the bubble ready to fire.
		E_CELL colour = SceneGame.Instance.bullets[1].color;
		// Reused buffers filled by FindCollision and GetAdjancy, which return how many entries
		// they wrote, hence Take(k) and Take(n).
		Object_Ball[] hit = new Object_Ball[32], near = new Object_Ball[7];
		Vector3 aim = Vector3.zero;
		int best = int.MinValue;
		// Rows go one past the last row so cells just under the board count; rows alternate 10 and
		// 9 cells as the grid is offset.
		for (int r = 0; r <= list.row_number + 1; r++)
			for (int c = 0; c < 10 - r % 2; c++)
			{
				Vector3 pos = list.GetBallPos(r, c);
				// n counts occupied neighbours of the cell; k counts bubbles the straight path
				// from the launcher would touch.
				int n = list.GetAdjancy(pos, near), k = list.FindCollision(st.localPosition, pos, 38.5f, hit);
				// Matching neighbours times 100 minus the row, so more matches win and ties go
				// higher: 2 matches in row 5 give 195 and beat 1 match in row 0 at 100. For a miss
				// the weight is 1 only when no neighbour matches.
				int same = near.Take(n).Count(b => b.color == colour), value = (miss ? (same == 0 ? 1 : 0) : same) * 100 - r;
				// Skipped when occupied, when below the ceiling with nothing to stick to, when the
				// path hits a bubble more than 70 from the target, or when it doesn't beat the
				// best so far, so the first of equal cells wins.
				if (list.Balls.ContainsKey(Util.MakeKey(r, c)) || n == 0 && r > 0 || hit.Take(k).Any(b => (b.pos - pos).magnitude > 70) || value <= best) continue;
				best = value;
				aim = pos;
			}
		// The target's offset from the launcher is scaled by its uniform scale into world space,
		// then projected to screen pixels for the drag.
		Vector3 p = Camera_Obj.Instance.cam.WorldToScreenPoint(st.position + (aim - st.localPosition) * st.lossyScale.x);
		// The drag always starts at 320,400; 1.5 s lets the bubble fly and settle.
		Type(string.Format("drag 320 400 {0} {1}", (int)p.x, (int)p.y), "wait 1.5");
	}

	string PlayOut(bool miss = false, int misses = 0)	// all the screens seen
	{
		string seen = "";
		// At most 60 shots; the first misses shots are forced to miss.
		for (int i = 0; i < 60 && state == SceneGame.STATE.PLAYING; i++) { Shoot(miss || i < misses); seen += Type("screen"); }
		// The last 15 s give the result or failure frames time to appear.
		return seen + Type("wait 15", "screen");
	}

	[Fact]
	public void Play_TutorialShootAndWin()
	{
		ToGame(1, true);
		Assert.Contains("GUI_Game_Tutorial_0: desc \"Welcome to the island!\"", Type("screen"));
		int pages = 0;
		// Tutorial pages are closed and counted until the state leaves TUTORIAL.
		for (; state == SceneGame.STATE.TUTORIAL; pages++) Type("press GUI_Game_Tutorial.Close");
		Assert.Equal(new object[] { 7, SceneGame.STATE.READY }, new object[] { pages, state });
		// 1.6 s later READY has turned to GO.
		Type("wait 1.6");
		Assert.Equal(SceneGame.STATE.GO, state);
		E_CELL[] colours = SceneGame.Instance.bullets.Select(b => b.color).ToArray();
		Type("wait 2", "tap GUI_Game_Replace", "wait 1");
		// Replace swaps the two bullets, so their colours come back reversed.
		Assert.Equal(colours.Reverse(), SceneGame.Instance.bullets.Select(b => b.color));
		Type("drag 320 400 100 900", "wait 1.5");	// up to the left
		// The drag leftward gives a negative direction, and one of the 30 bubbles is spent.
		Assert.True(Object_Starter.Instance.Dir.x < 0 && info.game_bullet_remain == 29);

		Assert.Contains("GUI_Game_Result_Frame", PlayOut());
		Assert.Contains("stars[0] [star], stars[1] [star], stars[2] [star]", Type("screen").Split('\n').Single(l => l.Contains("GUI_Game_Result_Frame")));
		DocSaveStageData record;
		Assert.True(info.LoadStageData(1, 1, out record));	// from GAMERESULT's answer
		// The saved record holds the game score with 3 stars, and the coins have reached 1050.
		Assert.Equal(new[] { info.game_score, 3, 1050 }, new[] { record.score, record.stars, info.coin_value });
		// Next returns to the map with the following stage's prepare frame open.
		string map = Type("press GUI_Game_Result_Frame.OnClick_Next", "wait 6", "screen");
		Assert.Contains("GUI_Map_Prepare_Frame: title \"Episode 1-2\"", map);
		Assert.Equal(1.2f, Camera_BG.Instance.orthographicSize);	// back in the island's close-up
		// Closing it shows 3 of the island's 27 stars.
		Assert.Contains("stars_text \"3 / 27\"", Type("tap GUI_Map_Prepare_Button#0", "wait 1", "screen"));
	}

	[Theory]
	[InlineData(2, "Collect")] [InlineData(3, "Score")] [InlineData(4, "Rescue")] [InlineData(5, "Score")] [InlineData(9, "Boss")]
	public void Play_MissionsToTheirEnd(int stage, string mission)
	{
		ToGame(stage);
		string start = Type("screen"), end = PlayOut(false, stage == 9 ? 8 : 0);	// the boss's turns: skill ready, cast
		// The last mission panel line in a dump, for the stage's mission type.
		System.Func<string, string> panel = s => s.Split('\n').Last(l => l.Contains("GUI_Game_Mission_" + mission));
		Assert.NotEqual(panel(start), panel(end));	// it counted
		// Other stages may end won or lost; the boss stage must show STONE, the result and then a
		// boss hp of 0, in that order.
		Assert.Matches(stage == 9 ? "(?s)STONE.*GUI_Game_Result_Frame.*hp 0\n" : "GUI_Game_(Result|Failure)_Frame", end);
	}

	[Fact]
	public void Boss_FogsTheBoard_TelescopeClearsIt()
	{
		ToGame(9);
		string screen = "";
		// Up to 12 misses are fired until the fog sprite shows.
		for (int i = 0; i < 12 && !screen.Contains("[bubble_smog_001]"); i++) { Shoot(true); screen = Type("screen"); }
		Assert.Contains("[bubble_smog_001]", screen);
		// Bottom button 2 with none held opens a purchase; after buying and closing the message, a
		// second press uses the item.
		screen = Type("tap GUI_Game_Bottom_Button#2", "press GUI_Common_Purchase_Frame.Purchase", "wait 1", "press GUI_Common_Message_Frame.Close true", "tap GUI_Game_Bottom_Button#2", "wait 1", "screen");
		Assert.DoesNotContain("[bubble_smog_001]", screen);
	}

	[Fact]
	public void Play_OutOfBubbles()
	{
		ToGame(1);
		// Missing every shot leaves bubbles when shots run out, so the extra-turn offer appears.
		Assert.Contains("GUI_Game_MoreTurn", PlayOut(true));
		Assert.Contains("desc \"Bubbles are left on the board.\"", Type("press GUI_Game_MoreTurn.Close", "wait 6", "screen"));	// declined
		Assert.Contains(prepare, Type("press GUI_Game_Failure_Frame.OnClick_Retry", "wait 3", "screen"));

		Type("tap GUI_Map_Prepare_Button#1", "wait 9");
		PlayOut(true);
		// Buying the extra turn gives 7 bubbles, leaves 500 coins and resumes play.
		Type("press GUI_Game_MoreTurn.PurchaseTurn", "wait 1");
		Assert.Equal(new object[] { 7, 500, SceneGame.STATE.PLAYING }, new object[] { info.game_bullet_remain, info.coin_value, state });
		Assert.Contains("GUI_Game_Failure_Frame", PlayOut(true));	// out again: no second offer
		Type("press GUI_Game_Failure_Frame.OnClick_Close", "wait 3");
		// Closing the failure frame returns to the map.
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}

	[Fact]
	public void Play_PauseConfig()
	{
		ToGame(1);
		// The config opened by the top button pauses, so the drag fires nothing; both sound
		// switches go off.
		Type("tap GUI_Game_Top_Button", "drag 320 400 320 900", "press GUI_Game_Config_Frame.Click_BGM_ON_2_OFF", "press GUI_Game_Config_Frame.Click_SND_ON_2_OFF");
		Assert.Equal(30, info.game_bullet_remain);	// paused: no shot
		Assert.False(SoundMgr.Instance.sounds[0].enabled || SoundMgr.Instance.sounds[1].enabled);
		Type("press GUI_Game_Config_Frame.Click_Continue", "drag 320 400 320 900", "wait 1.5");
		Assert.Equal(29, info.game_bullet_remain);
		// Retry returns to the prepare frame and keeps the config: the two settings sum to 2 after
		// both were switched off.
		Assert.Contains(prepare, Type("tap GUI_Game_Top_Button", "press GUI_Game_Config_Frame.Click_Retry", "wait 3", "screen"));
		Assert.Equal(2, info.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_BGM) + info.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_SOUND));
		Type("tap GUI_Map_Prepare_Button#1", "wait 9", "tap GUI_Game_Top_Button", "press GUI_Game_Config_Frame.Click_Quit", "wait 3");
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}

	[Fact]
	public void Play_ConnectionLost()
	{
		ToGame(1);
		// With the server stopped the end of play cannot be saved, and a retry while it is still
		// stopped fails again.
		fixture.server.Stop();
		try
		{
			Assert.Contains("GUI_Game_ConnectionFail", PlayOut());
			Assert.Contains("GUI_Game_ConnectionFail", Type("press GUI_Game_ConnectionFail.Retry", "wait 3", "screen"));
			// Once restarted, retry gets through; the finally restarts it too if an assertion
			// throws.
			fixture.server.Start(fixture.port);
			Assert.Contains("GUI_Game_Result_Frame", Type("press GUI_Game_ConnectionFail.Retry", "wait 3", "screen"));
		}
		finally { fixture.server.Start(fixture.port); }
	}

	[Fact]
	public void Rules_MatchDropAndScore()
	{
		ToGame(1);
		// The stage's board is emptied and its root shown, so only the bubbles attached below
		// exist.
		list.Clear();
		list.root.gameObject.SetActive(true);
		E_CELL R = E_CELL.RED_EMPTY, Y = E_CELL.YELLOW_EMPTY, B = E_CELL.BLUE_EMPTY;
		list.Attach(R, 0, 0); list.Attach(R, 0, 1); list.Attach(Y, 1, 0); list.Attach(Y, 2, 0); list.Attach(B, 0, 5);
		int score = info.game_score;
		list.Attach(B, 0, 6).Bounce(0, 0, true);	// lands as a shot: two of a colour stay
		Type("wait 3");
		// Six bubbles stay and the score is unchanged.
		Assert.Equal(new[] { 6, score }, new[] { list.Balls.Count, info.game_score });
		list.Attach(R, 0, 2).Bounce(0, 0, true);	// three pop, the two yellows hanging from them drop
		Type("wait 3");
		// Only the two blues at 0,5 and 0,6 remain.
		Assert.Equal(new[] { Util.MakeKey(0, 5), Util.MakeKey(0, 6) }, list.Balls.Keys.OrderBy(k => k));
		// Three pops at 10 each, two drops at 10 each, plus the drop bonus for 2.
		Assert.Equal(new[] { 2, 3 * 10 + 2 * 10 + Util.GetBubbleScore_Drop(2) }, new[] { info.game_drop_total, info.game_score - score });
		// Blues and shots remain, so the game goes on.
		Assert.Equal(NONE, list.CheckEnding());

		Type("drag 320 400 0 368", "wait 2");	// off both walls to the ceiling, where nothing hangs
		// A shot bubble now sits in row 0 left of column 5.
		Assert.Contains(list.Balls.Values, b => b.row == 0 && b.col < 5);
		Assert.Equal(Object_Ball_List.STATE.WAIT, list.State);
	}

	[Fact]
	public void Rules_ArrowChangesWood()
	{
		ToGame(1);
		list.Clear();
		list.root.gameObject.SetActive(true);
		list.Attach(E_CELL.ARROW_DOWN, 0, 9); list.Attach(E_CELL.RED_EMPTY, 1, 8);
		// The wood's position is kept to find the score popup there.
		Vector3 wood = list.Attach(E_CELL.WOOD, 2, 9).pos;
		list.Attach(E_CELL.BOMB, 0, 8).Bounce(0, 0, true);	// lands as a shot: the arrow beside it pops, its sweep down meets the wood
		Type("run 1");
		Assert.Contains(Root.Instance.pool_obj.GetComponentsInChildren<Object_Score>(), o => o.gameObject.activeSelf && o.transform.localPosition == wood);	// the change's score, where the wood is
	}

	[Fact]
	public void Rules_MissionEnds()
	{
		ToGame(1);
		// The stage's bundle info is changed in place so each mission type is judged against the
		// same state.
		DocBundleInfo bundle = list.game.info;
		E_GROUP[] groups = { E_GROUP.ALL_CLEAR, E_GROUP.COLLECT, E_GROUP.RESCUE, E_GROUP.DROP, E_GROUP.SCORE };
		// Sets each mission group in turn and compares CheckEnding's results in the order of
		// groups.
		void Expect(params GAME_RESULT[] r) => Assert.Equal(r, groups.Select(g => { bundle.bundle_group = g; return list.CheckEnding(); }));
		// Collect needs 5, the score 300, with one collect target left.
		bundle.collect_count_1 = 5; bundle.score_limit = 300; info.game_collect_remain[0] = 1;
		Expect(NONE, NONE, NONE, NONE, NONE);	// bubbles and shots left
		info.game_bullet_remain = 0;
		Expect(FAIL_BUBBLE, FAIL_BUBBLE, FAIL_BUBBLE, FAIL_BUBBLE, FAIL_BUBBLE);
		info.game_bullet_remain = 5; info.game_drop_total = 5; info.game_score = 300; info.game_collect_remain[0] = 0;
		// The board still has bubbles, so ALL_CLEAR stays NONE while the others are met.
		Expect(NONE, SUCCESS, SUCCESS, SUCCESS, SUCCESS);	// each mission done
		bundle.boss_enable = true; info.game_boss_hp_active = 0;
		// A boss at hp 0 makes every type succeed, ALL_CLEAR included.
		Expect(SUCCESS, SUCCESS, SUCCESS, SUCCESS, SUCCESS);
		bundle.boss_enable = false; info.game_drop_total = 0; info.game_score = 0; info.game_collect_remain[0] = 1;
		list.Clear();
		list.UpdateColorCount();
		// With the board emptied and colour counts refreshed, ALL_CLEAR succeeds, rescue stays
		// NONE and unmet targets fail.
		Expect(SUCCESS, FAIL_MISSION, NONE, FAIL_MISSION, FAIL_MISSION);	// a cleared board
		bundle.boss_enable = true; info.game_boss_hp_active = 3;
		// A boss with hp left fails even a cleared board.
		Expect(FAIL_MISSION, FAIL_MISSION, FAIL_MISSION, FAIL_MISSION, FAIL_MISSION);
	}
}
