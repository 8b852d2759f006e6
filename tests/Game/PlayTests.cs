using System.IO;
using System.Linq;
using Raldevex;
using UnityEngine;
using Xunit;

public class PlayTests : GameRun
{
	public PlayTests(ServerFixture fixture) : base(fixture) { }

	Object_Ball_List list { get { return Object_Ball_List.Instance; } }
	Information info { get { return Information.Instance; } }

	// From the map: stage 1 by its button, another stage as a tap on it opens it; the prepare frame's Play.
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

	// One shot as a person aims it: at the free cell in sight that touches most bubbles of a bullet's
	// colour (the waiting one after a swap), the highest first; `miss`: one that touches none.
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

	void PlayOut(bool miss = false)
	{
		for (int i = 0; i < 60 && SceneGame.Instance.State == SceneGame.STATE.PLAYING; i++) Shoot(miss);
	}

	// A bubble landing as a shot does: it settles, then matches, drops and scores.
	void Land(E_CELL c, int row, int col)
	{
		list.Attach(c, row, col).Bounce(0, 0, true);
		Type("wait 3");
	}

	[Fact]
	public void Play_TutorialShootAndWin()
	{
		ToGame(1, true);
		Assert.Contains("GUI_Game_Tutorial_0: desc \"Welcome to the island!\"", Type("wait 2", "screen"));
		int pages = 0;
		for (; SceneGame.Instance.State == SceneGame.STATE.TUTORIAL; pages++) Type("press GUI_Game_Tutorial.Close");
		Assert.Equal(7, pages);
		Assert.Equal(SceneGame.STATE.READY, SceneGame.Instance.State);
		Type("wait 1.6");
		Assert.Equal(SceneGame.STATE.GO, SceneGame.Instance.State);
		Type("wait 2");
		E_CELL[] colours = SceneGame.Instance.bullets.Select(b => b.color).ToArray();
		Type("tap GUI_Game_Replace", "wait 1");
		Assert.Equal(colours.Reverse(), SceneGame.Instance.bullets.Select(b => b.color));
		Type("drag 320 400 100 900", "wait 1.5");	// up and to the left
		Assert.True(Object_Starter.Instance.Dir.x < 0 && Object_Starter.Instance.Dir.y > 0);
		Assert.Equal(29, info.game_bullet_remain);

		PlayOut();
		Assert.Contains("GUI_Game_Result_Frame", Type("wait 15", "screen"));
		DocSaveStageData record;
		Assert.True(info.LoadStageData(1, 1, out record));	// as GAMERESULT's answer has it
		Assert.Equal(new[] { info.game_score, 3 }, new[] { record.score, record.stars });
		Assert.Equal(1050, info.coin_value);
		Type("press GUI_Game_Result_Frame.OnClick_Next", "wait 4");
		Assert.Equal(ROOT_STATE.MAP_PLAY, Root.Instance.State);
		Assert.Equal(2, info.selected_stage);
		Assert.Contains("star_count \"3 / 27\"", Type("screen"));
	}

	[Theory]
	[InlineData(2, "Collect")] [InlineData(3, "Score")] [InlineData(4, "Rescue")] [InlineData(5, "Score")] [InlineData(9, "Boss")]
	public void Play_MissionsToTheirEnd(int stage, string mission)
	{
		ToGame(stage);
		string start = Type("wait 6", "screen"), seen = "";
		for (int i = 0; i < 60 && SceneGame.Instance.State == SceneGame.STATE.PLAYING; i++)
		{
			Shoot(stage == 9 && i < 8);	// a few misses first: the boss readies and casts its skill
			seen += Type("screen");
		}
		string end = Type("wait 15", "screen");
		System.Func<string, string> panel = screen => screen.Split('\n').First(l => l.Contains("GUI_Game_Mission_" + mission));
		Assert.NotEqual(panel(start), panel(end));	// it counted
		Assert.Matches(stage == 9 ? "GUI_Game_Result_Frame" : "GUI_Game_(Result|Failure)_Frame", end);
		if (stage == 9) Assert.Contains("STONE", seen);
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
		Assert.Equal(6, list.Balls.Count);
		Assert.Equal(score, info.game_score);

		Land(R, 0, 2);	// three pop, the two yellows hanging from them drop
		Assert.Equal(new[] { Util.MakeKey(0, 5), Util.MakeKey(0, 6) }, list.Balls.Keys.OrderBy(k => k));
		Assert.Equal(2, info.game_drop_total);
		Assert.Equal(3 * 10 + 2 * 10 + Util.GetBubbleScore_Drop(2), info.game_score - score);
		Assert.Equal(GAME_RESULT.NONE, list.CheckEnding());
	}

	[Fact]
	public void Rules_MissionEnds()
	{
		ToGame(1);
		Type("wait 6");
		DocBundleInfo bundle = list.game.info;
		System.Func<E_GROUP, GAME_RESULT> end = g => { bundle.bundle_group = g; return list.CheckEnding(); };
		bundle.collect_count_1 = 5; bundle.score_limit = 300;
		info.game_collect_remain[0] = 1; info.game_collect_remain[1] = 0;

		// Bubbles and shots left: only a mission already done ends it.
		Assert.Equal(GAME_RESULT.NONE, end(E_GROUP.ALL_CLEAR));
		Assert.Equal(GAME_RESULT.NONE, end(E_GROUP.COLLECT));
		Assert.Equal(GAME_RESULT.NONE, end(E_GROUP.RESCUE));
		Assert.Equal(GAME_RESULT.NONE, end(E_GROUP.DROP));
		Assert.Equal(GAME_RESULT.NONE, end(E_GROUP.SCORE));
		info.game_drop_total = 5; info.game_score = 300; info.game_collect_remain[0] = 0;
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.DROP));
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.SCORE));
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.COLLECT));
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.RESCUE));
		bundle.boss_enable = true; info.game_boss_hp_active = 0;
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.DROP));

		// Out of shots with the mission undone; then a cleared board.
		bundle.boss_enable = false; info.game_drop_total = 0; info.game_score = 0; info.game_collect_remain[0] = 1; info.game_bullet_remain = 0;
		foreach (E_GROUP g in new[] { E_GROUP.ALL_CLEAR, E_GROUP.COLLECT, E_GROUP.RESCUE, E_GROUP.DROP, E_GROUP.SCORE })
			Assert.Equal(GAME_RESULT.FAIL_BUBBLE, end(g));
		info.game_bullet_remain = 5;
		list.Clear();
		list.UpdateColorCount();
		Assert.Equal(GAME_RESULT.SUCCESS, end(E_GROUP.ALL_CLEAR));
		Assert.Equal(GAME_RESULT.FAIL_MISSION, end(E_GROUP.COLLECT));
		Assert.Equal(GAME_RESULT.FAIL_MISSION, end(E_GROUP.DROP));
		Assert.Equal(GAME_RESULT.FAIL_MISSION, end(E_GROUP.SCORE));
		bundle.boss_enable = true; info.game_boss_hp_active = 3;
		Assert.Equal(GAME_RESULT.FAIL_MISSION, end(E_GROUP.DROP));
	}
}
