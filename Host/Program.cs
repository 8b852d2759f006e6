// The start: Unity's part and no more. It names the game's scenes and the objects each scene holds,
// gives the few values a scene sets on its objects, loads Splash and runs frames at a fixed step,
// turning typed commands (one a line on standard input) into taps, drags, button presses, typing and
// the back key; `screen` prints what a person would see. Type `help` for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Raldevex;
using UnityEngine;

/// <summary>
/// Main calls Start once before it reads any command, and then sends each line through Execute.
/// Frames is the only place that advances Engine, and s_scene is the only state kept from one frame
/// to the next.
/// </summary>
public static class Program
{
	/// <summary>
	/// wait turns seconds into frames by dividing by this step, so wait 1 gives ceil(30 - 0.001) =
	/// 30 frames.
	/// </summary>
	const float Step = 1f / 30f;	// one frame
	/// <summary>
	/// Only commands that break out of Command's switch get these frames. help, run, wait, screen
	/// and quit return early, and so does a tap, press or type whose target was not found.
	/// </summary>
	const int Settle = 5;			// frames run after each command so that its effects show

	// Each scene: the object at its root first, then the other objects the scene holds.
	static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]> {
		{ "Splash", new[] { typeof(SceneSplash), typeof(GUI_Splash_Frame) } },
		{ "Cinema", new[] { typeof(SceneCinema), typeof(GUI_Cinema_Frame) } },
		{ "Intro", new[] { typeof(SceneIntro), typeof(GUI_Intro_BG) } },
		{ "Map", new[] { typeof(SceneMap), typeof(Camera_BG), typeof(Camera_GUI), typeof(GUI_Map_BG), typeof(GUI_Map_Stages),
			typeof(GUI_Map_Stage_UserIcon), typeof(GUI_Map_Episode_UserIcon), typeof(GUI_Map_Bottom_Frame),
			typeof(GUI_Map_Banana_Frame), typeof(GUI_Map_Coin_Frame), typeof(GUI_Map_Weekly_Button) } },
		{ "Game", new[] { typeof(SceneGame), typeof(Camera_BG), typeof(Camera_Obj), typeof(GUI_Game_BG), typeof(Object_Ball_List),
			typeof(Object_Starter), typeof(Object_Boy), typeof(Object_Girl), typeof(Object_Halmang), typeof(GUI_Game_Top_Frame),
			typeof(GUI_Game_Top_Button), typeof(GUI_Game_Bottom_Frame), typeof(GUI_Game_Replace), typeof(GUI_Game_Signal),
			typeof(GUI_Game_Mission_Boss), typeof(GUI_Game_Mission_Clear), typeof(GUI_Game_Mission_Collect),
			typeof(GUI_Game_Mission_Rescue), typeof(GUI_Game_Mission_Score), typeof(GUI_Game_DropBonus) } },
	};

	// What the scenes and prefabs set on their objects in the editor: an array's length (from the
	// indexes the scripts use), a plain value, null for a field left empty, a Type for the object a
	// field holds (a prefab_ field whose name names no class); "Class.field[i].member" is a member of
	// the array's element i (the buttons' indexes; "[]": of every element), "Class.field.member" one of
	// the field's object or its transform (collider sizes, positions; "Class.localPosition": a scene
	// object's own); "Class.field[i].parent" = "other[j]" puts it under another field's object,
	// "Class.field.before" = true before its owner (so it wakes first); a key may start with the path
	// the object is made under (the cinema's chained slides). "Class.clip" -> "method": the animation
	// event at that clip's end ("clip" for the default clip).
	static readonly Dictionary<string, object> Values = new Dictionary<string, object> {
		{ "GUI_Splash_Frame.items", 2 },
		{ "SceneIntro.buttons", 3 }, { "SceneIntro.buttons[1].index", 1 }, { "SceneIntro.buttons[2].index", 2 },
		{ "SceneIntro.buttons[0].button_text.text", "Kakao" }, { "SceneIntro.buttons[2].button_text.text", "Guest" },
		{ "GUI_Intro_License.check_mark", 2 }, { "GUI_Intro_License.check_mark[0].enabled", false }, { "GUI_Intro_License.check_mark[1].enabled", false },
		{ "GUI_Intro_License.check_mark[].spriteName", "check" },
		{ "SoundMgr.sounds", (int)SOUND.MAX_COUNT },
		{ "GUI_Common_Message_Frame.buttons", 2 }, { "GUI_Common_Message_Frame.buttons[1].index", 1 },
		{ "GUI_Common_Message_Frame.buttons[0].localPosition", new Vector3(230, 160, 0) }, { "GUI_Common_Message_Frame.buttons[1].localPosition", new Vector3(0, -140, 0) },
		{ "GUI_Common_Message_Frame.prefab_root", typeof(GUI_Common_Message_Frame) },
		{ "Root.prefab_object_block", typeof(Object_Missile_Block) }, { "Root.prefab_object_missile_shield", typeof(Object_Missile_Shield) },
		{ "Object_Score.anim_object_score", "OnStop" },
		{ "GUI_Common_Confirm.button_texts", 2 }, { "GUI_Common_NeedCoin_Frame.button_text", 2 },
		{ "GUI_Common_Purchase_Frame.icons", 1 }, { "GUI_Common_Purchase_Frame.count_base", 1 }, { "GUI_Common_Purchase_Frame.prices", 1 },
		{ "GUI_Common_CoinShop_Item.roots", 2 }, { "GUI_Common_CoinShop_Item.text_coin", 1 },
		{ "GUI_Common_Ranking_Item.icon_outlet", 2 }, { "GUI_Common_Ranking_Item.banana.spriteName", "ranking_banana_001" },
		{ "Camera_BG.cam", 2 }, { "Camera_GUI.cams", 1 },
		{ "GUI_Map_Bottom_Frame.buttons", 4 }, { "GUI_Map_Bottom_Frame.colids", 1 },
		{ "GUI_Map_Bottom_Frame.buttons[1].index", 1 }, { "GUI_Map_Bottom_Frame.buttons[2].index", 2 }, { "GUI_Map_Bottom_Frame.buttons[3].index", 3 },
		{ "GUI_Map_Bottom_Frame.buttons[0].localPosition", new Vector3(-240, 0, 0) }, { "GUI_Map_Bottom_Frame.buttons[1].localPosition", new Vector3(-80, 0, 0) },
		{ "GUI_Map_Bottom_Frame.buttons[2].localPosition", new Vector3(80, 0, 0) }, { "GUI_Map_Bottom_Frame.buttons[3].localPosition", new Vector3(240, 0, 0) },
		{ "GUI_Map_Bottom_Frame.colids[0].size", new Vector2(640, 120) },
		{ "GUI_Map_Banana_Frame.energy", 7 }, { "GUI_Map_Banana_Frame.sprites", 2 },
		{ "GUI_Map_Island.title", 1 }, { "GUI_Map_Stages.title_text", 1 }, { "GUI_Map_Stages.effects", 2 }, { "GUI_Map_Stage.stars", 3 },
		{ "GUI_Map_Prepare_Frame.buttons", 2 }, { "GUI_Map_Prepare_Frame.buttons[1].index", 1 }, { "GUI_Map_Prepare_Frame.buttons.before", true },
		{ "GUI_Map_Prepare_Frame.buttons[0].localPosition", new Vector3(250, 380, 0) }, { "GUI_Map_Prepare_Frame.buttons[1].localPosition", new Vector3(0, -380, 0) },
		{ "GUI_Map_Prepare_Frame.item_buttons", 4 }, { "GUI_Map_Prepare_Frame.item_buttons[1].index", 1 },
		{ "GUI_Map_Prepare_Frame.item_buttons[2].index", 2 }, { "GUI_Map_Prepare_Frame.item_buttons[3].index", 3 },
		{ "GUI_Map_Prepare_Frame.prices", 4 }, { "GUI_Map_Prepare_Frame.price_icons", 4 }, { "GUI_Map_Prepare_Frame.stars", 3 },
		{ "GUI_Map_Prepare_Item_Button.frame", 2 },
		{ "GUI_Map_Mail_Item.buttons", 3 }, { "GUI_Map_Mail_Item.button_text", 3 }, { "GUI_Map_Mail_Item.button_text[0].parent", "buttons[0]" },
		{ "GUI_Map_Mail_Item.button_text[1].parent", "buttons[1]" }, { "GUI_Map_Mail_Item.button_text[2].parent", "buttons[2]" },
		{ "GUI_Map_Friend_Item.button_text.parent", "root_enable" }, { "GUI_Map_Friend_Item.remain_time.parent", "root_disable" },
		{ "GUI_Map_Island.star_count.parent", "stars" }, { "GUI_Map_Island.friend_count.parent", "friend_icon" },
		{ "GUI_Map_Stages.title_text[0].parent", "title" }, { "GUI_Map_Stages.stars_text.parent", "stars" },
		{ "GUI_Common_Localized_Frame.textures", 2 },
		{ "GUI_Map_Invite_Frame.invite_times", 4 }, { "GUI_Map_Invite_Frame.covers", 4 }, { "GUI_Map_Invite_Item.button_sprites", 2 },
		{ "GUI_Map_Config_Frame.items", 8 }, { "GUI_Map_Config_Frame.items[1].option", 1 }, { "GUI_Map_Config_Frame.items[2].option", 2 },
		{ "GUI_Map_Config_Frame.items[3].option", 3 }, { "GUI_Map_Config_Frame.items[4].option", 4 }, { "GUI_Map_Config_Frame.items[5].option", 5 },
		{ "GUI_Map_Config_Frame.items[6].option", 6 }, { "GUI_Map_Config_Frame.items[7].option", 7 },
		{ "GUI_Map_Config_Frame.text_logout", 1 }, { "GUI_Map_Config_Item.buttons", 2 }, { "GUI_Map_Config_Item.buttons_text", 2 },
		{ "GUI_Map_Config_Item.buttons_text[0].parent", "buttons[0]" }, { "GUI_Map_Config_Item.buttons_text[1].parent", "buttons[1]" },
		{ "GUI_Map_Weekly_Rank_Frame.desc_texts", 2 }, { "GUI_Map_Weekly_Rank_Frame.button_texts", 4 },
		{ "GUI_Map_Weekly_Last_Frame.desc_texts", 2 }, { "GUI_Map_Weekly_Last_Frame.button_text", 2 },
		{ "GUI_Map_Stage.normal", typeof(UISprite) }, { "GUI_Map_Stage.normal.spriteName", "stage_open" }, { "GUI_Map_Stage.locked", typeof(UISprite) },
		{ "GUI_Map_Stage.locked.spriteName", "stage_locked" }, { "GUI_Map_Stage.cleared", typeof(UISprite) }, { "GUI_Map_Stage.cleared.spriteName", "stage_boss" },
		{ "GUI_Map_Stage.stars[0].spriteName", "star" }, { "GUI_Map_Stage.stars[1].spriteName", "star" }, { "GUI_Map_Stage.stars[2].spriteName", "star" },
		{ "GUI_Map_Prepare_Frame.stars[0].spriteName", "star" }, { "GUI_Map_Prepare_Frame.stars[1].spriteName", "star" }, { "GUI_Map_Prepare_Frame.stars[2].spriteName", "star" },
		{ "GUI_Map_Banana_Frame.energy[0].spriteName", "banana" }, { "GUI_Map_Banana_Frame.energy[1].spriteName", "banana" }, { "GUI_Map_Banana_Frame.energy[2].spriteName", "banana" },
		{ "GUI_Map_Banana_Frame.energy[3].spriteName", "banana" }, { "GUI_Map_Banana_Frame.energy[4].spriteName", "banana" }, { "GUI_Map_Banana_Frame.energy[5].spriteName", "banana" },
		{ "GUI_Map_Banana_Frame.energy[6].spriteName", "banana" },
		{ "GUI_Map_Island.colid.radius", 120f }, { "GUI_Map_Stage.colid.size", new Vector2(120, 120) },
		{ "GUI_Map_Stages.root", typeof(GUI_Map_Stage_Animation) }, { "GUI_Map_Stage_Animation.anim_map_stage_open", "_Animation_Opened" },
		{ "GUI_Map_Stages.root.children[0].localPosition", new Vector3(-180, 250, 0) }, { "GUI_Map_Stages.root.children[1].localPosition", new Vector3(0, 250, 0) },
		{ "GUI_Map_Stages.root.children[2].localPosition", new Vector3(180, 250, 0) }, { "GUI_Map_Stages.root.children[3].localPosition", new Vector3(180, 50, 0) },
		{ "GUI_Map_Stages.root.children[4].localPosition", new Vector3(0, 50, 0) }, { "GUI_Map_Stages.root.children[5].localPosition", new Vector3(-180, 50, 0) },
		{ "GUI_Map_Stages.root.children[6].localPosition", new Vector3(-180, -150, 0) }, { "GUI_Map_Stages.root.children[7].localPosition", new Vector3(0, -150, 0) },
		{ "GUI_Map_Stages.root.children[8].localPosition", new Vector3(180, -150, 0) }, { "GUI_Map_Event_Item.colid.size", new Vector2(600, 200) },
		{ "SceneMap.prefab_GUI_Map_Friend", typeof(GUI_Map_Friend_Frame) }, { "SceneMap.prefab_GUI_Map_Mail", typeof(GUI_Map_Mail_Frame) },
		{ "SceneMap.prefab_GUI_Map_Prepare.children", new[] { typeof(GUI_Map_Prepare_Frame) } }, { "SceneMap.prefab_GUI_Map_Event_Full", 7 },
		{ "SceneMap.prefab_GUI_Map_Event_Full[0].event_type", E_EVENT.ONE_PLUS_ONE }, { "SceneMap.prefab_GUI_Map_Event_Full[1].event_type", E_EVENT.EPISODE },
		{ "SceneMap.prefab_GUI_Map_Event_Full[2].event_type", E_EVENT.INVITE }, { "SceneMap.prefab_GUI_Map_Event_Full[3].event_type", E_EVENT.FACEBOOK_LIKE },
		{ "SceneMap.prefab_GUI_Map_Event_Full[4].event_type", E_EVENT.FIRST_PURCHASE }, { "SceneMap.prefab_GUI_Map_Event_Full[5].event_type", E_EVENT.REVIEW },
		{ "SceneMap.prefab_GUI_Map_Event_Full[6].event_type", E_EVENT.FACEBOOK_SCRAP },
		{ "SceneMap.prefab_GUI_Map_Event_Full[0].name", "Event_OnePlusOne" }, { "SceneMap.prefab_GUI_Map_Event_Full[1].name", "Event_Episode" },
		{ "SceneMap.prefab_GUI_Map_Event_Full[2].name", "Event_Invite" }, { "SceneMap.prefab_GUI_Map_Event_Full[3].name", "Event_FacebookLike" },
		{ "SceneMap.prefab_GUI_Map_Event_Full[4].name", "Event_FirstPurchase" }, { "SceneMap.prefab_GUI_Map_Event_Full[5].name", "Event_Review" },
		{ "SceneMap.prefab_GUI_Map_Event_Full[6].name", "Event_FacebookScrap" }, { "GUI_Map_Event_Full.check_mark.spriteName", "check" },
		{ "SceneGame.prefab_effect_ink", 7 }, { "GUI_Game_BG.colid", typeof(BoxCollider2D) }, { "GUI_Game_BG.colid.size", new Vector2(640, 660) }, { "GUI_Game_BG.colid.center", new Vector2(0, 10) }, { "Object_Starter.bullet_way", 4 },
		{ "Object_Starter.localPosition", new Vector3(0, -360, 0) }, { "GUI_Game_Replace.localPosition", new Vector3(-150, -400, 0) },
		{ "GUI_Game_Top_Button.localPosition", new Vector3(270, 440, 0) },
		{ "GUI_Game_Signal.anim_gui_signal", "Hide" }, { "GUI_Game_DropBonus.clip", "EndAnim" }, { "GUI_Game_ComboBonus.clip", "EndAnim" },
		{ "GUI_Game_Top_Frame.stars", 3 }, { "GUI_Game_Top_Frame.stars[].spriteName", "star" }, { "GUI_Game_Result_Frame.stars[].spriteName", "star" },
		{ "GUI_Game_Mission_Collect.marks[].spriteName", "check" }, { "GUI_Game_Mission_Rescue.marks[].spriteName", "check" }, { "GUI_Game_Bottom_Frame.buttons", 4 }, { "GUI_Game_Bottom_Button.frames", 2 },
		{ "GUI_Game_Bottom_Frame.buttons[0].localPosition", new Vector3(-240, -510, 0) }, { "GUI_Game_Bottom_Frame.buttons[1].localPosition", new Vector3(-80, -510, 0) },
		{ "GUI_Game_Bottom_Frame.buttons[2].localPosition", new Vector3(80, -510, 0) }, { "GUI_Game_Bottom_Frame.buttons[3].localPosition", new Vector3(240, -510, 0) },
		{ "GUI_Game_Mission_Collect.icons", 3 }, { "GUI_Game_Mission_Collect.marks", 3 }, { "GUI_Game_Mission_Collect.numbers", 3 },
		{ "GUI_Game_Mission_Rescue.icons", 3 }, { "GUI_Game_Mission_Rescue.marks", 3 }, { "GUI_Game_Mission_Rescue.numbers", 3 },
		{ "GUI_Game_Config_Frame.text_bgm", 2 }, { "GUI_Game_Config_Frame.text_snd", 2 },
		{ "GUI_Game_Config_Frame.text_bgm[0].parent", "button_bgm[0]" }, { "GUI_Game_Config_Frame.text_bgm[1].parent", "button_bgm[1]" },
		{ "GUI_Game_Config_Frame.text_snd[0].parent", "button_snd[0]" }, { "GUI_Game_Config_Frame.text_snd[1].parent", "button_snd[1]" },
		{ "GUI_Game_Config_Frame.button_bgm", 2 }, { "GUI_Game_Config_Frame.button_snd", 2 },
		{ "GUI_Game_Failure_Frame.title", 1 },
		{ "GUI_Game_Result_Frame.title", 1 }, { "GUI_Game_Result_Frame.score", 1 }, { "GUI_Game_Result_Frame.text_next", 1 },
		{ "GUI_Game_Result_Frame.reward_icons", 2 }, { "GUI_Game_Result_Frame.reward_values", 2 },
		{ "GUI_Game_Result_Frame.stars", 3 }, { "GUI_Game_Result_Frame.star_pos", 3 }, { "GUI_Game_Result_Frame.buttons", 4 },
	};

	// Several children under one field (the stage buttons, the aiming guide's dots, each list's
	// pooled rows, the shop's packs), numbered from first by member: "Class.field.children" lists
	// their types, "Class.field.children[i].member" sets one.
	static readonly (string field, Type type, int count, string member, int first)[] Children = {
		("GUI_Map_Stages.root", typeof(GUI_Map_Stage), 9, "number_stage", 1),
		("Object_Starter.guide_line1", typeof(UISprite), 40, null, 0),
		("GUI_Map_Mail_Frame.root_item", typeof(GUI_Map_Mail_Item), GUI_Map_Mail_Item.page_item_count, "index", 0),
		("GUI_Map_Friend_Frame.root_item", typeof(GUI_Map_Friend_Item), GUI_Map_Friend_Item.page_item_count, "index", 0),
		("GUI_Map_Invite_Frame.root_item", typeof(GUI_Map_Invite_Item), GUI_Map_Invite_Item.page_item_count, "index", 0),
		("GUI_Map_Event_Frame.root_item", typeof(GUI_Map_Event_Item), GUI_Map_Event_Item.page_item_count, "index", 0),
		("GUI_Common_Ranking_Frame.root_ranks", typeof(GUI_Common_Ranking_Item), GUI_Common_Ranking_Item.page_item_count, "index", 0),
		("GUI_Map_Weekly_Rank_Frame.root_item", typeof(GUI_Map_Weekly_Rank_Item), GUI_Map_Weekly_Rank_Item.page_item_count, "index", 0),
		("GUI_Map_Weekly_Last_Frame.root_item", typeof(GUI_Map_Weekly_Last_Item), GUI_Map_Weekly_Last_Item.page_item_count, "index", 0),
		("GUI_Common_CoinShop.root_items", typeof(GUI_Common_CoinShop_Item), 5, "product_id", (int)E_STORE.COIN_001000),
	};

	// Prefabs chained by prefab_next, one a page (the cinema's slides, each tutorial's pages): page i
	// ends its name with i (a tutorial reads it) and gets member = value, or i if value is null.
	static readonly (string field, Type type, int pages, string member, object value)[] Chains = {
		("SceneCinema.prefab_GUI_Cinema_BG", typeof(GUI_Cinema_BG), 3, "index", null),
		("SceneGame.prefab_GUI_Game_Tutorial_Shooting", typeof(GUI_Game_Tutorial), 7, "tutorial_id", E_TUTORIAL.SHOOTING),
		("SceneGame.prefab_GUI_Game_Tutorial_Boss", typeof(GUI_Game_Tutorial), 5, "tutorial_id", E_TUTORIAL.BOSS),
		("SceneGame.prefab_GUI_Game_Tutorial_Boss_Fog", typeof(GUI_Game_Tutorial), 4, "tutorial_id", E_TUTORIAL.SKILL_FOG),
		("SceneGame.prefab_GUI_Game_Tutorial_Item_Bomb", typeof(GUI_Game_Tutorial), 3, "tutorial_id", E_TUTORIAL.ITEM_BOMB),
		("SceneGame.prefab_GUI_Game_Tutorial_Item_Guide", typeof(GUI_Game_Tutorial), 3, "tutorial_id", E_TUTORIAL.ITEM_GUIDE),
		("SceneGame.prefab_GUI_Game_Tutorial_Item_Rainbow", typeof(GUI_Game_Tutorial), 3, "tutorial_id", E_TUTORIAL.ITEM_RAINBOW),
		("SceneGame.prefab_GUI_Game_Tutorial_Item_Shield", typeof(GUI_Game_Tutorial), 3, "tutorial_id", E_TUTORIAL.ITEM_SHIELD),
		("SceneGame.prefab_GUI_Game_Tutorial_Item_Telescope", typeof(GUI_Game_Tutorial), 3, "tutorial_id", E_TUTORIAL.ITEM_TELESCOPE),
		("SceneGame.prefab_GUI_Game_Tutorial_Bubble", typeof(GUI_Game_Tutorial), 2, "tutorial_id", E_TUTORIAL.NONE),
		("SceneGame.prefab_GUI_Game_Tutorial_Common_Boss", typeof(GUI_Game_Tutorial), 1, "tutorial_id", E_TUTORIAL.NONE),
		("SceneGame.prefab_GUI_Game_Tutorial_Common_Normal", typeof(GUI_Game_Tutorial), 1, "tutorial_id", E_TUTORIAL.NONE),
	};

	/// <summary>
	/// Frames compares each frame's scene root with this, so a scene's other objects are attached
	/// once per root. Start clears it, so Splash always counts as new.
	/// </summary>
	static GameObject s_scene;	// the root object of the scene last seen

	/// <summary>
	/// The save folder is the first argument, or run/save under the working directory, made
	/// absolute. The loop ends on Engine.quit, on the end of input (ReadLine gives null) or on a
	/// quit command, and the exit code is 0 in every case.
	/// </summary>
	static int Main(string[] args)
	{
		Start(Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine("run", "save")));
		string line;
		// Engine.quit is tested before each read, so a quit raised during the last command's
		// frames ends the loop without waiting for another line.
		while (!Engine.quit && (line = Console.ReadLine()) != null && Execute(line)) { }
		return 0;
	}

	// Unity's part at the start: the data and save folders, the scenes and their values, then Splash.
	public static void Start(string savePath)
	{
		// Game data is read from a data folder next to the host's own binaries, not from the
		// working directory. CreateDirectory makes the save folder and any missing parents, and
		// does nothing if it already exists.
		Engine.dataPath = Path.Combine(AppContext.BaseDirectory, "data");
		Engine.persistentDataPath = savePath;
		Directory.CreateDirectory(Engine.persistentDataPath);
		s_scene = null;
		// Each scene name is registered with its first type, the object at the scene's root. The
		// other types in its list are made later by Frames.
		foreach (var scene in Scenes) Engine.RegisterScene(scene.Key, scene.Value[0]);
		// Values are copied as they stand. The Children and Chains loops below write after this
		// one, so a key they share with Values takes their value.
		foreach (var value in Values) Engine.SceneValues[value.Key] = value.Value;
		foreach (var c in Children)
		{
			// For example, GUI_Map_Stages.root gets nine GUI_Map_Stage types under .children. The
			// loop below then sets children[0].number_stage = 1 through children[8].number_stage =
			// 9. The coin shop's product_id values count up by one from (int)E_STORE.COIN_001000.
			// A null member, as for the guide dots, sets no numbers.
			Engine.SceneValues[c.field + ".children"] = Enumerable.Repeat(c.type, c.count).ToArray();
			for (int i = 0; c.member != null && i < c.count; ++i) Engine.SceneValues[c.field + ".children[" + i + "]." + c.member] = c.first + i;
		}
		// Each chain writes pages + 1 paths, each one .prefab_next longer than the one before. The
		// cinema's 3 pages give GUI_Cinema_BG at the first three paths, named GUI_Cinema_BG_0 to
		// _2 with index 0 to 2. The path with three .prefab_next gets null, which ends the chain.
		foreach (var c in Chains)
			for (int i = 0; i <= c.pages; ++i)
			{
				string page = c.field + string.Concat(Enumerable.Repeat(".prefab_next", i));
				Engine.SceneValues[page] = i < c.pages ? c.type : null;
				// The closing null path gets no name and no member.
				if (i == c.pages) continue;
				Engine.SceneValues[page + ".name"] = c.type.Name + "_" + i;
				// A tutorial's value is the same E_TUTORIAL on every page. The cinema's null value
				// falls back to the page number. A boxed E_TUTORIAL.NONE is not null, so it is
				// kept.
				Engine.SceneValues[page + "." + c.member] = c.value ?? i;
			}
		// Every scene's UI root gets the same manualHeight. Scroll uses this value to turn screen
		// pixels into UI units.
		foreach (var scene in Scenes) Engine.SceneValues[scene.Value[0].Name + ".ui_root.manualHeight"] = Util.GetManualHeight();

		Application.LoadLevel("Splash");
		// One frame gives Frames its first chance to find the Splash root and attach the scene's
		// other objects before the first command is read.
		Frames(1);
	}

	// One typed command; false when it asks to stop.
	public static bool Execute(string line)
	{
		// A null separator array splits on any whitespace, and empty entries are dropped, so extra
		// spaces and tabs do no harm. Blank lines and lines starting with # return before the
		// echo.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		// The trimmed line is echoed after "> " so a transcript shows each command above its
		// output.
		Console.WriteLine("> " + line.Trim());
		// A method called by press through reflection has its exception wrapped in
		// TargetInvocationException, so the inner one is printed. A missing argument shows up as
		// an index past the end of w. Bad numbers, enum names or conversions give format, argument
		// or overflow errors. Any other exception passes on to the caller.
		try
		{
			return Command(w, line);
		}
		catch (TargetInvocationException e) { Console.WriteLine("error: " + e.InnerException); }
		catch (IndexOutOfRangeException) { Console.WriteLine("error: an argument is missing (see help)"); }
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
		{
			Console.WriteLine("error: " + e.Message + " (see help)");
		}
		// After a caught error the command loop goes on.
		return true;
	}

	/// <summary>
	/// Returns false only for quit. Commands that act on the game break out of the switch to get
	/// the Settle frames.
	/// </summary>
	static bool Command(string[] w, string line)
	{
		switch (w[0])
		{
			case "help":
				Console.WriteLine(Help);
				return true;
			case "quit":
				return false;
			case "run":
				// N must be a whole number. A zero or negative N runs no frame.
				Frames(int.Parse(w[1]));
				return true;
			case "wait":
				// Seconds become frames rounded up. The 0.001 taken off keeps float error just
				// above a whole count from adding a frame. wait 0.1 gives ceil(3 - 0.001) = 3
				// frames, and wait 0.11 gives ceil(3.3 - 0.001) = 4.
				Frames((int)Math.Ceiling(Num(w[1]) / Step - 0.001f));
				return true;
			case "screen":
				ShowScreen();
				return true;
			case "back":
				// Escape is the key Unity reports for the phone's back key.
				Input.PressKey(KeyCode.Escape);
				break;
			case "tap":
				// With exactly two words after tap they are coordinates. With any other count,
				// w[1] is a name for TapOn, and a name that finds nothing skips the Settle frames.
				if (w.Length == 3) Tap(Num(w[1]), Num(w[2]));
				else if (!TapOn(w[1])) return true;
				break;
			case "drag":
			case "hold":
				// drag and hold make the same pressed moves. Only drag goes on to release through
				// the goto, so hold leaves the mouse down at X2 Y2.
				Drag(Num(w[1]), Num(w[2]), Num(w[3]), Num(w[4]));
				if (w[0] == "hold") break;
				goto case "release";
			case "release":
				// Lets go wherever the last drag or hold left the mouse, and runs one frame with
				// the button up before Settle.
				Input.SetMouse(Input.mousePosition, false);
				Frames(1);
				break;
			case "press":
				// The words after the method are joined with single spaces into one argument, so
				// runs of spaces inside it shrink to one.
				if (!Press(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null)) return true;
				break;
			case "type":
				// The text is the raw line after the spec, trimmed only at its ends, so spaces
				// inside it stay as typed. Nothing after the spec sets an empty label.
				if (!TypeText(w[1], line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim())) return true;
				break;
			default:
				Console.WriteLine("unknown command: " + w[0] + " (see help)");
				return true;
		}
		// These frames come on top of the ones Tap, Drag or release have already run.
		Frames(Settle);
		return true;
	}

	/// <summary>
	/// A verbatim string, so its line breaks and column spacing print exactly as written.
	/// </summary>
	const string Help = @"commands (one a line; screen points are pixels from the bottom left of a 640x1136 screen):
  tap X Y                   a tap at a screen point (press this frame, release the next)
  tap Name[#k]              a tap on a shown GUIBase panel's centre or on an object's collider, by class or
                            object name (#k: the k-th active one, from 0)
  drag X1 Y1 X2 Y2          press, move over a few frames, release (aim and shoot; over a list, scroll it)
  hold X1 Y1 X2 Y2          the drag without its release: the finger stays (aim; screen shows the guide)
  release                   the held finger lets go (shoot)
  press Class[#k].Method [arg]  call the button handler Method of an active Class (with its argument)
  type Class.field text     type a text into the label field of an active Class
  back                      the phone's back key
  run N                     run N frames (1/30 s each)
  wait S                    run S seconds
  screen                    what a person sees: panels, popups, their texts and sprites; in a game the bubbles
  help, quit";

	/// <summary>
	/// The invariant culture means the decimal point is always '.', whatever the machine's locale.
	/// A malformed number throws FormatException, which Execute reports.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Runs frames; when a scene has just come in, loads the rest of it as Unity would: the other objects
	// it holds, and everything under its UI root, which scales the scene to the screen.
	static void Frames(int n)
	{
		// Stops early once the game sets Engine.quit, and the rest of n is dropped.
		for (int i = 0; i < n && !Engine.quit; ++i)
		{
			Engine.Frame(Step);
			Type[] scene;
			// A level that is not in Scenes skips the attach step for this frame. A null level
			// name is looked up as "".
			if (!Scenes.TryGetValue(Application.loadedLevelName ?? "", out scene)) continue;
			// The scene's root is found by the name of its first type. Nothing happens until that
			// root exists, and a root already seen is not attached again. A new root object, as
			// after loading the same scene again, is attached again.
			GameObject root = Engine.Roots.FirstOrDefault(g => g.name == scene[0].Name);
			if (root == null || root == s_scene) continue;
			s_scene = root;
			// The root's type must have a public ui_root field holding a component. That
			// component's transform becomes the parent of everything else in the scene.
			Transform ui = ((Component)scene[0].GetField("ui_root").GetValue(root.GetComponent(scene[0]))).transform;
			// ToList fixes the root's direct children, leaving out the UI root, before any of them
			// is moved. Then one new root object for each extra type in the scene's list is added.
			List<Transform> all = root.transform.Cast<Transform>().Where(t => t != ui).ToList();
			all.AddRange(scene.Skip(1).Select(t => Engine.MakeRoot(t).transform));
			foreach (Transform t in all)
			{
				// Setting parent keeps the world position in Unity, so the old local position is
				// saved and put back. Each object then keeps the same offset under the UI root,
				// and its scale is reset to one.
				Vector3 p = t.localPosition;
				t.parent = ui;
				t.localPosition = p;
				t.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// The press lasts one frame and the release comes on the next, at the same point. With Settle,
	/// a tap command runs 7 frames in all.
	/// </summary>
	static void Tap(float x, float y)
	{
		Vector3 p = new Vector3(x, y, 0f);
		Input.SetMouse(p, true);
		Frames(1);
		Input.SetMouse(p, false);
		Frames(1);
	}

	// Press and move over a few frames; the finger stays down (the drag command then releases it).
	static void Drag(float x1, float y1, float x2, float y2)
	{
		// Gives six mouse positions: i = 0 presses at the start, and five equal steps reach the
		// end. drag 0 0 100 50 puts the mouse at (0,0), (20,10) and so on up to (100,50), one
		// frame each. Each of the five moves also scrolls by (20,10). With release and Settle,
		// drag runs 12 frames.
		const int moves = 5;
		for (int i = 0; i <= moves; ++i)
		{
			// Scroll does not look at where the finger is: it moves every active component that
			// has a contents_size field.
			if (i > 0) Scroll((x2 - x1) / moves, (y2 - y1) / moves);
			Input.SetMouse(new Vector3(x1 + (x2 - x1) * i / moves, y1 + (y2 - y1) * i / moves, 0f), true);
			Frames(1);
		}
	}

	// NGUI's drag panel over each list in the scenes: a finger's drag moves the shown list's root_item with
	// it, kept within the list's length (the clip region the frame sets on contents_size) less the part shown
	// at once, 660 high (the ranking's row: 600 wide, across).
	static void Scroll(float dx, float dy)
	{
		// UI units per screen pixel: the UI's manual height divided by the screen height. A manual
		// height twice the screen height doubles each move.
		float units = Util.GetManualHeight() / (float)Screen.height;
		// ToList takes the components once, before any root moves. A component with a
		// contents_size field must also have a root_item field holding a Transform, and
		// contents_size must hold a UIPanel.
		foreach (MonoBehaviour c in Active().Where(c => c.GetType().GetField("contents_size") != null).ToList())
		{
			Transform root = (Transform)c.GetType().GetField("root_item").GetValue(c);
			Vector4 clip = ((UIPanel)c.GetType().GetField("contents_size").GetValue(c)).baseClipRegion;
			Vector3 p = root.localPosition;
			// The ranking scrolls sideways, with x between 600 less the clip width and 0. A clip
			// 1800 wide lets x run from -1200 to 0, and one 600 wide or less keeps x at 0. Other
			// lists move along y, from 0 up to the clip height less 660: a clip 2000 high allows
			// up to 1340.
			if (c is GUI_Common_Ranking_Frame) p.x = Math.Clamp(p.x + dx * units, Math.Min(0, 600 - clip.z), 0);
			else p.y = Math.Clamp(p.y + dy * units, 0, Math.Max(0, clip.w - 660));
			root.localPosition = p;
		}
	}

	// A shown GUIBase panel is tapped at the centre of its frame; another object at its collider (colid),
	// through the camera the game tests it with (the map's islands: the background camera).
	static bool TapOn(string name)
	{
		// Goes through the matches in hierarchy order and taps the first that qualifies. That is a
		// GUIBase that is showing, or another component whose colid field holds a Collider2D.
		string error;
		foreach (MonoBehaviour c in Find(name, out error))
		{
			GUIBase panel = c as GUIBase;
			if (panel != null)
			{
				if (!panel.IsShow()) continue;
				// FrameRect's x and y are taken as its corner, so a rect at (100, 200) sized 200
				// by 100 is tapped at (200, 250).
				Tap(panel.FrameRect.x + panel.FrameRect.width / 2, panel.FrameRect.y + panel.FrameRect.height / 2);
				return true;
			}
			// ?. leaves colid null when the class has no public colid field, and as gives null
			// when the field holds something that is not a Collider2D.
			Collider2D colid = c.GetType().GetField("colid")?.GetValue(c) as Collider2D;
			if (colid == null) continue;
			// Islands are projected with the background camera's first camera. Other objects use
			// the GUI camera when one exists, and Camera.main otherwise.
			Camera cam = c is GUI_Map_Island ? Camera_BG.Instance.cam[0] : Camera_GUI.Instance != null ? Camera_GUI.Instance.cams[0] : Camera.main;
			Vector3 p = cam.WorldToScreenPoint(colid.transform.position);
			Tap(p.x, p.y);
			return true;
		}
		// Find's error is printed when it set one, that is when there was no match or #k was too
		// large. Otherwise every match was a hidden panel or had no collider.
		Console.WriteLine(error ?? name + " is no shown panel and has no collider");
		return false;
	}

	// "Class" or "Class#k" (or an object's name): the active components it names.
	static IEnumerable<MonoBehaviour> Find(string spec, out string error)
	{
		error = null;
		// k = -1 means no #k was given, and every match is returned. Otherwise only the k-th match
		// is returned, counted from 0. Text after # that is not a number throws FormatException.
		int k = -1, hash = spec.IndexOf('#');
		if (hash >= 0) { k = int.Parse(spec.Substring(hash + 1)); spec = spec.Substring(0, hash); }
		string name = spec;
		// A name matches a class name or a game object's name. Matching by object name yields one
		// entry for each enabled component on that object.
		List<MonoBehaviour> found = Active().Where(c => c.GetType().Name == name || c.gameObject.name == name).ToList();
		// The error is set even though a sequence, empty or not, is still returned. Callers print
		// it only when they get nothing. With three matches, #3 gives an empty result.
		if (found.Count == 0) error = "nothing active named " + name;
		else if (k >= found.Count) error = name + " has " + found.Count + " active";
		return k < 0 ? found : found.Skip(k).Take(1);
	}

	static bool Press(string spec, string arg)
	{
		// The method name follows the last dot, so the part before it can carry a #k. The first
		// match from Find is used.
		int dot = spec.LastIndexOf('.');
		if (dot < 0) { Console.WriteLine("press Class.Method [arg]"); return false; }
		string method = spec.Substring(dot + 1);
		MonoBehaviour target = Find(spec.Substring(0, dot), out string error).FirstOrDefault();
		if (target == null) { Console.WriteLine(error); return false; }
		// Only public instance methods count. A method matches by name and by taking no parameter
		// without arg, or exactly one with it. Among overloads that fit, the first that GetMethods
		// returns is called.
		MethodInfo m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.Where(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
		if (m == null) { Console.WriteLine(target.GetType().Name + " has no public " + method + (arg == null ? "()" : "(arg)")); return false; }
		object[] a = arg == null ? new object[0] : new[] { ToArg(arg, m.GetParameters()[0].ParameterType) };
		// An exception thrown inside the method comes out wrapped in TargetInvocationException,
		// which Execute unwraps.
		m.Invoke(target, a);
		return true;
	}

	static object ToArg(string s, Type t)
	{
		// Enum names match whatever their case. Other types go through Convert.ChangeType with the
		// invariant culture: "3" gives 3 for an int parameter, "1.5" gives 1.5 for a float one,
		// and a string parameter gets the text unchanged.
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// As with Press, the field follows the last dot and the first active match is used. The field
	/// must be public and hold a UILabel. Setting its text is all that happens; no key or input
	/// events are sent.
	/// </summary>
	static bool TypeText(string spec, string text)
	{
		int dot = spec.LastIndexOf('.');
		if (dot < 0) { Console.WriteLine("type Class.field text"); return false; }
		MonoBehaviour target = Find(spec.Substring(0, dot), out string error).FirstOrDefault();
		if (target == null) { Console.WriteLine(error); return false; }
		FieldInfo f = target.GetType().GetField(spec.Substring(dot + 1));
		UILabel label = f == null ? null : f.GetValue(target) as UILabel;
		if (label == null) { Console.WriteLine(target.GetType().Name + " has no label " + spec.Substring(dot + 1)); return false; }
		label.text = text;
		return true;
	}

	// Every active and enabled component, in the order of the hierarchy.
	static IEnumerable<MonoBehaviour> Active()
	{
		// Built fresh on every call, so objects shown or hidden by the last frame count at once.
		// GetComponentsInChildren leaves out inactive objects by default, and this filter drops
		// disabled components.
		return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).Where(c => c.enabled);
	}

	// What a person would see: the shown panels and the popups (the game's GUI_ objects), each with its
	// texts and sprites; in a game the score, the bullets and the bubbles.
	static void ShowScreen()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		Assembly game = typeof(SceneSplash).Assembly;
		// shown maps each GUI_ object's transform to the items found under it, or to null when
		// that object is hidden. order keeps the shown ones in hierarchy order for printing.
		var shown = new Dictionary<Transform, List<string>>();
		var order = new List<MonoBehaviour>();
		foreach (MonoBehaviour c in Active())
		{
			// Walks up to the nearest recorded ancestor, or the object itself. This relies on
			// Active listing parents before their children, so an owner is recorded before
			// anything under it. Anything under a hidden owner counts as hidden, nested GUI_
			// objects included.
			Transform owner = c.transform;
			while (owner != null && !shown.ContainsKey(owner)) owner = owner.parent;
			bool hidden = owner != null && shown[owner] == null;
			// The assembly test keeps library types out even if their names start with GUI_.
			if (c.GetType().Assembly == game && c.GetType().Name.StartsWith("GUI_"))
			{
				object r = c.GetType().GetField("root")?.GetValue(c);
				GameObject g = r as GameObject ?? (r as Component)?.gameObject;
				// A GUI_ object is shown unless an owner is hidden, it is a GUIBase whose IsShow
				// is false, or its public root field holds an object that is itself inactive.
				// activeSelf ignores the parents.
				bool show = !hidden && (!(c is GUIBase) || ((GUIBase)c).IsShow()) && (g == null || g.activeSelf);
				shown[c.transform] = show ? new List<string>() : null;
				if (show) order.Add(c);
				continue;
			}
			// Components under no GUI_ object, or under a hidden one, print nothing.
			if (owner == null || hidden) continue;
			// A label gives its text in quotes, with line breaks written as \n. A sprite gives its
			// name in brackets. A slider gives its value with up to two decimals, so 0.333 prints
			// 0.33 and 1 prints 1. Empty texts, empty sprite names and every other component add
			// nothing.
			string what = c is UILabel l && !string.IsNullOrEmpty(l.text) ? "\"" + l.text.Replace("\n", "\\n") + "\""
				: c is UISprite s && !string.IsNullOrEmpty(s.spriteName) ? "[" + s.spriteName + "]"
				: c is UISlider sl ? sl.value.ToString("0.##", CultureInfo.InvariantCulture) : null;
			// Each item goes only to its nearest GUI_ owner, so a nested GUI_ object's items print
			// under it and not under the outer one.
			if (what != null) shown[owner].Add(c.gameObject.name + " " + what);
		}
		foreach (MonoBehaviour f in order)
		{
			string type = f.GetType().Name, name = f.gameObject.name;
			List<string> what = shown[f.transform];
			if (what.Count == 0 && !(f is GUIBase) && !name.EndsWith("(Clone)")) continue;	// a scene's part with nothing on it
			name = name.Replace("(Clone)", "");
			// The object name follows the class only when it differs once (Clone) is removed. A
			// copy named GUI_Common_Confirm(Clone) prints as just GUI_Common_Confirm.
			Console.WriteLine("  " + type + (name == type ? "" : " " + name) + (what.Count > 0 ? ": " + string.Join(", ", what) : ""));
		}

		// The game lines print only while both the game scene and its ball list exist.
		if (SceneGame.Instance == null || Object_Ball_List.Instance == null) return;
		Camera cam = Camera_Obj.Instance.cam;
		// An empty bullet slot prints as -.
		Console.WriteLine("  game " + SceneGame.Instance.State + ", score " + Information.Instance.game_score
			+ ", bullets left " + Information.Instance.game_bullet_remain
			+ ", bullets " + string.Join(" ", SceneGame.Instance.bullets.Select(b => b == null ? "-" : b.color.ToString())));
		// Only hanging bubbles are listed, in rows of increasing number. Sorting by column before
		// grouping keeps each row in column order, because GroupBy keeps the order of its input.
		foreach (var row in Object_Ball_List.Instance.Balls.Values.Where(b => b.is_hanging).OrderBy(b => b.col).GroupBy(b => b.row).OrderBy(g => g.Key))
			Console.WriteLine("  bubbles row " + row.Key + ": " + string.Join(", ", row.Select(b =>
			{
				// Screen points through the object camera, cut to whole pixels, so they can be
				// used directly with tap or drag.
				Vector3 p = cam.WorldToScreenPoint(b.transform.position);
				// The outline sprite's name is added only while that sprite is enabled.
				return b.color + " [" + b.sprite.spriteName + "] " + (b.sprite_outlet.enabled ? "[" + b.sprite_outlet.spriteName + "] " : "") + (int)p.x + " " + (int)p.y;
			})));
		// Only enabled dots count, and only the last dot's screen point is printed. If no dot is
		// enabled, no guide line is printed.
		Vector3[] dots = Object_Starter.Instance.guide_line1.GetComponentsInChildren<UISprite>().Where(s => s.enabled).Select(s => cam.WorldToScreenPoint(s.transform.position)).ToArray();
		if (dots.Length > 0) Console.WriteLine("  guide " + dots.Length + " dots, the last at " + (int)dots[^1].x + " " + (int)dots[^1].y);
	}
}
