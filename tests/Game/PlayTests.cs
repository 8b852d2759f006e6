using System.Linq;
using Raldevex;
using UnityEngine;
using Xunit;

public class PlayTests : GameRun
{
	public PlayTests(ServerFixture fixture) : base(fixture) { }

	Object_Ball_List list { get { return Object_Ball_List.Instance; } }
	Information info { get { return Information.Instance; } }
	SceneGame.STATE state { get { return SceneGame.Instance.State; } }

	// From the map: stage 1 by its button, another as a tap on an open one would; Play on the prepare frame.
	void ToGame(int stage, bool tutorial = false)
	{
		ToMap();
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		info.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_TUTORIAL, tutorial ? 0 : 1);
		Type("press GUI_Map_Attend_Frame.Close", "tap GUI_Map_Island#0", "wait 1");
		if (stage == 1) Type("tap GUI_Map_Stage#0");
		else { info.selected_stage = stage; SceneMap.Instance.Load_Prepare_Frame(); }
		Type("wait 1", "tap GUI_Map_Prepare_Button#1", "wait 3");
		Assert.Equal(ROOT_STATE.GAME_PLAY, Root.Instance.State);
	}

	// One shot as a person aims it: at the free cell in sight touching most bubbles of a bullet's colour
	// (the waiting one after a swap), the highest first; `miss`: one touching none of the ready colour.
	void Shoot(bool miss = false)
	{
		Transform starter = Object_Starter.Instance.transform;
		Object_Bullet[] bullets = SceneGame.Instance.bullets;
		Object_Ball[] hit = new Object_Ball[32], near = new Object_Ball[7];
		Vector3 aim = Vector3.zero;
		int best = int.MinValue, swap = 0;
		for (int r = 0; r <= list.row_number + 1; r++)
			for (int c = 0; c < 10 - r % 2; c++)
			{
				Vector3 pos = list.GetBallPos(r, c);
				int n = list.GetAdjancy(pos, near), k = list.FindCollision(starter.localPosition, pos, 38.5f, hit);
				if (list.Balls.ContainsKey(Util.MakeKey(r, c)) || n == 0 && r > 0 || hit.Take(k).Any(b => (b.pos - pos).magnitude > 70)) continue;
				for (int i = 0; i < 2; i++)
				{
					int same = bullets[1 - i] == null ? -9 : near.Take(n).Count(b => b.color == bullets[1 - i].color);
					int value = (miss ? (same == 0 ? 1 : 0) : same) * 100 - r - i * 50;
					if (value > best) { best = value; aim = pos; swap = i; }
				}
			}
		if (swap == 1) Type("tap GUI_Game_Replace", "wait 0.5");
		Vector3 p = Camera_Obj.Instance.cam.WorldToScreenPoint(starter.position + (aim - starter.localPosition) * starter.lossyScale.x);
		Type(string.Format("drag 320 400 {0} {1}", (int)p.x, (int)p.y), "wait 1.5");
	}

	string PlayOut(bool miss = false, int misses = 0)
	{
		string seen = "";
		for (int i = 0; i < 60 && state == SceneGame.STATE.PLAYING; i++) { Shoot(miss || i < misses); seen += Type("screen"); }
		return seen;
	}

	[Fact]
	public void Play_TutorialShootAndWin()
	{
		ToGame(1, true);
		Assert.Contains("GUI_Game_Tutorial_0: desc \"Welcome to the island!\"", Type("wait 2", "screen"));
		int pages = 0;
		for (; state == SceneGame.STATE.TUTORIAL; pages++) Type("press GUI_Game_Tutorial.Close");
		Assert.Equal(new object[] { 7, SceneGame.STATE.READY }, new object[] { pages, state });
		Type("wait 1.6");
		Assert.Equal(SceneGame.STATE.GO, state);
		E_CELL[] colours = SceneGame.Instance.bullets.Select(b => b.color).ToArray();
		Type("wait 2", "tap GUI_Game_Replace", "wait 1");
		Assert.Equal(colours.Reverse(), SceneGame.Instance.bullets.Select(b => b.color));
		Type("drag 320 400 100 900", "wait 1.5");	// up and to the left
		Assert.True(Object_Starter.Instance.Dir.x < 0 && Object_Starter.Instance.Dir.y > 0 && info.game_bullet_remain == 29);

		PlayOut();
		Assert.Contains("GUI_Game_Result_Frame", Type("wait 15", "screen"));
		DocSaveStageData record;
		Assert.True(info.LoadStageData(1, 1, out record));	// from GAMERESULT's answer
		Assert.Equal(new[] { info.game_score, 3, 1050 }, new[] { record.score, record.stars, info.coin_value });
		string map = Type("press GUI_Game_Result_Frame.OnClick_Next", "wait 6", "screen");
		Assert.Contains("star_count \"3 / 27\"", map);
		Assert.Contains("GUI_Map_Prepare_Frame: title \"Episode 1-2\"", map);
	}

	[Theory]
	[InlineData(2, "Collect")] [InlineData(3, "Score")] [InlineData(4, "Rescue")] [InlineData(5, "Score")] [InlineData(9, "Boss")]
	public void Play_MissionsToTheirEnd(int stage, string mission)
	{
		ToGame(stage);
		string start = Type("wait 6", "screen");
		string seen = PlayOut(false, stage == 9 ? 8 : 0);	// misses first: the boss readies and casts its skill
		string end = Type("wait 15", "screen");
		System.Func<string, string> panel = s => s.Split('\n').First(l => l.Contains("GUI_Game_Mission_" + mission));
		Assert.NotEqual(panel(start), panel(end));	// it counted
		Assert.Matches(stage == 9 ? "GUI_Game_Result_Frame" : "GUI_Game_(Result|Failure)_Frame", end);
		Assert.True(stage != 9 || seen.Contains("STONE") && end.Contains("hp 0"));
	}

	[Fact]
	public void Play_OutOfBubbles()
	{
		ToGame(1);
		Type("wait 6");
		PlayOut(true);
		Assert.Contains("GUI_Game_MoreTurn", Type("wait 4", "screen"));
		string failed = Type("press GUI_Game_MoreTurn.Close", "wait 6", "screen");	// declined
		Assert.Contains("desc \"Bubbles are left on the board.\"", failed);
		Assert.Contains("GUI_Map_Prepare_Frame: title \"Episode 1-1\"", Type("press GUI_Game_Failure_Frame.OnClick_Retry", "wait 3", "screen"));

		Type("tap GUI_Map_Prepare_Button#1", "wait 9");
		PlayOut(true);
		Type("wait 4", "press GUI_Game_MoreTurn.PurchaseTurn", "wait 1");	// PURCHASE_TURN
		Assert.Equal(new object[] { 7, 500, SceneGame.STATE.PLAYING }, new object[] { info.game_bullet_remain, info.coin_value, state });
		string dbg = PlayOut(true);	// out again: no second offer
		string scr = Type("wait 6", "screen"); System.Console.WriteLine("XX" + dbg + scr);
		Assert.Contains("GUI_Game_Failure_Frame", scr);
		Type("press GUI_Game_Failure_Frame.OnClick_Close", "wait 3");
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}

	[Fact]
	public void Play_PauseConfig()
	{
		ToGame(1);
		Type("wait 6", "tap GUI_Game_Top_Button", "drag 320 400 320 900");
		Assert.True(GUI_Game_Config_Frame.Instance != null && info.game_bullet_remain == 30);	// paused: no shot
		Type("press GUI_Game_Config_Frame.Click_BGM_ON_2_OFF", "press GUI_Game_Config_Frame.Click_SND_ON_2_OFF");
		Assert.False(SoundMgr.Instance.sounds[0].enabled || SoundMgr.Instance.sounds[1].enabled);
		Type("press GUI_Game_Config_Frame.Click_Continue", "drag 320 400 320 900", "wait 1.5");
		Assert.Equal(29, info.game_bullet_remain);
		string map = Type("tap GUI_Game_Top_Button", "press GUI_Game_Config_Frame.Click_Retry", "wait 3", "screen");
		Assert.Contains("GUI_Map_Prepare_Frame: title \"Episode 1-1\"", map);
		Assert.Equal(new[] { 1, 1 }, new[] { info.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_BGM), info.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_SOUND) });
		Type("tap GUI_Map_Prepare_Button#1", "wait 9", "tap GUI_Game_Top_Button", "press GUI_Game_Config_Frame.Click_Quit", "wait 3");
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
	}

	[Fact]
	public void Play_ConnectionLost()
	{
		ToGame(1);
		Type("wait 6");
		fixture.server.Stop();
		try
		{
			PlayOut();
			Assert.Contains("GUI_Game_ConnectionFail", Type("wait 15", "screen"));
			Assert.Contains("GUI_Game_ConnectionFail", Type("press GUI_Game_ConnectionFail.Retry", "wait 3", "screen"));
			fixture.server.Start(fixture.port);
			Assert.Contains("GUI_Game_Result_Frame", Type("press GUI_Game_ConnectionFail.Retry", "wait 3", "screen"));
		}
		finally { fixture.server.Start(fixture.port); }
	}

	// A bubble landing as a shot does: it settles, then matches, drops and scores.
	void Land(E_CELL c, int row, int col)
	{
		list.Attach(c, row, col).Bounce(0, 0, true);
		Type("wait 3");
	}

	[Fact]
	public void Rules_MatchDropAndScore()
	{
		ToGame(1);
		Type("wait 6");
		list.Clear();
		list.root.gameObject.SetActive(true);
		E_CELL R = E_CELL.RED_EMPTY, Y = E_CELL.YELLOW_EMPTY, B = E_CELL.BLUE_EMPTY;
		list.Attach(R, 0, 0); list.Attach(R, 0, 1); list.Attach(Y, 1, 0); list.Attach(Y, 2, 0); list.Attach(B, 0, 5);
		int score = info.game_score;

		Land(B, 0, 6);	// two of a colour stay
		Assert.Equal(new[] { 6, score }, new[] { list.Balls.Count, info.game_score });
		Land(R, 0, 2);	// three pop, the two yellows hanging from them drop
		Assert.Equal(new[] { Util.MakeKey(0, 5), Util.MakeKey(0, 6) }, list.Balls.Keys.OrderBy(k => k));
		Assert.Equal(2, info.game_drop_total);
		Assert.Equal(3 * 10 + 2 * 10 + Util.GetBubbleScore_Drop(2), info.game_score - score);
		Assert.Equal(GAME_RESULT.NONE, list.CheckEnding());

		Type("drag 320 400 0 368", "wait 2");	// off both walls to the ceiling, where nothing hangs
		Assert.Contains(list.Balls.Values, b => b.row == 0 && b.col < 5);
		Assert.Equal(Object_Ball_List.STATE.WAIT, list.State);
	}

	[Fact]
	public void Rules_MissionEnds()
	{
		ToGame(1);
		Type("wait 6");
		DocBundleInfo bundle = list.game.info;
		System.Func<E_GROUP, GAME_RESULT> end = g => { bundle.bundle_group = g; return list.CheckEnding(); };
		E_GROUP[] groups = { E_GROUP.ALL_CLEAR, E_GROUP.COLLECT, E_GROUP.RESCUE, E_GROUP.DROP, E_GROUP.SCORE };
		bundle.collect_count_1 = 5; bundle.score_limit = 300;
		info.game_collect_remain[0] = 1; info.game_collect_remain[1] = 0;

		// Bubbles and shots left: the mission decides; out of shots, a mission not done fails.
		Assert.All(groups, g => Assert.Equal(GAME_RESULT.NONE, end(g)));
		info.game_bullet_remain = 0;
		Assert.All(groups, g => Assert.Equal(GAME_RESULT.FAIL_BUBBLE, end(g)));
		info.game_bullet_remain = 5; info.game_drop_total = 5; info.game_score = 300; info.game_collect_remain[0] = 0;
		Assert.All(groups.Skip(1), g => Assert.Equal(GAME_RESULT.SUCCESS, end(g)));
		bundle.boss_enable = true; info.game_boss_hp_active = 0;
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.DROP));

		// A cleared board wins all clear; the others (and the boss with HP left) fail.
		bundle.boss_enable = false; info.game_drop_total = 0; info.game_score = 0; info.game_collect_remain[0] = 1;
		list.Clear();
		list.UpdateColorCount();
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.ALL_CLEAR));
		Assert.All(new[] { E_GROUP.COLLECT, E_GROUP.DROP, E_GROUP.SCORE }, g => Assert.Equal(GAME_RESULT.FAIL_MISSION, end(g)));
		bundle.boss_enable = true; info.game_boss_hp_active = 3;
		Assert.Equal(GAME_RESULT.FAIL_MISSION, end(E_GROUP.DROP));
	}
}
