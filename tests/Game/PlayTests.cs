using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PlayTests : GameRun
{
	readonly ITestOutputHelper log;
	public PlayTests(ServerFixture fixture, ITestOutputHelper log) : base(fixture) { this.log = log; }

	void ToGame(int stage)
	{
		Type("wait 2");
		Root.Instance.SetState(ROOT_STATE.INTRO_LOAD);
		Type("wait 1");
		WebManager.Instance.Request_Version(Raldevex.E_SNS.GUEST);
		Type("wait 3");
		WebManager.Instance.Request_Play(1, stage);
		Type("wait 1");
		Information.Instance.map_action = MAP_ACTION.NONE;
		GUI_Common_Loading.Instance.FadeIn();
		Root.Instance.SetState(ROOT_STATE.GAME_LOAD, 0.5f);
		Type("wait 1");
	}

	// One shot as a person aims it: at the lowest bubble of the ready colour that nothing hangs under
	// (any lowest bubble when none), dragged from the starter's side of the board.
	string Shoot()
	{
		var list = Object_Ball_List.Instance;
		var open = list.Balls.Values.Where(b => b.is_hanging && !list.Balls.ContainsKey(Util.MakeKey(b.row + 1, b.col)) && !list.Balls.ContainsKey(Util.MakeKey(b.row + 1, b.row % 2 == 0 ? b.col - 1 : b.col + 1))).ToList();
		Raldevex.E_CELL c = SceneGame.Instance.bullets[1].color;
		var ball = open.Where(b => b.color == c).OrderByDescending(b => b.row).FirstOrDefault() ?? open.OrderByDescending(b => b.row).First();
		Vector3 p = Camera_Obj.Instance.cam.WorldToScreenPoint(ball.transform.position);
		string o = Type(string.Format("drag 320 300 {0} {1}", (int)p.x, (int)p.y - 20)) + " starter " + Object_Starter.Instance.transform.localPosition + " " + Camera_Obj.Instance.cam.WorldToScreenPoint(Object_Starter.Instance.transform.position) + " dir " + Object_Starter.Instance.Dir + " target " + ball.pos + "\n";
		for (int i = 0; i < 20; i++) { Type("run 1"); o += string.Join(" ", Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Object_Bullet>()).Where(b => b.State == Object_Bullet.STATE.FLYING).Select(b => b.transform.localPosition.ToString())) + "|"; }
		return o;
	}

	[Fact]
	public void Explore()
	{
		ToMap();
		while (!Type("press GUI_Map_Event_Full.OnClose").Contains("nothing active")) Type("wait 1");
		log.WriteLine(Type("press GUI_Map_Attend_Frame.Close", "tap GUI_Map_Island#0", "wait 1", "tap GUI_Map_Stage#0", "wait 1", "screen", "tap GUI_Map_Prepare_Button#1", "wait 3", "screen"));
		log.WriteLine(Root.Instance.State.ToString());
	}
}
