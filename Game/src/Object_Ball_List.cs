/*
 * Holds every ball on the hexagonal board in a dictionary keyed by Util.MakeKey(row, col) and runs
 * the board as a scene singleton: per-frame state machine, item effects, shot placement, pops and
 * mission results. Loading goes through InstGame, whose three callbacks are wired in Awake:
 * callbackBundleLoad resets per-game counters and UI, callbackCell attaches the balls of each row,
 * and callbackLoaded validates the cell count, builds mission targets and enters PREVIEW. After a
 * shot, FindCollision and FindAttachPos choose the cell, CheckExplosion finds the popped set, and
 * Check drops unanchored balls, recounts rows and colours, starts MOVE_WAIT and queues a delayed
 * CHECK_ENDING message. Update advances the state, ticks fog and blind flashing, and drains the
 * time-ordered message queue. Even rows hold columns 0 to 9 and odd rows 0 to 8, so neighbour
 * lookups switch their column offsets on row parity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Raldevex;

public class Object_Ball_List : MonoBehaviour
{
	/// <summary>
	/// Cloned once per load in callbackBundleLoad and parented to root at local y 45; Clear
	/// destroys the clone and nulls m_object_line.
	/// </summary>
	public Transform prefab_object_line;
	private Transform m_object_line;

	/// <summary>
	/// Board phases handled by Update. SetState resets m_elapsedTime on every real change, so each
	/// timed state measures from its own entry. can_shoot allows shooting only in WAIT, or in
	/// MOVING once root is close to its resting height.
	/// </summary>
	public enum STATE
	{
		PREVIEW,
		WAIT, PROCESS, MOVE_WAIT, MOVING, 
		TELESCOPE_0, TELESCOPE_1, TELESCOPE_2,
		BOSS_SKILL,
		REPLACE,
		END
	}

	/// <summary>
	/// Base height for root before rows are added; the resting root y is bottom + m_row_num *
	/// row_height, never below 300.
	/// </summary>
	private const float bottom = -20;

	/// <summary>
	/// Assigned in Awake; methods here also reach the board through Instance rather than this.
	/// </summary>
	private static Object_Ball_List ms_Instance = null;
	public static Object_Ball_List Instance { get { return ms_Instance; }}

	/// <summary>
	/// Every placed ball, keyed by Util.MakeKey(row, col). Attach refuses an occupied key, and
	/// Clear returns all balls to Root's pool before emptying the dictionary.
	/// </summary>
	public Dictionary<int, Object_Ball> Balls = new Dictionary<int, Object_Ball>();

	public Transform root = null;

	/// <summary>
	/// Row count at load time (deepest row index plus one), set in callbackLoaded.
	/// </summary>
	private int m_bundle_rows;

	private STATE m_state = STATE.WAIT;
	public STATE State { get {return m_state;}}

	/// <summary>
	/// Deepest row index in use. Attach raises it; UpdateRowCount and CheckHanging recompute it
	/// from zero. It drives root's resting height and the telescope pan depth.
	/// </summary>
	int m_row_num;
	
	/// <summary>
	/// Consecutive successful pops: Combo adds one on success and takes two away on a miss, never
	/// going below zero.
	/// </summary>
	int m_combo_cnt;

	/// <summary>
	/// Pending board messages kept sorted by ascending remain_time; PushMessage inserts in order
	/// and DispatchMessage counts down and pops due ones from the front.
	/// </summary>
	private List<message> m_msg_queue = new List<message>();

	/// <summary>
	/// Ball count per base colour, indexed by _Color_To_Index (0 red, 1 yellow, 2 blue, 3 brown, 4
	/// green, 5 purple, 6 pink). UpdateColorCount rebuilds it from Balls; GetRandomColor and
	/// CheckEnding read it.
	/// </summary>
	int[] m_color_count = new int[7];
	/// <summary>
	/// Colours handed out by GetRandomColor, oldest first.
	/// </summary>
	Queue<Raldevex.E_CELL> m_color_history = new Queue<Raldevex.E_CELL>();

	/// <summary>
	/// Number of non-empty cells seen while loading, compared with info.check_count in
	/// callbackLoaded.
	/// </summary>
	int m_check_count;

	DocBundleInfo m_bundle_info;

	/// <summary>
	/// Level loader and holder of the loaded info (boss flag, mission group, targets, bullets) that
	/// the rest of the class reads.
	/// </summary>
	public InstGame game = new InstGame();

	/// <summary>
	/// In MOVING, shooting is allowed while root is within 100 units of its resting height. For
	/// example, if root is 80 units short of max(bottom + rows * row_height, 300), a shot is
	/// allowed; at 120 units it is not.
	/// </summary>
	public bool can_shoot {
		get {
			if(SceneGame.Instance.is_playing == false) return false;

			switch(m_state) {
			case STATE.WAIT:	
				return true;

			case STATE.MOVING:
				float check_height = bottom + m_row_num * Util.row_height;
				check_height = Mathf.Max(check_height, 300f);

				float offset = check_height - root.localPosition.y;
				return Mathf.Abs(offset) < 100;
			}

			return false;
		}
	}

	public int row_number {
		get {
			return m_row_num;
		}
	}
	
	/// <summary>
	/// m_fog_enable switches fog on; m_fog_time times the one-second delay before m_fog_active
	/// turns true and normal balls are recoloured to FOG; m_fog_remain counts the Next calls left
	/// until fog ends.
	/// </summary>
	bool m_fog_enable;
	bool m_fog_active;
	int m_fog_remain;
	float m_fog_time;
	public bool is_fog { get { return m_fog_enable; } }

	/// <summary>
	/// While m_blind_mode is on, Update flips m_blind_toggle every 0.5 s and reapplies ball
	/// colours; SetBlindMode does nothing while fog is enabled.
	/// </summary>
	private bool m_blind_mode;
	private float m_blind_time;
	private bool m_blind_toggle = true;

	/// <summary>
	/// m_elapsedTime is reset by SetState. m_waitTime is the length of MOVE_WAIT or BOSS_SKILL, set
	/// by WaitExplosion or WaitBoss.
	/// </summary>
	private float m_elapsedTime;
	private float m_waitTime;

	/// <summary>
	/// First loader callback, run before the cells arrive. It picks the BGM by the boss flag,
	/// creates the line object, grants tutorial bonus items and remaps both collect colours through
	/// the scene's replace table. It then zeroes the per-game counters so that callbackCell and
	/// callbackLoaded start from a clean slate.
	/// </summary>
	void callbackBundleLoad(DocBundleInfo _info)
	{
		UnityEngine.Debug.Log(_info);

		if(_info.boss_enable) {
			SoundMgr.PlaySound(SOUND.BGM, "bgm_boss", true);
		}
		else {
			SoundMgr.PlaySound(SOUND.BGM, "bgm_game", true);
		}

		m_object_line = (Transform)GameObject.Instantiate(prefab_object_line);
		m_object_line.parent = root;
		m_object_line.localPosition = new Vector3(0, 45, 0);
		m_object_line.localScale = Vector3.one;

		// Bonus items are cleared first, so only the tutorial's grant remains; with NONE or
		// SHOOTING the list stays empty.
		Information.Instance.bonus_item.Clear();
		switch(game.info.tutorial) {
		case E_TUTORIAL.NONE: break;
		case E_TUTORIAL.SHOOTING: break;
		case E_TUTORIAL.ITEM_SHIELD:
			Information.Instance.bonus_item.Add(E_ITEM.SHIELD, 3);
			break;
		case E_TUTORIAL.ITEM_GUIDE:
			Information.Instance.bonus_item.Add(E_ITEM.GUIDE, 1);
			break;
		case E_TUTORIAL.ITEM_RAINBOW:
			Information.Instance.bonus_item.Add(E_ITEM.RAINBOW, 2);
			break;
		case E_TUTORIAL.ITEM_BOMB:
			Information.Instance.bonus_item.Add(E_ITEM.BOMB, 1);
			break;
		case E_TUTORIAL.ITEM_TELESCOPE:
			Information.Instance.bonus_item.Add(E_ITEM.TELESCOPE, 1);
			break;
		}

		/// 대규모 테스트 배틀의 경우, 테스트를 진행하는 인원의 컬러셋업과 맞춘다.
		_info.collect_type_1 = SceneGame.Instance.replace[(int)_info.collect_type_1];
		_info.collect_type_2 = SceneGame.Instance.replace[(int)_info.collect_type_2];

		// Root is activated here; Clear deactivates it again.
		root.gameObject.SetActive(true);

		//2016-09-09
		if(Information.Instance.current_episode == Information.Instance.playing_episode &&
		   Information.Instance.current_stage == Information.Instance.playing_stage) {
			// game_is_current is true only when the playing episode and stage both equal the
			// current ones.
			Information.Instance.game_is_current = true;
		}
		else {
			Information.Instance.game_is_current = false;
		}

		// Object_Ball.drop_count is static and shared by all balls; CheckEnding reads it for SCORE
		// missions, so it must start at zero for each game.
		Object_Ball.drop_count = 0;
		Information.Instance.use_bomb = false;
		Information.Instance.use_guide = false;
		Information.Instance.use_rainbow = false;
		Information.Instance.use_shield = false;
		Information.Instance.use_telescope = false;

		//2016-09-09
		Information.Instance.game_is_high_score = false;
		Information.Instance.game_coin = 0;
		Information.Instance.game_drop_total = 0;
		Information.Instance.game_score = 0;

		// The bullet budget comes from the level info; CheckEnding reports FAIL_BUBBLE once it
		// runs out while the mission is unmet.
		Information.Instance.game_bullet_remain = _info.bullet_amount;
		GUI_Game_Bottom_Frame.Instance.UpdateData();
		GUI_Game_Top_Frame.Instance.UpdateData();

		GUI_Game_BG.Instance.InitBackground();

		// Reset here because callbackCell increments m_check_count and Attach raises m_row_num as
		// each cell arrives.
		m_check_count = 0;
		m_row_num = 0;
		m_combo_cnt = 0;
	}

	/// <summary>
	/// Called once per row of level data. Each of the ten slots holding a non-zero colour is mapped
	/// through the scene's replace table and attached at (row_number, slot index). A zero slot is
	/// an empty cell and is skipped. Every non-zero slot increments m_check_count, whether or not
	/// Attach accepts it.
	/// </summary>
	void callbackCell(DocBundleData bundle)
	{
		Raldevex.E_CELL[] colors = {
			bundle.color00, bundle.color01, bundle.color02, bundle.color03, bundle.color04,
			bundle.color05, bundle.color06, bundle.color07, bundle.color08, bundle.color09
		};

		for(int i = 0; i < colors.Length; i++) {
			if(colors[i] == 0) {
				continue;
			}

			Attach(SceneGame.Instance.replace[(int)colors[i]], bundle.row_number, i);
			m_check_count++;
		}
	}

	/// <summary>
	/// Last loader callback. A nonzero info.check_count must equal the number of non-empty cells
	/// seen; on a mismatch a message box is shown and the method returns before preview, root
	/// placement or mission setup. Otherwise it computes colour and row counts, places root at its
	/// resting height, sets boss HP and builds the mission targets and panels.
	/// </summary>
	void callbackLoaded()
	{
		if(game.info.check_count != 0 && m_check_count != game.info.check_count) {
			Root.Instance.ShowMessageBox("Data is corrupted!!");
			return;
		}

		//2017-12-18 BUG FIXED.
		//최종 보스 등장후 게임오버가 될 경우, 중간 중간에 라인을 늘여주다보니 기존에 존재하지 않는 색상이 카운트되는 버그가 있었다.
		//모든 색상 체크를 다 한 다음에 라인 카운트를 업데이트 해줘야한다.
		UpdateColorCount();
		UpdateRowCount();
		m_bundle_rows = m_row_num + 1;

		// Update has no PREVIEW case, so the board stays still until SetState moves it on.
		SetState(STATE.PREVIEW);
		SceneGame.Instance.UpdateBullets(true);
		SceneGame.Instance.Preview();

		// Root starts at its resting height. For example, with the deepest row at 10, y = -20 + 10
		// * row_height, raised to 300 if that is lower.
		Vector3 pos = root.localPosition;
		pos.y = bottom + m_row_num*Util.row_height;
		pos.y = Mathf.Max(pos.y, 300);
		root.localPosition = pos;

		if(game.info.boss_enable) {
			Information.Instance.game_boss_hp_active = game.info.boss_hp;
			Information.Instance.game_boss_hp_show = game.info.boss_hp;
		}

		// 미션.
		switch(game.info.bundle_group) {
		// Copies up to two collect targets into the shared Information arrays, packing non-zero
		// colours to the front so that game_collect_type_count equals the number used. For
		// example, type_1 = 0 and type_2 = a colour give one entry at index 0.
		case E_GROUP.COLLECT: {	
			Raldevex.E_CELL[] types = { game.info.collect_type_1, game.info.collect_type_2 };
			int[] counts = { game.info.collect_count_1, game.info.collect_count_2 };

			Information.Instance.game_collect_type_count = 0;

			for(int i = 0; i < Information.Instance.game_collect_color.Length; i++) {
				Information.Instance.game_collect_color[i] = 0;
				Information.Instance.game_collect_remain[i] = 0;
			}

			for(int i = 0; i < types.Length; i++) {
				if(types[i] == 0) {
					continue;
				}

				int index = Information.Instance.game_collect_type_count;
				Information.Instance.game_collect_color[index] = types[i];
				Information.Instance.game_collect_remain[index] = counts[i];
				Information.Instance.game_collect_type_count++;
			}
		} break;

		// Only slot 0 holds the drop target; CheckEnding compares game_drop_total with
		// collect_count_1 directly.
		case E_GROUP.DROP: {
			Information.Instance.game_collect_remain[0] = game.info.collect_count_1;
			Information.Instance.game_collect_remain[1] = 0;
		} break;

		// Rescue targets come from the board itself: each animal colour present gets one slot
		// holding its current count, in the listed order, and absent animal colours take no slot.
		case E_GROUP.RESCUE: {
			Raldevex.E_CELL[] rescue_types = {
				E_CELL.RED_ANIMAL, 
				E_CELL.YELLOW_ANIMAL, 
				E_CELL.GREEN_ANIMAL, 
				E_CELL.BLUE_ANIMAL, 
				E_CELL.BROWN_ANIMAL, 
				E_CELL.PINK_ANIMAL,
				E_CELL.PURPLE_ANIMAL,
			};

			for(int i = 0; i < Information.Instance.game_collect_color.Length; i++) {
				Information.Instance.game_collect_color[i] = 0;
				Information.Instance.game_collect_remain[i] = 0;
			}

			Information.Instance.game_collect_type_count = 0;
			foreach(Raldevex.E_CELL type in rescue_types) {
				int count = GetCount(type);
				if(count > 0) {
					int index = Information.Instance.game_collect_type_count;
					Information.Instance.game_collect_color[index] = type;
					Information.Instance.game_collect_remain[index] = count;
					Information.Instance.game_collect_type_count++;
				}
			}
		} break;
		}

		// Every mission panel is hidden first so that only the one chosen below is visible. Boss
		// levels show the boss panel regardless of the group, and DROP and SCORE share the score
		// panel.
		GUI_Game_Mission_Boss.Instance.Hide();
		GUI_Game_Mission_Clear.Instance.Hide();
		GUI_Game_Mission_Collect.Instance.Hide();
		GUI_Game_Mission_Rescue.Instance.Hide();
		GUI_Game_Mission_Score.Instance.Hide();

		if(game.info.boss_enable) {
			GUI_Game_Mission_Boss.Instance.Show();
			Object_Halmang.Instance.Show();
		}
		else {
			Object_Halmang.Instance.Hide();
			switch(game.info.bundle_group) {
			case E_GROUP.ALL_CLEAR: GUI_Game_Mission_Clear.Instance.Show(); break;
			case E_GROUP.COLLECT: 
				GUI_Game_Mission_Collect.Instance.remain_color[0] = Information.Instance.game_collect_color[0]; 
				GUI_Game_Mission_Collect.Instance.remain_color[1] = Information.Instance.game_collect_color[1]; 
				GUI_Game_Mission_Collect.Instance.remain_count[0] = Information.Instance.game_collect_remain[0]; 
				GUI_Game_Mission_Collect.Instance.remain_count[1] = Information.Instance.game_collect_remain[1]; 
				GUI_Game_Mission_Collect.Instance.Show();
				break;
			case E_GROUP.RESCUE: GUI_Game_Mission_Rescue.Instance.Show(); break;
			case E_GROUP.DROP:
			case E_GROUP.SCORE: GUI_Game_Mission_Score.Instance.Show(); break;
			}
		}
	}

	/// <summary>
	/// Registers the three loader callbacks, so the results of a later LoadFile reach this board.
	/// Clear then hides root and empties the board.
	/// </summary>
	void Awake()
	{
		ms_Instance = this;

		game.SetCallbackInfo(callbackBundleLoad);
		game.SetCallbackData(callbackCell);
		game.SetCallbackLoaded(callbackLoaded);

		Clear();
	}

	/// <summary>
	/// Runs after Update each frame and copies the preview position, so the telescope pan that
	/// Update writes to preview also moves this object.
	/// </summary>
	void LateUpdate()
	{
		if(SceneGame.Instance != null) {
			transform.localPosition = SceneGame.Instance.preview.localPosition;
		}
	}

	public void Update()
	{
		switch (m_state) {
		case STATE.WAIT:
			// The shield item is consumed once here. It launches a shield missile at each hanging,
			// unshielded hazard ball (JAM, THORN, FIRE, SKELETON or a minus bubble) inside the
			// background collider, 0.1 s apart. For example, three targets start at 0, 0.1 and 0.2
			// s.
			if(Information.Instance.use_shield) {
				Information.Instance.use_shield = false;

				float delay = 0f;
				foreach(Object_Ball ball in Balls.Values) {
					bool use_shield = false;
					if(ball.is_shield == true) {
						continue;
					}
					else if (ball.is_hanging == false) {
						continue;
					}
					switch(ball.color) {
					case E_CELL.JAM:
					case E_CELL.THORN:
					case E_CELL.FIRE:
					case E_CELL.SKELETON:
						use_shield = true;
						break;

					default:
						if(Util.IsBubbleMinus(ball.color)) {
							use_shield = true;
						}
						break;
					}

					if(use_shield) {
						if(GUI_Game_BG.Instance.colid.OverlapPoint(ball.transform.position)) {
							Transform trs = (Transform)GameObject.Instantiate(Root.Instance.prefab_object_missile_shield);
							var effect = trs.GetComponent<Object_Missile_Shield>();
							trs.parent = Root.Instance.pool_effect;
							trs.localPosition = Vector3.zero;
							trs.localScale = Vector3.one;
							effect.Play(ball, 0.1f * delay);
							delay++;
						}
					}
				}

				GUI_Game_Bottom_Frame.Instance.UpdateData();
			}

			// Using the telescope spends the item and starts the three-phase pan through
			// TELESCOPE_0.
			if(Information.Instance.use_telescope) {
				Information.Instance.OnUseItem(E_ITEM.TELESCOPE);
				GUI_Game_Bottom_Frame.Instance.UpdateData();

				SetState(STATE.TELESCOPE_0);
			}
			break;

		// Holds still for m_waitTime seconds (from WaitExplosion), then lets root move.
		case STATE.MOVE_WAIT:
			m_elapsedTime += Time.deltaTime;
			if(m_elapsedTime > m_waitTime) {
				SetState(STATE.MOVING);
			}
			break;

		// Moves root toward its resting height at twice the remaining distance per second, at
		// least 100 units per second, and snaps onto the target when the next step would
		// overshoot. For example, an offset of 30 gives a speed of 100 and a step of about 1.67 at
		// 60 fps. WAIT follows on the frame after the offset is exactly zero, which the snap
		// guarantees.
		case STATE.MOVING: {
			float check_height = bottom + m_row_num*Util.row_height;
			check_height = Mathf.Max(check_height, 300);

			float offset = check_height - root.localPosition.y;
			if(offset != 0) {
				float target_speed = (offset >=0) ? Mathf.Max(100, 2*offset) : Mathf.Min(-100, 2*offset);
				float next_offset = target_speed * Time.deltaTime;
				if(Mathf.Abs(offset) > Mathf.Abs(next_offset)) {
					root.localPosition += new Vector3(0, next_offset, 0);
				}
				else {
					root.localPosition = new Vector3(0, check_height, 0);
				}
			}
			else {
				SetState(STATE.WAIT);
			}
		} break;

		// Pans the preview down at 300 units per second until it reaches -rows * row_height + 300.
		// Mathf.Max clamps to exactly that target, so the equality test fires. With row 0 the
		// target is +300, so this phase ends on its first frame.
		case STATE.TELESCOPE_0:
			// 설정창이 열려있을 경우 카운트하지 않는다.
			if(GUI_Game_Config_Frame.Instance == null) {
				m_elapsedTime += Time.deltaTime;
				float target_height = -Util.row_height * Instance.row_number + 300;
				float offset = Mathf.Max(target_height, -m_elapsedTime * 300);
				SceneGame.Instance.preview.localPosition = new Vector3(0, offset, 0);
				if(offset == target_height) {
					SetState(STATE.TELESCOPE_1);
				}
			}
			break;

		// Holds the fully panned view for half a second.
		case STATE.TELESCOPE_1:
			// 설정창이 열려있을 경우 카운트하지 않는다.
			if(GUI_Game_Config_Frame.Instance == null) {
				m_elapsedTime += Time.deltaTime;
				if(m_elapsedTime > 0.5f) {
					SetState(STATE.TELESCOPE_2);
				}
			}
			break;

		// Pans back up from the target at 300 units per second, clamped at 0 by Mathf.Min.
		// Reaching 0 returns to WAIT and shows again the three widgets that SetState hid on
		// entering TELESCOPE_0.
		case STATE.TELESCOPE_2:
			// 설정창이 열려있을 경우 카운트하지 않는다.
			if(GUI_Game_Config_Frame.Instance == null) {
				m_elapsedTime += Time.deltaTime;
				float target_height = -Util.row_height * Instance.row_number + 300;
				float offset = Mathf.Min(0, target_height + m_elapsedTime * 300);
				SceneGame.Instance.preview.localPosition = new Vector3(0, offset, 0);
				if(offset == 0) {
					SetState(STATE.WAIT);
					Object_Starter.Instance.Show();
					GUI_Game_Replace.Instance.Show();
					GUI_Game_Bottom_Frame.Instance.Show();
				}
			}
			break;

		// Same timing as MOVE_WAIT, but m_waitTime comes from WaitBoss.
		case STATE.BOSS_SKILL:
			m_elapsedTime += Time.deltaTime;
			if(m_elapsedTime > m_waitTime) {
				SetState(STATE.MOVING);
			}
			break;

		// After Exchange, shooting stays blocked for 0.3 s, since can_shoot is false in REPLACE.
		case STATE.REPLACE:
			m_elapsedTime += Time.deltaTime;
			if(m_elapsedTime > 0.3f) {
				SetState(STATE.WAIT);
			}
			break;

		default:
			break;
		}

		// One second after fog is enabled, the normal balls present at that moment are recoloured
		// to FOG, once. Blind flashing is skipped entirely while fog is enabled.
		if (m_fog_enable) {
			if(m_fog_active == false) {
				m_fog_time += Time.deltaTime;
				if (m_fog_time > 1f) {
					m_fog_active = true;
					foreach(Object_Ball ball in Balls.Values) {
						if(Util.IsBubbleNormal(ball.color)) {
							ball.SetColor(E_CELL.FOG, false);
						}
					}
				}
			}
		}
		else if(m_blind_mode) {
			m_blind_time += Time.deltaTime;
			if(m_blind_time > 0.5f) {
				m_blind_time = 0;
				m_blind_toggle = !m_blind_toggle;
				_UpdateBlindColor(m_blind_toggle);
			}
		}

        // Messages are dispatched every frame, in every state, after the state handling above.
        Instance.DispatchMessage();
    }

	/// <summary>
	/// A repeated request is ignored, so setting the current state again does not restart its
	/// timer. Entering TELESCOPE_0 hides the starter, the replace button and the bottom frame;
	/// entering WAIT asks the scene to refresh its bullets.
	/// </summary>
	public void SetState(STATE _state)
	{
		if(m_state == _state) {
			return;
		}

		m_state = _state;
		m_elapsedTime = 0f;

		switch(m_state) {
			case STATE.TELESCOPE_0:
			Object_Starter.Instance.Hide();
			GUI_Game_Replace.Instance.Hide();
			GUI_Game_Bottom_Frame.Instance.Hide();
			break;

		case STATE.TELESCOPE_2:
			break;

		case STATE.WAIT:
			SceneGame.Instance.UpdateBullets(false);
			break;
		}
	}

	/// <summary>
	/// Starts a load; the results arrive through the callbacks registered in Awake.
	/// Util.IsUseEncryptedData selects the data form.
	/// </summary>
	public void LoadFile(string _file_name)
	{
		game.Load(_file_name, Util.IsUseEncryptedData);
	}

	/// <summary>
	/// Turns fog off, hides root, destroys the line object and returns every ball to Root's pool.
	/// Row and colour counts are not touched here; the next load rebuilds them.
	/// </summary>
	public void Clear()
	{
		m_fog_active = false;
		m_fog_enable = false;
		m_fog_remain = 0;

		root.gameObject.SetActive(false);
		if(m_object_line != null) {
			UnityEngine.Object.Destroy(m_object_line.gameObject);
			m_object_line = null;
		}

		foreach(Object_Ball ball in Balls.Values) {
			Root.Instance.PushBall(ball);
		}

		Balls.Clear();
		m_msg_queue.Clear();
		m_color_history.Clear();
	}

	/// <summary>
	/// Shakes the balls around a landed ball. Sixteen cells are checked around from: its own row
	/// (the cell itself included), the row below it (+1) and the two rows above (-1, -2), with
	/// column offsets chosen by parity. Each occupied cell other than from gets the push for its
	/// index. From itself gets the push of the index whose cell equals (target_row, target_col).
	/// Pushes are doubled and their y is negated.
	/// </summary>
	public void Bounce(Object_Ball from, int target_row, int target_col)
	{
		if(from == null) return;
		int cursor_row = from.row;
		int cursor_col = from.col;

		int[] row =
			{ 
				cursor_row, cursor_row, cursor_row, cursor_row, cursor_row,
				cursor_row + 1, cursor_row + 1, cursor_row + 1, cursor_row + 1,
				cursor_row - 1, cursor_row - 1, cursor_row - 1, cursor_row - 1,
				cursor_row - 2, cursor_row - 2, cursor_row - 2
			};

		// Parity uses Mathf.Abs, so a negative row gets the same offsets as its absolute value.
		int[] col = (Mathf.Abs(cursor_row) % 2 == 0) ? 
			new int[] { 
				cursor_col - 2, cursor_col - 1, cursor_col, cursor_col + 1, cursor_col + 2,
				cursor_col - 2, cursor_col - 1, cursor_col, cursor_col + 1,
				cursor_col - 2, cursor_col - 1, cursor_col, cursor_col + 1,
				cursor_col - 1, cursor_col, cursor_col + 1
			} :
			new int[] { 
				cursor_col - 2, cursor_col - 1, cursor_col, cursor_col + 1, cursor_col + 2,
				cursor_col - 1, cursor_col, cursor_col + 1, cursor_col + 2,
				cursor_col - 1, cursor_col, cursor_col + 1, cursor_col + 2,
				cursor_col - 1, cursor_col, cursor_col + 1
			};

		// Index i pairs with row[i] and col[i]. For example, index 0 is two cells left on the same
		// row; its push (-5, 1) reaches Object_Ball.Bounce as (-10, -2). Index 2 is from's own
		// cell.
		float[] target_dir_x =
		{
				-5,    -5,  0,  5,  5,
				-4,    -3,	3,  4,
				-4,    -3,  3,  4,
				-3,     0,  3
		};

		float[] target_dir_y =
		{
				1,   1,  5,  1,  1,
				3,   4,  4,  3,
				-3, -4, -4, -3,
				-4, -5, -4
		};

		for(int i = 0; i < row.Length; i++) {
			int key = Util.MakeKey(row[i], col[i]);
			Object_Ball ball;

			// 날라가는 건 Bounce 안함.
			if(from.key != key && Balls.TryGetValue(key, out ball)) {
				// from의 위치에 따라 row, col이 달라지므로, 2배로 날려줘서 다음 볼의 충돌이 잡힐 수 있게 한다.
				ball.Bounce(target_dir_x[i] * 2, -target_dir_y[i] * 2, false);
			}

			if(target_row == row[i] && target_col == col[i]) {
				from.Bounce(target_dir_x[i] * 2, -target_dir_y[i] * 2, true);
			}
		}
	}

	/// <summary>
	/// Shows a pooled combo label 70 units above _pos only when Util.GetBubbleScore_Combo gives a
	/// positive score. A miss costs two steps: a combo of 3 drops to 1, and 1 drops to 0.
	/// </summary>
	public void Combo(bool success, Vector3 _pos)
	{
		if(success) {
			m_combo_cnt++;
			int score = Util.GetBubbleScore_Combo(m_combo_cnt);
			if(score > 0) {
				var ui = Root.Instance.PopCombo();
				ui.Play(m_combo_cnt, score, _pos + new Vector3(0, 70, 0));
			}
		}
		else {
			m_combo_cnt = Mathf.Max(0, m_combo_cnt-2);
		}
	}

	/// <summary>
	/// Enabling restarts the one-second delay and makes fog last two Next calls. Disabling plays
	/// the fog-off effect and restores each ball's own colour, but only if fog was on before.
	/// </summary>
	public void Fog(bool _enable)
	{
		var prev = m_fog_enable;

		m_fog_enable = _enable;
		if(m_fog_enable) {
			m_fog_active = false;
			m_fog_remain = 2;
			m_fog_time = 0;
		}
		else {
			if(prev) {
				var trs = (Transform)GameObject.Instantiate(SceneGame.Instance.prefab_effect_fog_off);
				trs.parent = SceneGame.Instance.pool;
				Util.InitEffectPos(trs, new Vector3(0, 140, 0));

				foreach(Object_Ball ball in Balls.Values) {
					ball.SetColor(ball.color, false);
				}
			}
		}
	}

	// 모든 움직이는 블록들을 타게 된다.
	public float Next()
	{
		// Advances every hanging ball by one turn and returns the longest delay any of them
		// reports; Check uses it to stretch MOVE_WAIT. It also counts fog down: with m_fog_remain
		// at 2, the second call turns fog off.
		float max_delay = 0f;
		foreach(Object_Ball item in Balls.Values) {
			if(item.is_hanging) {
				max_delay = Mathf.Max(max_delay, item.Next());
			}
		}

		if(m_fog_remain > 0) {
			m_fog_remain--;
			if(m_fog_remain <= 0) {
				Fog(false);
			}
		}

		return max_delay;
	}

	/// <summary>
	/// Returns the first empty cell among the same-row left neighbour, then the lower-left and
	/// lower-right cells, skipping negative columns. If none is empty it returns false with both
	/// outs at 0.
	/// </summary>
	public bool FindAttach_Left(int _in_row, int _in_col, out int _out_row, out int _out_col)
	{
		_out_row = _out_col = 0;

		int[] row, col;
		if(_in_row % 2 == 0) {
			row = new int[] { _in_row, _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col - 1, _in_col - 1, _in_col };
		}
		else {
			row = new int[] { _in_row, _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col - 1, _in_col, _in_col + 1 };
		}

		for(int i = 0; i < row.Length; i++) {
			int key = Util.MakeKey(row[i], col[i]);
			if(col[i] < 0) {
				continue;
			}
			if(Balls.ContainsKey(key) == false) {
				_out_row = row[i];
				_out_col = col[i];
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Mirror of FindAttach_Left: same-row right neighbour, then lower-right, then lower-left,
	/// skipping columns beyond the row width (10 on even rows, 9 on odd).
	/// </summary>
	public bool FindAttach_Right(int _in_row, int _in_col, out int _out_row, out int _out_col)
	{
		_out_row = _out_col = 0;

		int[] row, col;
		if(_in_row % 2 == 0) {
			row = new int[] { _in_row, _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col + 1, _in_col, _in_col - 1 };
		}
		else {
			row = new int[] { _in_row, _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col + 1, _in_col + 1, _in_col };
		}

		for(int i = 0; i < row.Length; i++) {
			int key = Util.MakeKey(row[i], col[i]);
			if(row[i] % 2 == 0) {
				if(col[i] >= 10) {
					continue;
				}
			}
			else {
				if(col[i] >= 9) {
					continue;
				}
			}
			if(Balls.ContainsKey(key) == false) {
				_out_row = row[i];
				_out_col = col[i];
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Tries the lower-left cell, then the lower-right one, skipping negative columns.
	/// </summary>
	public bool FindAttach_Bottom_Left(int _in_row, int _in_col, out int _out_row, out int _out_col)
	{
		_out_row = _out_col = 0;

		int[] row, col;
		if(_in_row % 2 == 0) {
			row = new int[] { _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col - 1, _in_col };
		}
		else {
			row = new int[] { _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col, _in_col + 1 };
		}

		for(int i = 0; i < row.Length; i++) {
			int key = Util.MakeKey(row[i], col[i]);
			if(col[i] < 0) {
				continue;
			}
			if(Balls.ContainsKey(key) == false) {
				_out_row = row[i];
				_out_col = col[i];
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Tries the lower-right cell, then the lower-left one, skipping negative columns.
	/// </summary>
	public bool FindAttach_Bottom_Right(int _in_row, int _in_col, out int _out_row, out int _out_col)
	{
		_out_row = _out_col = 0;

		int[] row, col;
		if(_in_row % 2 == 0) {
			row = new int[] { _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col, _in_col - 1 };
		}
		else {
			row = new int[] { _in_row + 1, _in_row + 1 };
			col = new int[] { _in_col + 1, _in_col };
		}

		for(int i = 0; i < row.Length; i++) {
			int key = Util.MakeKey(row[i], col[i]);
			if(col[i] < 0) {
				continue;
			}
			if(Balls.ContainsKey(key) == false) {
				_out_row = row[i];
				_out_col = col[i];
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Places a ball of _clr at (_row, _col) unless the column is out of range for the row's parity
	/// or the cell is occupied; in those cases it returns null and changes nothing. The ball comes
	/// from Root's pool and is parented to root. y drops by row_height per row. Even rows are
	/// offset by 32 units and odd rows by one full cell width. m_row_num rises to _row if _row is
	/// deeper.
	/// </summary>
	public Object_Ball Attach(Raldevex.E_CELL _clr, int _row, int _col)
	{
		int key = Util.MakeKey(_row, _col);
		if(_col < 0) {
			return null;
		}
		if(_row % 2 == 0) {
			if(_col >= 10) {
				return null;
			}
		}
		else {
			if(_col >= 9) {
				return null;
			}
		}
		if(Balls.ContainsKey(key)) {
			return null;
		}

		Object_Ball ball = Root.Instance.PopBall();
		ball.transform.parent = root;
		ball.transform.localScale = Vector3.one;

		if(_row % 2 == 0) {
			ball.transform.localPosition = new Vector3(32f + Util.row_width_full * (_col - Config.ball_center), -_row*Util.row_height, 0f);
		}
		else {
			ball.transform.localPosition = new Vector3(Util.row_width_full * (_col - Config.ball_center + 1), -_row*Util.row_height, 0f);
		}

		ball.Init(_row, _col, _clr);
		m_row_num = Mathf.Max(m_row_num, _row);

		Balls.Add(Util.MakeKey(_row, _col), ball);

		return ball;
	}
	
	/// <summary>
	/// Collects hanging balls touched by a shot moving from pos_from to pos_next. A ball counts if
	/// it lies within radius of either endpoint, or within radius of the shot line while no further
	/// than half the segment length from the cross line at the midpoint, that is, beside the
	/// segment itself. Matches fill list up to its length, the rest is nulled and the count is
	/// returned.
	/// </summary>
	public int FindCollision(Vector3 pos_from, Vector3 pos_next, float radius, Object_Ball[] list)
	{
		float line_a, line_b, line_c, cross_line_a, cross_line_b, cross_line_c;

		float sqr_radius = radius*radius;
		float sqr_line_full = (pos_next - pos_from).sqrMagnitude/4f;
		int count = 0;

		Util.GetLineComponent(pos_from, pos_next, out line_a, out line_b, out line_c);
		Util.GetCrossLine(Vector3.Lerp(pos_from, pos_next, 0.5f), line_a, line_b, line_c, out cross_line_a, out cross_line_b, out cross_line_c);

		foreach(Object_Ball ball in Balls.Values) {
			if(ball.is_hanging == false) continue;

			var is_collided = false;

			var ball_dist = (ball.pos - pos_from).sqrMagnitude;
			if(ball_dist <= sqr_radius && count < list.Length) {
				is_collided = true;
			}
			if(is_collided == false) {
				ball_dist = (ball.pos - pos_next).sqrMagnitude;
				if(ball_dist <= sqr_radius && count < list.Length) {
					is_collided = true;
				}
			}
			if(is_collided == false) {
				Vector3 pos_target = ball.pos;
				// Squared distance from a point to the line a*x + b*y + c = 0: (a*x + b*y + c)^2 /
				// (a^2 + b^2), compared with radius squared so no square root is needed.
				float sqr_line_from = (line_a*pos_target.x + line_b*pos_target.y + line_c)*(line_a*pos_target.x + line_b*pos_target.y + line_c)/(line_a*line_a + line_b*line_b);
				float sqr_line_next = (cross_line_a*pos_target.x + cross_line_b*pos_target.y + cross_line_c)*(cross_line_a*pos_target.x + cross_line_b*pos_target.y + cross_line_c)/(cross_line_a * cross_line_a+cross_line_b*cross_line_b); ;
				if(sqr_line_from <= sqr_radius && sqr_line_next <= sqr_line_full && count < list.Length) {
					is_collided = true;
				}
			}
			if(is_collided) {
				list[count++] = ball;
			}
		}

		for(int i = count; i < list.Length; i++) {
			list[i] = null;
		}

		return count;
	}

	/// <summary>
	/// Maps pos to a cell with FindPosition and lists hanging balls among that cell and its six
	/// neighbours (seven entries, the cell itself included). The unused tail of list is nulled.
	/// </summary>
	public int GetAdjancy(Vector3 pos, Object_Ball[] list)
	{
		Object_Ball ball = null;
		int key;
		int row;
		int col;
		int count = 0;

		FindPosition(pos, out row, out col);

		if(row % 2 == 0) {
			int[] arr_row = { row - 1, row - 1, row, row, row, row + 1, row + 1 };
			int[] arr_col = { col - 1, col, col - 1, col, col + 1, col - 1, col };

			for(int i = 0; i < arr_row.Length && i < list.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && ball.is_hanging) {
					list[count] = ball;
					count++;
				}
			}
		}
		else {
			int[] arr_row = { row - 1, row - 1, row, row, row, row + 1, row + 1 };
			int[] arr_col = { col, col + 1, col - 1, col, col + 1, col, col + 1 };
			for(int i = 0; i < arr_row.Length && i < list.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && ball.is_hanging) {
					list[count] = ball;
					count++;
				}
			}
		}

		for(int i = count; i < list.Length; i++) {
			list[i] = null;
		}

		return count;
	}

	/// <summary>
	/// Forwards to the ball overload only when the cell holds a hanging ball; otherwise it returns
	/// 0 and leaves list untouched.
	/// </summary>
	public int GetAdjancy(int row, int col, Object_Ball[] list)
	{
		int key = Util.MakeKey(row, col);
		Object_Ball ball;

		if(Balls.TryGetValue(key, out ball) && ball.is_hanging) {
			return GetAdjancy(ball, list);
		}

		return 0;
	}

	/// <summary>
	/// Lists the hanging balls among from's six neighbours in the order upper pair, same-row pair,
	/// lower pair. Only list[count] is nulled, so callers should stop at the first null or use the
	/// returned count.
	/// </summary>
	public int GetAdjancy(Object_Ball from, Object_Ball[] list)
	{
		Object_Ball ball = null;
		int key = from.key;
		int row = from.row;
		int col = from.col;
		int count = 0;

		if(row % 2 == 0) {
			int[] arr_row = { row - 1, row - 1, row, row, row + 1, row + 1 };
			int[] arr_col = { col - 1, col, col - 1, col + 1, col - 1, col};
			for(int i = 0; i < arr_row.Length && i < list.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && ball.is_hanging) {
					list[count] = ball;
					count++;
				}
			}
		}
		else {
			int[] arr_row = { row - 1, row - 1, row, row, row + 1, row + 1 };
			int[] arr_col = { col, col + 1, col - 1, col + 1, col, col + 1 };
			for(int i = 0; i < arr_row.Length && i < list.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && ball.is_hanging) {
					list[count] = ball;
					count++;
				}
			}
		}

		if(count < list.Length) {
			list[count] = null;
		}

		return count;
	}

	/// <summary>
	/// Lists keys of empty in-bounds neighbour cells; even rows hold 10 columns and odd rows 9.
	/// Cells above row 0 or left of column 0 are not counted.
	/// </summary>
	public int GetEmptyPos(Object_Ball from, int[] list)
	{
		Object_Ball ball = null;
		int key = from.key;
		int row = from.row;
		int col = from.col;
		int count = 0;

		if(row % 2 == 0) {
			int[] arr_row = { row - 1, row - 1, row, row, row + 1, row + 1 };
			int[] arr_col = { col - 1, col, col - 1, col + 1, col - 1, col};
			for(int i = 0; i < arr_row.Length && i < list.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(arr_row[i] % 2 == 0) {
					if(arr_col[i] >= 10) {
						continue;
					}
				}
				else {
					if(arr_col[i] >= 9) {
						continue;
					}
				}

				if(arr_row[i] >= 0 && arr_col[i] >= 0 && Balls.TryGetValue(key, out ball) == false) {
					list[count] = key;
					count++;
				}
			}
		}
		else {
			int[] arr_row = { row - 1, row - 1, row, row, row + 1, row + 1 };
			int[] arr_col = { col, col + 1, col - 1, col + 1, col, col + 1 };
			for(int i = 0; i < arr_row.Length && i < list.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(arr_row[i] % 2 == 0) {
					if(arr_col[i] >= 10) {
						continue;
					}
				}
				else {
					if(arr_col[i] >= 9) {
						continue;
					}
				}
				if(arr_row[i] >= 0 && arr_col[i] >= 0 && Balls.TryGetValue(key, out ball) == false) {
					list[count] = key;
					count++;
				}
			}
		}

		if(count < list.Length) {
			list[count] = 0;
		}

		return count;
	}

	/// <summary>
	/// Picks a random ball from the three deepest rows. Any ball on the deepest row qualifies; on
	/// the two rows above, only balls with an empty in-bounds neighbour (via GetEmptyPos) do. It
	/// returns null when none qualify. For example, with m_row_num at 1 only rows 1 and 0 are
	/// scanned.
	/// </summary>
	public Object_Ball GetRandomBall()
	{
		const int max = Config.max_ball_width_count*3;
		Object_Ball[] arrBall = new Object_Ball[max];
		int count = 0;
		int[] arrEmptyBuffer = new int[7];
		Object_Ball ball = null;

		for(int i = 0; i < 3; i++) {
			if(i > m_row_num) {
				break;
			}

			for(int j = 0; j < Config.max_ball_width_count; j++) {
				int key = Util.MakeKey(m_row_num - i, j);
				if(Balls.TryGetValue(key, out ball)) {
					if(i == 0 || GetEmptyPos(ball, arrEmptyBuffer) > 0) {
						arrBall[count] = ball;
						count++;
					}
				}
			}
		}

		if(count == 0) {
			return null;
		}

		return arrBall[Random.Range(0, count)];
	}

	/// <summary>
	/// Cell centre as seen from root's parent: root's local position plus the cell offset, with
	/// even rows half a cell left of odd rows.
	/// </summary>
	public Vector3 GetBallPos(int _row, int _col)
	{
		float posX;
		float posY = -_row * Util.row_height;

		if(Mathf.Abs(_row) % 2 == 0) {
			posX = (_col - Config.ball_center + 0.5f)* Util.row_width_full;
		}
		else {
			posX = (_col - Config.ball_center + 1f)* Util.row_width_full;
		}

		return new Vector3(posX, posY, 0) + root.localPosition;
	}

	public COLLISION FindAttachPos(Object_Ball[] ball_list, Vector3 pos_from, Vector3 pos_next, out Object_Ball target, out int attach_row, out int attach_col)
	{
		target = null;
		attach_row = 0;
		attach_col = 0;

		bool is_right_dir = false;
		float min_dist = float.MaxValue;

		float line_a, line_b, line_c;
		Util.GetLineComponent(pos_from, pos_next, out line_a, out line_b, out line_c);
		// is_right_dir comes from the signs of the line coefficients; when b is zero it is false.
		if(line_b == 0) {
			is_right_dir = false;
		}
		else {
			is_right_dir = line_a*line_b > 0;
		}

		// 우선 최소 거리의 공을 하나 선정한다.
		foreach(Object_Ball item in ball_list) {
			if(item == null ||item.is_hanging == false) continue;

			Vector3 ball_pos = item.pos;
			float sqr_dist = (ball_pos - pos_from).sqrMagnitude;
			if(target == null) {
				target = item;
				min_dist = sqr_dist;
			}
			else {
				if(sqr_dist < min_dist) {
					target = item;
					min_dist = sqr_dist;
				}
			}
		}

		if(target != null) {
			int level_line_a = 0;
			int level_line_b = 0;

			float cross_x, cross_y;
			float ball_offset_y = 0;

			// With a = 0 and b = -1, the level line is -y + ball_offset_y = 0, that is, y =
			// target.y - 22.72.
			level_line_b = -1;
			ball_offset_y = target.pos.y - 22.72f;

			Util.GetCrossPoint(line_a, line_b, line_c, level_line_a, level_line_b, ball_offset_y, out cross_x, out cross_y);
			// A crossing more than 27.5 units beyond the target's centre, on the side the shot is
			// travelling toward, tries the side neighbour first; otherwise the lower cells are
			// tried.
			if(cross_x < target.pos.x) {
				// 체크 공의 좌측으로 날라가는 경우, 체크 공의 양 하단 중 하나를 주입한다.
				if(is_right_dir == false && cross_x < target.pos.x - 27.5f) {
					FindAttach_Left(target.row, target.col, out attach_row, out attach_col);
				}
				else {
					FindAttach_Bottom_Left(target.row, target.col, out attach_row, out attach_col);
				}
			}
			else{ 
				// 체크 공의 우측으로 날라가는 경우, 체크 공의 양 하단 중 하나를 주입한다.
				if(is_right_dir==true && cross_x > target.pos.x + 27.5f) {
					FindAttach_Right(target.row, target.col, out attach_row, out attach_col);
				}
				else {
					FindAttach_Bottom_Right(target.row, target.col, out attach_row, out attach_col);
				}
			}

			return COLLISION.ATTACH;
		}

		int row, col;
		Instance.FindPosition(pos_next, out row, out col);
		// No ball was touched, so only the ceiling accepts the shot. If the mapped cell there is
		// occupied, the five cells listed below are tried in an order that favours the travel
		// direction. If all five are full, attach_row and attach_col stay 0.
		if(row <= 0) {
			int key = Util.MakeKey(row, col);
			if(Balls.ContainsKey(key) == false) {
				attach_row = row;
				attach_col = col;
			}
			else {
				// parity path 는 정의에 의해 row, col의 짝 홀 인덱스가 동일하고, parity pick의 레이아웃은 다음과 같다.
				// 55, y
				// y   y  y
				//  n   n 
				// 여기서  55는 충돌된 자리이고, y포인트는 빈칸이면 바로 채워줄 수 있고, x 포인트는 빈칸이 아니다.
				// 여기서 n 포인트는 다시 채우는 것도 가능하지만 너무 예측하기 어려워질 수 있으므로, 빈 포인트들의 레이아웃에만 의존하기로 한다.
				int[] rows =	{ row,	row,	row,	row+1,	row+1 };
				int[] cols =	is_right_dir ? new int[] {col + 1,		col,	col - 1, 	col,		col - 1} :
												new int[] {col - 1,		col,	col + 1, 	col - 1,		col};
				
				for(int i = 0; i < rows.Length; i++) {
					key = Util.MakeKey(rows[i], cols[i]);
					if(Balls.ContainsKey(key) == false) {
						attach_row = rows[i];
						attach_col = cols[i];
						break;
					}
				}
			}

			return COLLISION.ATTACH;
		}

		return COLLISION.NONE;
	}

	/// <summary>
	/// Picks at random one of the two cells below _from that holds a ball not immune to jam, or
	/// returns null when neither does. GENERATE_JAM uses it to spread jam downward.
	/// </summary>
	public Object_Ball FindBall_Down(Object_Ball _from)
	{
		Object_Ball ball;
		int key = 0;
		int row = _from.row;
		int col = _from.col;
		int pos = 0;
		Object_Ball[] arr = new Object_Ball[2];

		if(row % 2 == 0) {
			int[] arr_row = { row + 1, row + 1 };
			int[] arr_col = { col - 1, col };
			for(int i = 0; i < arr_row.Length && i < arr.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && Util.IsBubbleImmune_Jam(ball.color) == false) {
					arr[pos] = ball;
					pos++;
				}
			}
		}
		else {
			int[] arr_row = { row + 1, row + 1 };
			int[] arr_col = { col, col + 1 };
			for(int i = 0; i < arr_row.Length && i < arr.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && Util.IsBubbleImmune_Jam(ball.color) == false) {
					arr[pos] = ball;
					pos++;
				}
			}
		}

		if(pos == 0) {
			return null;
		}

		return arr[Random.Range(0, pos)];
	}

	/// <summary>
	/// Upward counterpart of FindBall_Down: picks one of the two cells above that holds a ball not
	/// immune to fire. GENERATE_FIRE uses it.
	/// </summary>
	public Object_Ball FindBall_Up(Object_Ball _from)
	{
		Object_Ball ball;
		int key = 0;
		int row = _from.row;
		int col = _from.col;
		int pos = 0;
		Object_Ball[] arr = new Object_Ball[2];

		if(row % 2 == 0) {
			int[] arr_row = { row - 1, row - 1 };
			int[] arr_col = { col - 1, col };
			for(int i = 0; i < arr_row.Length && i < arr.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && Util.IsBubbleImmune_Fire(ball.color) == false) {
					arr[pos] = ball;
					pos++;
				}
			}
		}
		else {
			int[] arr_row = { row - 1, row - 1 };
			int[] arr_col = { col, col + 1 };
			for(int i = 0; i < arr_row.Length && i < arr.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.TryGetValue(key, out ball) && Util.IsBubbleImmune_Fire(ball.color) == false) {
					arr[pos] = ball;
					pos++;
				}
			}
		}

		if(pos == 0) {
			return null;
		}

		return arr[Random.Range(0, pos)];
	}

	/// <summary>
	/// Inverse of the cell layout. height is pos.y relative to root; the row is rounded by adding
	/// ±0.5 before the cast truncates toward zero, with the sign picked by pos.y. For example,
	/// pos.y 0 with root at 300 gives row (int)(0.5 + 300 / row_height). x is shifted by 320 before
	/// dividing by the cell width, and odd rows subtract half a cell.
	/// </summary>
	public void FindPosition(Vector3 pos, out int row, out int col)
	{
		float height = pos.y - root.localPosition.y;
		if(pos.y >= 0) {
			row = (int)(0.5f - height / Util.row_height);
		}
		else {
			row = (int)(-0.5f - height / Util.row_height);
		}

		float width = pos.x + 320;
		if(Mathf.Abs(row) % 2 == 0) {
			col = (int)(width / Util.row_width_full);
		}
		else {
			col = (int)(-0.5f + width / Util.row_width_full);
		}
	}

	/// <summary>
	/// Returns NONE outside play. Boss levels succeed when boss HP reaches 0 and fail the mission
	/// when no base colour remains. Each other group judges its own targets. Groups that leave the
	/// switch with break reach the common tail, which fails on exhausted bullets while is_mission
	/// is false and otherwise succeeds.
	/// </summary>
	public GAME_RESULT CheckEnding()
	{
		if(SceneGame.Instance == null || SceneGame.Instance.is_playing == false) {
			return GAME_RESULT.NONE;
		}

		bool is_clear = true;
		bool is_mission = true;
		if(game.info.boss_enable) {
			if(Information.Instance.game_boss_hp_active <= 0) {
				return GAME_RESULT.SUCCESS;
			}

			is_mission = false;
			for(int i = 0; i < m_color_count.Length; i++) {
				if(m_color_count[i] > 0) {
					is_clear = false;
					break;
				}
			}
			if(is_clear) {
				return GAME_RESULT.FAIL_MISSION;
			}
		}
		else {
			switch(game.info.bundle_group) {
			// Reaching score_limit wins. With no colour left, the mission fails unless some ball
			// dropped; with no bullets left it fails with FAIL_BUBBLE, under the same drop
			// exception. Every other path returns NONE.
			case E_GROUP.SCORE:
				if(game.info.score_limit <= Information.Instance.game_score) {
					return GAME_RESULT.SUCCESS;
				}

				for(int i = 0; i < m_color_count.Length; i++) {
					if(m_color_count[i] > 0) {
						is_clear = false;
						break;
					}
				}

				if(is_clear) {
					if(Object_Ball.drop_count == 0) {
						return GAME_RESULT.FAIL_MISSION;
					}
					return GAME_RESULT.NONE;
				}

				if(Information.Instance.game_bullet_remain == 0) {
					if(Object_Ball.drop_count == 0) {
						return GAME_RESULT.FAIL_BUBBLE;
					}
					return GAME_RESULT.NONE;
				}
				return GAME_RESULT.NONE;

			// COLLECT fails early only when targets remain and the board has no colour left;
			// otherwise the tail decides.
			case E_GROUP.COLLECT:
				is_mission = true;
				for(int i = 0; i < Information.Instance.game_collect_remain.Length; i++) {
					if(Information.Instance.game_collect_remain[i] > 0) {
						is_mission = false;
						break;
					}
				}

				for(int i = 0; i < m_color_count.Length; i++) {
					if(m_color_count[i] > 0) {
						is_clear = false;
						break;
					}
				}
				if(!is_mission && is_clear) {
					return GAME_RESULT.FAIL_MISSION;
				}
				break;

			// The drop target is checked before the board and bullet checks, so a shot that meets
			// the target wins even when it used the last bullet.
			case E_GROUP.DROP:
				for(int i = 0; i < m_color_count.Length; i++) {
					if(m_color_count[i] > 0) {
						is_clear = false;
						break;
					}
				}

				// 정원 미션
				if(Information.Instance.game_drop_total >= game.info.collect_count_1) {
					return GAME_RESULT.SUCCESS;
				}

				if(is_clear) {
					return GAME_RESULT.FAIL_MISSION;
				}

				if(Information.Instance.game_bullet_remain <= 0) {
					return GAME_RESULT.FAIL_BUBBLE;
				}

				return GAME_RESULT.NONE;

			// RESCUE is met once every slot of game_collect_remain is zero.
			case E_GROUP.RESCUE:
				is_mission = true;
				for(int i = 0; i < Information.Instance.game_collect_remain.Length; i++) {
					if(Information.Instance.game_collect_remain[i] > 0) {
						is_mission = false;
						break;
					}
				}
				break;

			// Any group not listed, ALL_CLEAR for example, is met once all seven colour counts are
			// zero.
			default:
				for(int i = 0; i < m_color_count.Length; i++) {
					if(m_color_count[i] > 0) {
						is_mission = false;
						break;
					}
				}
				break;
			}
		}

		// An unmet mission ends only when bullets are at or below zero; otherwise play continues.
		if(!is_mission) {
			if(Information.Instance.game_bullet_remain <= 0) {
				return GAME_RESULT.FAIL_BUBBLE;
			}
			return GAME_RESULT.NONE;
		}

		return GAME_RESULT.SUCCESS;
	}

	/// <summary>
	/// Flood-fills the same-colour cluster from (_row,_col). It returns the priority colour of the
	/// popped set, or 0 when fewer than two neighbours match and the ball is neither BOMB nor
	/// RAINBOW; in that case both dictionaries come back empty. The start ball itself is added only
	/// at the end, after the neighbour count qualifies.
	/// </summary>
	public Raldevex.E_CELL CheckExplosion(int _row, int _col, out Dictionary<int, Object_Ball> _explode_balls, out Dictionary<int, Object_Ball> _adjancy_balls)
	{
		// 초기화.
		foreach(var item in Balls.Values) {
			// The traveled flags are shared with CheckHanging, so each search clears them first.
			item.traveled = false;
		}

		_explode_balls = new Dictionary<int, Object_Ball>();
		_adjancy_balls = new Dictionary<int, Object_Ball>();
		Queue<Object_Ball> queue = new Queue<Object_Ball>();

		bool rainbow_pang = false;
		int count = 0;
		int key = Util.MakeKey(_row, _col);
		Object_Ball ball;
		Raldevex.E_CELL color = 0;
		Raldevex.E_CELL result_color = 0;
		Object_Ball[] list_buffer = new Object_Ball[7];
		Object_Ball traveler = null;

		if(Balls.TryGetValue(key, out ball)) {
			color = ball.color;
			ball.traveled = true;

			// The first ring is scanned separately so that color comes from the start ball and the
			// start itself is not enqueued.
			GetAdjancy(ball, list_buffer);
			for(int i = 0; i < list_buffer.Length; i++) {
				Object_Ball item = list_buffer[i];
				if(item == null || item.traveled) {
					continue;
				}
				item.traveled = true;
				if(Util.IsSameColor(item.color, color)) {
					if(item.is_shield == false) {
						result_color = Util.GetPriorityColor(item.color, result_color);
					}
					_explode_balls.Add(item.key, item);
					queue.Enqueue(item);
					count++;
				}
			}

			// A bomb pops itself and every hanging neighbour except STAR balls, whatever their
			// colour. The loop stops at the null that GetAdjancy leaves after the last neighbour.
			switch(color) {
			case E_CELL.BOMB:
				rainbow_pang = true;
				_explode_balls.Add(ball.key, ball);

				result_color = Util.GetPriorityColor(color, result_color);

				Instance.GetAdjancy(ball, list_buffer);
				foreach(var adj in list_buffer) {
					if(adj == null) {
						break;
					}

					if(adj.color == E_CELL.STAR) {
						continue;
					}

					if(_explode_balls.ContainsKey(adj.key)) {
						continue;
					}

					if(adj.is_shield == false) {
						result_color = Util.GetPriorityColor(adj.color, result_color);
					}
					_explode_balls.Add(adj.key, adj);
				}
				break;

			// A rainbow pops itself plus, for each of the seven base colours, the connected region
			// of that colour touching it, through Explode_Color.
			case E_CELL.RAINBOW:
				rainbow_pang = true;
				_explode_balls.Add(ball.key, ball);

				result_color = Util.GetPriorityColor(color, result_color);
				
				Raldevex.E_CELL[] colors = new Raldevex.E_CELL[] {
					E_CELL.BLUE_EMPTY,
					E_CELL.BROWN_EMPTY,
					E_CELL.GREEN_EMPTY,
					E_CELL.PINK_EMPTY,
					E_CELL.PURPLE_EMPTY,
					E_CELL.RED_EMPTY,
					E_CELL.YELLOW_EMPTY,
				};

				foreach(Raldevex.E_CELL clr in colors) {
					Instance.Explode_Color(ball, clr, _explode_balls);
				}
				break;
			}
		}
		else {
			return result_color;
		}

		// Breadth-first walk over same-coloured hanging neighbours; shielded balls still pop but
		// do not affect result_color.
		while(queue.Count > 0) {
			traveler = queue.Dequeue();
			GetAdjancy(traveler, list_buffer);
			for(int i = 0; i < list_buffer.Length; i++) {
				Object_Ball item = list_buffer[i];
				if(item == null || item.traveled) {
					continue;
				}
				if(Util.IsSameColor(item.color, color)) {
					if(item.is_shield == false) {
						result_color = Util.GetPriorityColor(item.color, result_color);
					}
					_explode_balls.Add(item.key, item);
					queue.Enqueue(item);
					count++;
					item.traveled = true;
				}
			}
		}

		// count excludes the start ball, so a start with two matching balls reached forms a group
		// of three and qualifies.
		if(count >= 2 || rainbow_pang) {
			Object_Ball[] list_around_buffer = new Object_Ball[7];

			// 뒤늦게 넣어보기.
			if(_explode_balls.ContainsKey(ball.key) == false && count >= 2) {
				result_color = Util.GetPriorityColor(ball.color, result_color);
				_explode_balls.Add(ball.key, ball);
			}

			// _adjancy_balls receives each hanging ball that touches the popped set without being
			// in it, once.
			foreach(var main in _explode_balls.Values) {
				Instance.GetAdjancy(main, list_around_buffer);
				foreach(var around in list_around_buffer) {
					if(around == null) {
						continue;
					}
					if(_explode_balls.ContainsKey(around.key)) {
						continue;
					}
					if(_adjancy_balls.ContainsKey(around.key)) {
						continue;
					}
					_adjancy_balls.Add(around.key, around);
				}
			}
			return result_color;
		}

		_explode_balls.Clear();
		_adjancy_balls.Clear();
		return 0;
	}

	/// <summary>
	/// Flood-fills from the hanging balls on row 0 through hanging neighbours. Every hanging ball
	/// not reached is detached: animal balls explode and the others drop, where the first detached
	/// ball is flagged and all get the total count. m_row_num is set to 0 here; Check calls
	/// UpdateRowCount right after.
	/// </summary>
	public void CheckHanging()
	{
		int cnt = 0;
		m_row_num = 0;

		foreach(Object_Ball ball in Balls.Values) {
			ball.traveled = false;
		}

		Queue<Object_Ball> hanger = new Queue<Object_Ball>();
		for(int i = 0; i <= Config.max_ball_width_count; i++) {
			Object_Ball top = null;
			int key = Util.MakeKey(0, i);
			if(Balls.TryGetValue(key, out top) && top.is_hanging) {
				top.traveled = true;
				hanger.Enqueue(top);
			}
		}

		Object_Ball[] list_buffer = new Object_Ball[7];

		while(hanger.Count > 0) {
			Object_Ball main = hanger.Dequeue();
			GetAdjancy(main, list_buffer);

			for(int j = 0; j < list_buffer.Length; j++) {
				Object_Ball adj = list_buffer[j];

				if(adj == null) {
					break;
				}

				// GetAdjancy already returns only hanging balls, so the walk stays within the
				// hanging structure.
				if(adj.traveled == false && main.is_hanging) {
					adj.traveled = true;
					hanger.Enqueue(adj);
				}
			}
		}

		// Keys are gathered first, and the second pass looks each one up again with TryGetValue,
		// so a key no longer present is skipped.
		List<int> remove_list = new List<int>();
		foreach(Object_Ball ball in Balls.Values) {
			if(ball.traveled == false && ball.is_hanging) {
				cnt++;
				remove_list.Add(ball.key);
			}
		}
		Object_Ball traveler = null;
		foreach(int key in remove_list) {
			Object_Ball ball;
			if(Balls.TryGetValue(key, out ball)) {
				if(Util.IsBubbleAnimal(ball.color)) {
					ball.Explode();
				}
				else {
					ball.Drop(traveler == null, cnt);
				}

				if(traveler == null) {
					traveler = ball;
				}
			}
		}

		remove_list.Clear();
	}

	/// <summary>
	/// Deepest row among hanging balls, or 0 when none hang.
	/// </summary>
	public void UpdateRowCount()
	{
		m_row_num = 0;

		foreach(Object_Ball ball in Balls.Values) {
			if(ball.is_hanging) {
				m_row_num = Mathf.Max(m_row_num, ball.row);
			}
		}
	}

	/// <summary>
	/// Swaps the two bullets only when both exist and can_shoot holds. An active bomb or rainbow
	/// item is cancelled first and bullet 1 gets back_up_color again. Then both bullets animate to
	/// the other slot, the array entries are swapped and REPLACE blocks shooting for 0.3 s.
	/// </summary>
	public void Exchange()
	{
		if(SceneGame.Instance.bullets[0] != null && SceneGame.Instance.bullets[1] != null && can_shoot) {
			SoundMgr.PlaySound(SOUND.UI, "ball_exchange");

			if(Information.Instance.use_bomb) {
				Information.Instance.use_bomb = false;
				SceneGame.Instance.bullets[1].InitColor(SceneGame.Instance.back_up_color);
			}
			else if(Information.Instance.use_rainbow) {
				Information.Instance.use_rainbow = false;
				SceneGame.Instance.bullets[1].InitColor(SceneGame.Instance.back_up_color);
			}

			SceneGame.Instance.bullets[0].SetState(Object_Bullet.STATE.REPLACE_TO_1);
			SceneGame.Instance.bullets[1].SetState(Object_Bullet.STATE.REPLACE_TO_0);

			Object_Girl.Instance.Change();
			Object_Boy.Instance.Change();

			Object_Bullet tmp = SceneGame.Instance.bullets[1];
			SceneGame.Instance.bullets[1] = SceneGame.Instance.bullets[0];
			SceneGame.Instance.bullets[0] = tmp;

			GUI_Game_Bottom_Frame.Instance.UpdateData();

			SetState(STATE.REPLACE);
		}
	}

	/// <summary>
	/// Fills every empty cell among _from's cell and its six neighbours with a colour from
	/// GetRandomColor. GetRandomColor runs before Attach checks bounds, so a rejected out-of-range
	/// cell still adds a history entry.
	/// </summary>
	public void FillRandomBubble(Object_Ball _from)
	{
		int key;
		int row = _from.row;
		int col = _from.col;

		if(row % 2 == 0) {
			int[] arr_row = { row - 1, row - 1, row, row, row, row + 1, row + 1 };
			int[] arr_col = { col - 1, col, col - 1, col, col + 1, col - 1, col };
			for(int i = 0; i < arr_row.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.ContainsKey(key) == false) {
					Attach(GetRandomColor(), arr_row[i], arr_col[i]);
				}
			}
		}
		else {
			int[] arr_row = { row - 1, row - 1, row, row, row, row + 1, row + 1 };
			int[] arr_col = { col, col + 1, col - 1, col, col + 1, col, col + 1 };
			for(int i = 0; i < arr_row.Length; i++) {
				key = Util.MakeKey(arr_row[i], arr_col[i]);
				if(Balls.ContainsKey(key) == false) {
					Attach(GetRandomColor(), arr_row[i], arr_col[i]);
				}
			}
		}
	}

	/// <summary>
	/// Adds to _explode_list the connected region of _color that starts at _from's hanging
	/// neighbours; _from itself is not added. Keys already in the list end the walk, so regions
	/// taken by an earlier colour are not visited again.
	/// </summary>
	public void Explode_Color(Object_Ball _from, Raldevex.E_CELL _color, Dictionary<int, Object_Ball> _explode_list)
	{
		Queue<Object_Ball> queue = new Queue<Object_Ball>();
		Object_Ball[] list_buffer = new Object_Ball[7];

		GetAdjancy(_from, list_buffer);
		foreach(var ball in list_buffer) {
			if(ball == null) {
				break;
			}
			if(Util.IsSameColor(ball.color, _color) == false) {
				continue;
			}
			queue.Enqueue(ball);
		}

		while(queue.Count > 0) {
			Object_Ball trav = queue.Dequeue();
			if(_explode_list.ContainsKey(trav.key)) {
				continue;
			}

			_explode_list.Add(trav.key, trav);

			GetAdjancy(trav, list_buffer);
			foreach(var ball in list_buffer) {
				if(ball == null) {
					continue;
				}
				if(Util.IsSameColor(ball.color, _color) == false) {
					continue;
				}
				if(_explode_list.ContainsKey(ball.key)) {
					continue;
				}
				queue.Enqueue(ball);
			}
		}
	}

	/// <summary>
	/// Number of distinct base colours still on the board, from 0 to 7.
	/// </summary>
	public int GetColorCount()
	{
		int count = 0;
		for(int i = 0; i < m_color_count.Length; i++) {
			if(m_color_count[i] > 0) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Returns only colours still on the board, falling back to RED_EMPTY when none remain. With more
	/// than two colours, once history exceeds count*35/20 entries, the last colour missing from the
	/// board wins. For 4 colours, that threshold is 7 entries.
	/// </summary>
	public Raldevex.E_CELL GetRandomColor()
	{
		Raldevex.E_CELL color = E_CELL.RED_EMPTY;

		//여기에서 색을 리턴할 때는, 기존 맵에 존재하는 것만 넘겨줄 뿐 전체 컬러랜덤이 아니다.
		//기존 컬러커브는 35값을 넘겨줄 때, 모든 컬러를 세팅하고 공급해줬다. (var max = 35f;)
		Raldevex.E_CELL[] list_buffer = new Raldevex.E_CELL[m_color_count.Length];
		const int max = 35;
		int count = 0;
		for(int i = 0; i < m_color_count.Length; i++) {
			if(m_color_count[i] > 0) {
				list_buffer[count] = _Index_To_Color(i);
				count++;
			}
		}

		if(count > 0) {
			color = list_buffer[Random.Range(0, count)];
		}

		// 최상단 레벨 미션 대응.
		if(count > 2) {
			// Every call enqueues its result, so the history grows by one per call and shrinks by
			// one only on calls above the threshold.
			if(m_color_history.Count > count * max / 20) {
				m_color_history.Dequeue();
				for(int i = 0; i < count; i++) {
					if(ContainsColor(list_buffer[i]) == false) {
						color = list_buffer[i];
					}
				}
			}
		}

		//이력을 넘겨준다.
		m_color_history.Enqueue(color);

		return color;
	}

	/// <summary>
	/// Normalises clr first; anything outside the seven base colours returns false.
	/// </summary>
	public bool ContainsColor(Raldevex.E_CELL clr)
	{
		int index = _Color_To_Index(clr);
		if(index < 0) {
			return false;
		}

		return m_color_count[index] > 0;
	}

	/// <summary>
	/// Inverse of _Color_To_Index; an index outside 0 to 6 falls back to RED_EMPTY.
	/// </summary>
	Raldevex.E_CELL _Index_To_Color(int index)
	{
		switch(index) {
		case 0: return E_CELL.RED_EMPTY;
		case 1: return E_CELL.YELLOW_EMPTY;
		case 2: return E_CELL.BLUE_EMPTY;
		case 3: return E_CELL.BROWN_EMPTY;
		case 4: return E_CELL.GREEN_EMPTY;
		case 5: return E_CELL.PURPLE_EMPTY;
		case 6: return E_CELL.PINK_EMPTY;
		}
		return E_CELL.RED_EMPTY;
	}

	/// <summary>
	/// Maps any variant of a base colour, through Util.ToNormalizedColor, to its slot 0 to 6, and
	/// anything else to -1.
	/// </summary>
	int _Color_To_Index(Raldevex.E_CELL clr)
	{
		switch(Util.ToNormalizedColor(clr)) {
		case E_CELL.RED_EMPTY: return 0;
		case E_CELL.YELLOW_EMPTY: return 1;
		case E_CELL.BLUE_EMPTY: return 2;
		case E_CELL.BROWN_EMPTY: return 3;
		case E_CELL.GREEN_EMPTY: return 4;
		case E_CELL.PURPLE_EMPTY: return 5;
		case E_CELL.PINK_EMPTY: return 6;
		}
		return -1;
	}

	/// <summary>
	/// Counts every ball in Balls, hanging or not.
	/// </summary>
	public void UpdateColorCount()
	{
		for(int i = 0; i < m_color_count.Length; i++) {
			m_color_count[i] = 0;
		}

		foreach(Object_Ball ball in Balls.Values) {
			int index = _Color_To_Index(ball.color);
			if(index >= 0) {
				m_color_count[index]++;
			}
		}
	}

	/// <summary>
	/// Pressing restarts the flash cycle in blind colours; releasing restores normal colours. While
	/// m_blind_mode stays true, Update flips the colours every 0.5 s.
	/// </summary>
	public void SetBlindMode(bool pressed)
	{
		if(is_fog) {
			return;
		}

		m_blind_mode = pressed;
		m_blind_time = 0;
		m_blind_toggle = true;
		if(pressed) {
			_UpdateBlindColor(true);
		}
		else {
			_UpdateBlindColor(false);
		}
	}

	/// <summary>
	/// Applies only when the blind config value is 0; otherwise nothing changes.
	/// </summary>
	void _UpdateBlindColor(bool pressed)
	{
		if(Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_BLIND) == 0) {
			foreach(var ball in Balls.Values) {
				ball.SetColor(ball.color, pressed);
			}
		}
	}

	/// <summary>
	/// Counts exact colour matches across all balls, without normalising variants.
	/// </summary>
	public int GetCount(Raldevex.E_CELL _color)
	{
		int results = 0;

		foreach(Object_Ball item in Balls.Values) {
			if(item.color == _color) {
				results++;
			}
		}
		return results;
	}

	public void WaitExplosion(float _wait_time)
	{
		// If the board is already in MOVE_WAIT, SetState ignores the repeat, so the running timer
		// continues against the new duration.
		m_waitTime = _wait_time;
		SetState(STATE.MOVE_WAIT);
	}

	// 보스 보상.
	public void WaitBoss(float _wait_time)
	{
		// Same timing as WaitExplosion, but through BOSS_SKILL.
		m_waitTime = _wait_time;
		SetState(STATE.BOSS_SKILL);
	}

	public void PushMessage(MSG _msg, int _key)
	{
		// Zero delay: the message is handled on the next dispatch.
		PushMessage(_msg, _key, 0f);
	}

	/// <summary>
	/// Inserts after every entry whose remain_time is at most the new one, keeping the list sorted
	/// and equal times in arrival order. For example, times [0, 1, 3] plus a new 1 give [0, 1, new
	/// 1, 3].
	/// </summary>
	public void PushMessage(MSG _msg, int _key, float _remain_time)
	{
		message item = new message();

		item.msg = _msg;
		item.key = _key;
		item.remain_time = _remain_time;

		int index = 0;
		foreach(var cmp in m_msg_queue) {
			if(cmp.remain_time > _remain_time) {
				break;
			}
			index++;
		}
		m_msg_queue.Insert(index, item);
	}

	/// <summary>
	/// Post-shot sequence. Unanchored balls are detached before rows and colours are recounted, and
	/// Next runs on the settled board. The wait is the longer of the caller's delay and the slowest
	/// ball's, and CHECK_ENDING is queued with that same wait, so the result is judged after the
	/// animations.
	/// </summary>
	public void Check(float _wait_time)
	{
		Instance.CheckHanging();
		Instance.UpdateRowCount();
		Instance.UpdateColorCount();

		_wait_time = Mathf.Max(_wait_time, Instance.Next());

		Instance.WaitExplosion(_wait_time);

		if(Instance.game.info.boss_enable) {
			Object_Halmang.Instance.Next();
		}

		GUI_Game_Bottom_Frame.Instance.UpdateData();
		Instance.PushMessage(MSG.CHECK_ENDING, 0, _wait_time);
	}

	/// <summary>
	/// Counts every message down by the frame time, then handles due messages from the front until
	/// one still has time left.
	/// </summary>
	public void DispatchMessage()
	{
		foreach(var msg in m_msg_queue) {
			msg.remain_time = Mathf.Max(0, msg.remain_time - Time.deltaTime);
		}

		while(m_msg_queue.Count > 0) {
			message msg = m_msg_queue[0];
			if(msg.remain_time > 0) {
				break;
			}
			m_msg_queue.RemoveAt(0);

			switch (msg.msg)
            {
            // Success waits 5 s on boss levels and 3 s for most groups; ALL_CLEAR and RESCUE use
            // End_Success without an argument.
            case MSG.CHECK_ENDING:
					GAME_RESULT res = Instance.CheckEnding();
					switch(res) {
					case GAME_RESULT.SUCCESS:
						SceneGame.Instance.UpdateScoreUI();

						if(Instance.game.info.boss_enable) {
							SceneGame.Instance.End_Success(5f);
						}
						else {
							switch(Instance.game.info.bundle_group) {
							case E_GROUP.ALL_CLEAR:
							case E_GROUP.RESCUE:
								SceneGame.Instance.End_Success();
								break;
							default:
								SceneGame.Instance.End_Success(3f);
								break;
							}
						}
						break;
					case GAME_RESULT.FAIL_BUBBLE:
					case GAME_RESULT.FAIL_TRAP_BEE:
					case GAME_RESULT.FAIL_TRAP_SKULL:
					case GAME_RESULT.FAIL_MISSION:
						SceneGame.Instance.End_Fail(res);
						break;
					}
                break;

            // The source is looked up by key. If it still exists, a random non-immune ball above
            // it is re-initialised in place as FIRE.
            case MSG.GENERATE_FIRE:
				{
                    Object_Ball fireball = null, target = null;
                    if(Balls.TryGetValue(msg.key, out fireball)) {
						target = Instance.FindBall_Up(fireball);
						if(target != null) {
							target.Init(target.row, target.col, E_CELL.FIRE);
							SceneGame.Instance.CreateEffect(target.color, target.pos, target.is_shield);
							SoundMgr.PlaySound(SOUND.BGS_2, "ball_fire");
						}
					}
				}
                break;

				//겨울 맵에서 자라나는 얼음.
			case MSG.GENERATE_JAM:
				{
                    Object_Ball jamball = null, target = null;
                    if(Balls.TryGetValue(msg.key, out jamball)) {
						target = Instance.FindBall_Down(jamball);
						if(target != null) {
							target.Init(target.row, target.col, E_CELL.JAM);
							SceneGame.Instance.CreateEffect(target.color, target.pos, target.is_shield);
							SoundMgr.PlaySound(SOUND.BGS_2, "ball_jam");
						}
					}
				}
                break;

            // A hanging BEE_NEXT ball plays its effect and returns at once, so any other due
            // messages wait for the next frame.
            case MSG.BEE_NEXT:
                {
					Object_Ball ball;
                    if(Balls.TryGetValue(msg.key, out ball) && ball.is_hanging) {
						SoundMgr.PlaySound(SOUND.BGS_1, "ball_bee");
						SceneGame.Instance.CreateEffect(ball.color, ball.pos, false);
                        return;
					}
				}
                break;

            // A hanging BEE_EXPLODE ball ends the game with FAIL_TRAP_BEE after the bomb's
            // explosion time and returns at once, leaving later messages undispatched this frame.
            case MSG.BEE_EXPLODE:
                {
					Object_Ball ball;
                    if(Balls.TryGetValue(msg.key, out ball) && ball.is_hanging) {
						SoundMgr.PlaySound(SOUND.BGS_1, "ball_bee_end", false, 1f, 0, 0.5f);
						SceneGame.Instance.End_Fail(GAME_RESULT.FAIL_TRAP_BEE, Util.GetBubbleExplodingTime(E_CELL.BOMB), false);
                        return;
                    }
                }
                break;
            }
		}
	}
}
