/*
 * Runs one bubble-shooting round as a timed state machine: Preview moves the board view into place
 * and loads two bullets, Update counts time in the current state and advances it, and SetState
 * runs each state's entry actions and restarts the timer. The public End_Success, End_Fail, Shoot,
 * GainBullet and Spray methods are how game objects push the round forward, while the static
 * Instance gives them access to this scene object. Bullet slots, remaining bullets, score and
 * board state are shared with Root, Information and Object_Ball_List, so the order of these calls
 * decides what the player sees. The finish then runs through scoring or failure states, saves the
 * result and ends in END.
 */
using UnityEngine;
using Raldevex;

public class SceneGame : MonoBehaviour {

	//////////////////////////////////////////////////////////////////////////
	// Const
	public enum STATE
	{
		/// <summary>
		/// Only SetState changes the current value, and only Update and the public methods call it.
		/// NO_BUBBLE_0 to NO_BUBBLE_2 belong to none of the is_preview, is_playing or is_ending
		/// groups below.
		/// </summary>
		INIT,
		WAIT,
		PREVIEW_0,
		PREVIEW_1,
		PREVIEW_2,
		TUTORIAL,
		READY,
		GO,
		PLAYING,
		NO_BUBBLE_0,
		NO_BUBBLE_1,
		NO_BUBBLE_2,
		SUCCESS_WAITING,
		SUCCESS_SCORING_1,
		SUCCESS_SCORING_2,
		SUCCESS_SCORING_3,
		FAIL_WAITING,
		FAIL_MESSAGE,
		END,
		ERROR_LOAD,
	}
	
	/// <summary>
	/// Set in Awake and cleared in OnDisable, so Instance is null whenever this scene object is
	/// disabled.
	/// </summary>
	private static SceneGame ms_Instance = null;
	
	//////////////////////////////////////////////////////////////////////////
	// Member

	public Transform prefab_Root;

	public Transform prefab_GUI_Game_Config_Frame;
	public Transform prefab_GUI_Game_ConnectionFail;
	public Transform prefab_GUI_Game_Failure_Frame;
	public Transform prefab_GUI_Game_MoreTurn;
	public Transform prefab_GUI_Game_Quest_Frame;
	public Transform prefab_GUI_Game_Result_Frame;
	public Transform prefab_GUI_Game_Tutorial_Common_Boss;
	public Transform prefab_GUI_Game_Tutorial_Common_Normal;
	public Transform prefab_GUI_Game_Tutorial_Boss;
	public Transform prefab_GUI_Game_Tutorial_Boss_Fog;
	public Transform prefab_GUI_Game_Tutorial_Bubble;
	public Transform prefab_GUI_Game_Tutorial_Item_Bomb;
	public Transform prefab_GUI_Game_Tutorial_Item_Guide;
	public Transform prefab_GUI_Game_Tutorial_Item_Rainbow;
	public Transform prefab_GUI_Game_Tutorial_Item_Shield;
	public Transform prefab_GUI_Game_Tutorial_Item_Telescope;
	public Transform prefab_GUI_Game_Tutorial_Shooting;
	
	public Transform prefab_GUI_Game_Reward_Frame;
	public Transform prefab_Object_Skelecton;

	public UIRoot 	ui_root;
	public Transform preview;
	public Transform Panel_UI_0;
	public Transform Panel_UI_1;
	public Transform pool;
	
	public Transform prefab_effect_arrow;
	public Transform prefab_effect_bee_next;
	public Transform prefab_effect_boom;
	public Transform prefab_effect_button_on;
	public Transform prefab_effect_coin;
	public Transform prefab_effect_fire;
	public Transform prefab_effect_fog;
	public Transform prefab_effect_fog_off;
	public Transform prefab_effect_ice;
	public Transform[] prefab_effect_ink;
	public Transform prefab_effect_jam;
	public Transform prefab_effect_lightning;
	public Transform prefab_effect_minus;
	public Transform prefab_effect_plus;
	public Transform prefab_effect_rainbow;
	public Transform prefab_effect_spark;
	public Transform prefab_effect_star;
	public Transform prefab_effect_star_large;
	public Transform prefab_effect_star_large_left;
	public Transform prefab_effect_star_large_right;
	public Transform prefab_effect_wood;

	public static SceneGame Instance 
	{
		get { return ms_Instance; }
	}
	
	/// <summary>
	/// Two bullet slots. Slot 1 is the bullet fired next, and slot 0 waits behind it and moves into
	/// slot 1 after each shot. Either slot may be null when too few bullets remain.
	/// </summary>
	private Object_Bullet[] 	m_bullets 				= new Object_Bullet[2];
	private Raldevex.E_CELL		m_back_up_color;
	/// <summary>
	/// Defaults to SUCCESS and changes only in the final branch of End_Fail, so it reports the last
	/// failure that actually entered FAIL_WAITING.
	/// </summary>
	private GAME_RESULT			m_reason				= GAME_RESULT.SUCCESS;

	public Object_Bullet[] bullets{ get { return m_bullets;          } }

	public Raldevex.E_CELL back_up_color{
		get{ return m_back_up_color;}
		set{ m_back_up_color = value;}
	}
	
	public GAME_RESULT reason { get { return m_reason; } }
	
	//////////////////////////////////////////////////////////////////////////
	// Member
	
	private STATE 		m_State 			= STATE.INIT;
	/// <summary>
	/// Seconds since the last state change. SetState resets it, so every threshold in Update counts
	/// from entry into the current state.
	/// </summary>
	private float 		m_elapsedTime 		= 0.0f;
	/// <summary>
	/// Delay chosen by End_Success or End_Fail and read by the NO_BUBBLE_1, SUCCESS_WAITING and
	/// FAIL_WAITING states.
	/// </summary>
	private float		m_wait_time			= 0.0f;
	
	/// <summary>
	/// Set to true the first time End_Fail turns a FAIL_BUBBLE into the NO_BUBBLE offer. Nothing
	/// here clears it, so a later FAIL_BUBBLE in the same scene goes straight to FAIL_WAITING.
	/// </summary>
	private bool		m_purchase_bubble	= false;

	public STATE  State  { get { return m_State;  } }
	/// <summary>
	/// Set only by Spray. SUCCESS_SCORING_2 waits until it reaches zero or below, and nothing in
	/// this class lowers it.
	/// </summary>
	public int	spray_count	{ get;set; }


	/// <summary>
	/// Cell remapping table, filled with the identity in Awake and then shuffled in blocks of
	/// seven. Preview uses it to turn a stage's starting bullet colour into the shuffled colour.
	/// </summary>
	private E_CELL[] m_replace = new E_CELL[75];
	public E_CELL[] replace { get { return m_replace; } }
	
	public bool is_preview{ 
		get { 
			switch(m_State)
			{
			case STATE.PREVIEW_0:
			case STATE.PREVIEW_1:
			case STATE.PREVIEW_2:
				return true;
			default:
				return false;
			}
		} 
	}
	
	/// <summary>
	/// Includes GO as well as PLAYING, so End_Success and End_Fail are accepted during the GO
	/// signal, before PLAYING begins.
	/// </summary>
	public bool is_playing{ 
		get { 
			switch(m_State)
			{
			case STATE.GO:
			case STATE.PLAYING:
				return true;
			default:
				return false;
			}
		} 
	}
	
	/// <summary>
	/// Show_Config checks this so the settings frame cannot open once the round is finishing.
	/// </summary>
	public bool is_ending{ 
		get { 
			switch(m_State)
			{
			case STATE.SUCCESS_WAITING: 
			case STATE.SUCCESS_SCORING_1: 
			case STATE.SUCCESS_SCORING_2: 
			case STATE.SUCCESS_SCORING_3: 
			case STATE.FAIL_WAITING:
			case STATE.FAIL_MESSAGE:
			case STATE.END: 
				return true;
			default:
				return false;
			}
		} 
	}


	//////////////////////////////////////////////////////////////////////////
	// Unity 

	void Awake () 
	{
		// Set before anything else so other objects created during Awake can already reach
		// Instance.
		ms_Instance = this;
		
		if( Root.Instance == null )
		{
			Instantiate(prefab_Root);
		}

		// Root.Instance is used right away, with the scene's UI root, whether it existed already
		// or was just instantiated.
		Root.Instance.Init(ui_root);
		
		for(int i = 0; i < m_replace.Length; ++i)
		{
			// Identity mapping first. For example, index 9 holds cell value 9 until a swap moves
			// it.
			m_replace[i] = (E_CELL)i; 
		}

		// Ten random swaps, each choosing two block numbers from 0 to 6. Random.Range with int
		// arguments excludes the upper bound, so 7 is never picked.
		for(int i = 0; i < 10; ++i)
		{
			int a = Random.Range(0, 7);
			int b = Random.Range(0, 7);
			_SwapReplaceTable(a, b);
		}
	}	

	/// <summary>
	/// Swaps the seven entries starting at 2+a*7 with the seven starting at 2+b*7. For example, a=1
	/// and b=3 swap indices 9–15 with 23–29. Blocks 0 to 6 cover indices 2–50, so indices 0, 1 and
	/// 51–74 always keep their identity values.
	/// </summary>
	void _SwapReplaceTable(int a, int b)
	{	
		// Equal blocks would swap with themselves, so this returns early.
		if( a == b )
		{
			return;
		}
		
		for(int i = 0; i < 7; ++i)
		{
			E_CELL temp = m_replace[(2+a*7)+i];
			m_replace[(2+a*7)+i] = m_replace[(2+b*7)+i];
			m_replace[(2+b*7)+i] = temp;
		}
	}

	void OnDisable()
	{
		ms_Instance = null;
	}
	
	void Update () 
	{
		// Time is added before the switch, so each state's threshold compares against the time
		// that includes this frame.
		m_elapsedTime += Time.deltaTime;
		
		switch(m_State)
		{
		case STATE.PREVIEW_0:
		{
			if( m_elapsedTime > 0.5f )
			{
				SetState(STATE.PREVIEW_1);
			}
		}
		break;
		case STATE.PREVIEW_1:
		{
			// The scroll pauses while Root is busy or while the settings frame is open, and
			// resumes where it stopped.
			if( Root.is_idle == false )
			{
				break;
			}
			
			if( GUI_Game_Config_Frame.Instance != null )
			{
				break;
			}
			
			float diffy = preview.localPosition.y;
			// Moves the view up 200 units per second and clamps at 0. For example, a start of −250
			// from Preview needs 1.25 seconds.
			diffy = Mathf.Min(0, diffy + (200f * Time.deltaTime));
			
			preview.localPosition = new Vector3(0f, diffy, 0f);
			
			if( diffy >= 0f )
			{
				SetState(STATE.PREVIEW_2);
			}
		}
		break;
		case STATE.PREVIEW_2:
		{
			if( m_elapsedTime > 0.5f )
			{
				// A config value of 0 shows the tutorial first. Any other value skips straight to
				// READY through ReadyGo.
				if( Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_TUTORIAL) == 0 )
				{
					SetState(STATE.TUTORIAL);
				}
				else
				{
					ReadyGo();
				}
			}
		}
		break;
		// Update never leaves TUTORIAL or PLAYING by itself. Those states change only when a
		// public method such as ReadyGo, End_Success, End_Fail or SetState is called.
		case STATE.TUTORIAL:
		{
		}
		break;
		case STATE.READY:
		{
			if( m_elapsedTime > 1.5f )
			{
				SetState(STATE.GO);
			}
		}
		break;
		case STATE.GO:
		{
			if( m_elapsedTime > 2.0f )
			{
				SetState(STATE.PLAYING);
			}
		}
		break;
		case STATE.PLAYING:
		{
		}
		break;
		case STATE.NO_BUBBLE_0:
		{
			// Two seconds after End_Fail started the NO_BUBBLE offer, the fail signal shows. After
			// a further m_wait_time, NO_BUBBLE_2 opens the more-turn panel.
			if( m_elapsedTime > 2.0f )
			{
				SetState( STATE.NO_BUBBLE_1 );
			}
		}
		break;
		case STATE.NO_BUBBLE_1:
		{
			if( m_elapsedTime > m_wait_time )
			{
				SetState( STATE.NO_BUBBLE_2 );
			}
		}
		break;
		case STATE.SUCCESS_WAITING:
		{
			if( m_elapsedTime > m_wait_time )
			{
				SetState( STATE.SUCCESS_SCORING_1 );
			}
		}
		break;
		case STATE.SUCCESS_SCORING_1:
		{
			if( m_elapsedTime > 2.0f )
			{
				// Remaining bullets become celebratory spray shots. With zero remaining,
				// spray_count is 0 and SUCCESS_SCORING_2 passes on the next frame.
				Spray( Information.Instance.game_bullet_remain );
				SetState( STATE.SUCCESS_SCORING_2 );
			}
		}
		break;
		case STATE.SUCCESS_SCORING_2:
		{
			if( spray_count <= 0 )
			{
				SetState( STATE.SUCCESS_SCORING_3 );
			}
		}
		break;
		case STATE.SUCCESS_SCORING_3:
		{
			if( m_elapsedTime >= 1.5f )
			{
                // Balls are cleared only after the stage-clear call, and both happen before the
                // save request is sent.
                Information.Instance.OnStageClear_0(Information.Instance.playing_episode, Information.Instance.playing_stage);
                Object_Ball_List.Instance.Clear();
                
                // Episodes whose last digit is 3, 6 or 9 enter this branch, but only episode 9
                // together with game_is_current takes the event request. For example, episode 13
                // gives 3 and still calls Request_SaveResult, just like the default case.
                switch (Information.Instance.playing_episode%10)
                {
                    case 3:
                    case 6:
                    case 9:
                        
                        if (Information.Instance.game_is_current && Information.Instance.playing_episode == 9)
                        {
                            // EVENT 8주차 마지막 점수 저장은 예외
                            WebManager.Instance.Request_Event_Episode(Information.Instance.playing_episode);
                        }
                        else
                        {
                            // 일반
                            WebManager.Instance.Request_SaveResult(Information.Instance.game_is_high_score, Information.Instance.playing_episode, Information.Instance.playing_stage, Information.Instance.game_score, Information.Instance.game_stars);
                        }
                        
                        break;
                    
                    default:
                        
                        WebManager.Instance.Request_SaveResult(Information.Instance.game_is_high_score, Information.Instance.playing_episode, Information.Instance.playing_stage, Information.Instance.game_score, Information.Instance.game_stars);
                        
                        break;
                }
                
                SetState( STATE.END );
            }
		}
		break;
		case STATE.FAIL_WAITING:
		{
			if( m_elapsedTime > m_wait_time )
			{
				SetState(STATE.FAIL_MESSAGE);
			}
		}
		break;
		case STATE.FAIL_MESSAGE:
		{
			// The failure message stays for 3.5 seconds before balls are cleared and the failure
			// frame opens under Panel_UI_1.
			if( m_elapsedTime >= 3.5f )
			{
                Object_Ball_List.Instance.Clear();
                
				Transform prefab = (Transform)Instantiate(Instance.prefab_GUI_Game_Failure_Frame);
				prefab.parent = Instance.Panel_UI_1;
				prefab.localScale = Vector3.one;
				
				SetState(STATE.END);
			}
		}
		break;
		default:
		{
		}
		break;
		}
	}
	
	public void SetState(STATE to)
	{
		// Setting the same state again does nothing, so entry actions do not repeat and the timer
		// is not reset.
		if( m_State == to )
		{
			return;
		}
		
		m_State = to;
		m_elapsedTime = 0f;
		
		switch(m_State)
		{
		case STATE.PREVIEW_2:
		{
			// Snaps the view to rest in case the scroll stepped past or was interrupted.
			preview.localPosition = Vector3.zero;
		}
		break;
		case STATE.TUTORIAL:
		{
			// Each entry into gameplay, success or failure closes an open settings frame first, so
			// it cannot stay over the new screen.
			if( GUI_Game_Config_Frame.Instance != null )
			{
				Destroy(GUI_Game_Config_Frame.Instance.gameObject);
			}
			
			Object_Starter.Instance.Show();
			GUI_Game_Replace.Instance.Show();
			GUI_Game_Bottom_Frame.Instance.Show();
			
			SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
			
			Transform prefab = null;
			
			// Specific tutorials get their own prefab, the listed bubble kinds share the bubble
			// tutorial, and any other value picks the common boss or normal tutorial by
			// boss_enable.
			switch(Object_Ball_List.Instance.game.info.tutorial)
			{
			case Raldevex.E_TUTORIAL.BOSS: 			prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Boss); break;
			case Raldevex.E_TUTORIAL.SKILL_FOG: 		prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Boss_Fog); break;
			case Raldevex.E_TUTORIAL.ITEM_BOMB:		prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Item_Bomb); break;
			case Raldevex.E_TUTORIAL.ITEM_GUIDE:		prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Item_Guide); break;
			case Raldevex.E_TUTORIAL.ITEM_RAINBOW:	prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Item_Rainbow); break;
			case Raldevex.E_TUTORIAL.ITEM_SHIELD:	prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Item_Shield); break;
			case Raldevex.E_TUTORIAL.ITEM_TELESCOPE:	prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Item_Telescope); break;
			case Raldevex.E_TUTORIAL.SHOOTING:		prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Shooting); break;
			
			case Raldevex.E_TUTORIAL.ANIMAL:
			case Raldevex.E_TUTORIAL.ARROW:
			case Raldevex.E_TUTORIAL.COIN:
			case Raldevex.E_TUTORIAL.EMPTY:
			case Raldevex.E_TUTORIAL.FIRE:
			case Raldevex.E_TUTORIAL.ICE:
			case Raldevex.E_TUTORIAL.INK:
			case Raldevex.E_TUTORIAL.JAM:
			case Raldevex.E_TUTORIAL.LIGHTNING:
			case Raldevex.E_TUTORIAL.PLUS:
			case Raldevex.E_TUTORIAL.MINUS:
			case Raldevex.E_TUTORIAL.SKULL:
			case Raldevex.E_TUTORIAL.STAR:
			case Raldevex.E_TUTORIAL.STONE:
			case Raldevex.E_TUTORIAL.STEEL:
			case Raldevex.E_TUTORIAL.THORN:
			case Raldevex.E_TUTORIAL.WOOD1:
			case Raldevex.E_TUTORIAL.WOOD2: prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Bubble); break;
			
			default:
			{
				if( Object_Ball_List.Instance.game.info.boss_enable )
				{
					prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Common_Boss);
				}
				else
				{
					prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Tutorial_Common_Normal);
				}
			}
			break;
			}
			
			GUI_Game_Tutorial gui = prefab.GetComponent<GUI_Game_Tutorial>();
			// Init runs before the tutorial is parented under the UI root and its position and
			// scale are reset.
			gui.Init( Object_Ball_List.Instance.game.info.tutorial );
			
			prefab.parent = Instance.ui_root.transform;
			prefab.localPosition = Vector3.zero;
			prefab.localScale = Vector3.one;
		}
		break;
		case STATE.READY:
		{
			if( GUI_Game_Config_Frame.Instance != null )
			{
				Destroy(GUI_Game_Config_Frame.Instance.gameObject);
			}
			
			Object_Starter.Instance.Show();
			GUI_Game_Replace.Instance.Show();
			GUI_Game_Bottom_Frame.Instance.Show();
			GUI_Game_Signal.Instance.Show_Ready();
			
			
			SoundMgr.PlaySound(SOUND.BGS_NPC, "game_ready");
		}
		break;
		case STATE.GO:
		{
			GUI_Game_Signal.Instance.Show_Go();
			
			SoundMgr.PlaySound(SOUND.BGS_NPC, "game_go");
		}
		break;
		case STATE.PLAYING:
		{
		}
		break;
		case STATE.NO_BUBBLE_0:
		{
		}
		break;
		case STATE.NO_BUBBLE_1:
		{
			GUI_Game_Signal.Instance.Show_Fail();
		}
		break;
		case STATE.NO_BUBBLE_2:
		{
			Show_MoreTurn();
		}
		break;
		case STATE.SUCCESS_WAITING:
		{
			if( GUI_Game_Config_Frame.Instance != null )
			{
				Destroy(GUI_Game_Config_Frame.Instance.gameObject);
			}
		}
		break;
		case STATE.SUCCESS_SCORING_1:
		{
			SoundMgr.StopSound(SOUND.BGM);
			SoundMgr.PlaySound(SOUND.BGS_BULLET, "bgm_game_success");
			
			Object_Boy.Instance.Victory();
			Object_Girl.Instance.Victory();
			GUI_Game_Signal.Instance.Show_Success();
			
			// Bullets go back to the pool before the balls start disappearing, so none stay on
			// screen during scoring.
			ClearBullets();
			
			int row_number = Object_Ball_List.Instance.row_number;
			
			foreach(Object_Ball ball in Object_Ball_List.Instance.Balls.Values)
			{
				// Delay grows by 0.2 seconds per row below row_number. For example, with
				// row_number 8, a ball in row 5 waits 0.6 seconds.
				float row_elapsed = (float)(row_number - ball.row );
				ball.DisAppear(0.2f * row_elapsed);
			}
		}
		break;
		case STATE.FAIL_WAITING:
		{
			SoundMgr.StopSound(SOUND.BGM);
			
			if( GUI_Game_Config_Frame.Instance != null )
			{
				Destroy(GUI_Game_Config_Frame.Instance.gameObject);
			}
			
			ClearBullets();
			
			Object_Boy.Instance.Fail();
			Object_Girl.Instance.Fail();
		}
		break;
		case STATE.FAIL_MESSAGE:
		{
			SoundMgr.StopSound(SOUND.BGM);
			// Played on the bullet sound channel after BGM is stopped again, so the fail tune
			// plays even if music restarted during FAIL_WAITING.
			SoundMgr.PlaySound(SOUND.BGS_BULLET, "bgm_game_fail");
			
			if( GUI_Game_Config_Frame.Instance != null )
			{
				Destroy(GUI_Game_Config_Frame.Instance.gameObject);
			}
			
			// In boss stages the boss also celebrates the player's failure with a voice line.
			if( Object_Ball_List.Instance.game.info.boss_enable )
			{
				SoundMgr.PlaySound(SOUND.BGS_NPC, "halmang_win");
				Object_Halmang.Instance.Victory();
			}
			
			GUI_Game_Signal.Instance.Show_Fail();
		}
		break;
		}
	}
	
	/// <summary>
	/// Hides each bullet and returns it to Root's pool, then empties both slots. Null slots are
	/// skipped, so a second call finds nothing to return.
	/// </summary>
	public void ClearBullets()
	{
		foreach(Object_Bullet bullet in m_bullets)
		{
			if( bullet == null )
			{
				continue;
			}
			
			bullet.Hide();
			Root.Instance.PushBullet(bullet);
		}
		
		m_bullets[0] = null;
		m_bullets[1] = null;
	}

	public void Preview()
	{
		// Starts the view lower for taller boards. For example, 10 rows give −550+300 = −250,
		// which PREVIEW_1 then scrolls back up to 0.
		float diffy = ( -55f * Object_Ball_List.Instance.row_number ) + 300f;
		preview.localPosition = new Vector3( 0, diffy, 0 );
		
		Raldevex.DocBundleInfo bundle = Object_Ball_List.Instance.game.info;
		
		// Slot 0 always takes a random colour from the board and waits in APPEAR_WAIT. Slot 1, the
		// first shot, waits in PREPARE_WAIT.
		m_bullets[0] = Root.Instance.PopBullet();
		m_bullets[0].InitColor( Object_Ball_List.Instance.GetRandomColor());
		m_bullets[0].SetState( Object_Bullet.STATE.APPEAR_WAIT);

		if( bundle.bullet_begin_1 != E_CELL.DELETED )
		{
			m_bullets[1] = Root.Instance.PopBullet();
			// A stage-defined first bullet colour goes through the shuffled replace table, so it
			// follows the same colour shuffle as the rest of the stage.
			m_bullets[1].InitColor( m_replace[(int)bundle.bullet_begin_1]);
			m_bullets[1].SetState( Object_Bullet.STATE.PREPARE_WAIT);
		}
		else
		{
			m_bullets[1] = Root.Instance.PopBullet();
			m_bullets[1].InitColor( Object_Ball_List.Instance.GetRandomColor());
			m_bullets[1].SetState( Object_Bullet.STATE.PREPARE_WAIT);
		}
		
		Object_Starter.Instance.Hide_Guide();

		// Called last so both bullets and the view position are ready when PREVIEW_0 starts
		// counting.
		SetState( STATE.PREVIEW_0 );
	}
	
	public void ReadyGo()
	{
		Object_Halmang.Instance.Wait();
		// The ball list is put into WAIT before READY starts the 1.5 second READY and 2 second GO
		// countdown.
		Object_Ball_List.Instance.SetState( Object_Ball_List.STATE.WAIT );
		
		SetState( STATE.READY );
	}
	
	public void End_Success() 
	{
		End_Success (1f);
	}

	public void End_Success(float _wait_time) 
	{
		// Calls outside GO or PLAYING are ignored, so a second finish after the round has ended
		// does nothing.
		if( !is_playing ) 
		{
			return;
		}
		
		m_wait_time = _wait_time;
		
		SetState( STATE.SUCCESS_WAITING );
		// The ball list is moved to END after this object enters SUCCESS_WAITING.
		Object_Ball_List.Instance.SetState( Object_Ball_List.STATE.END );
	}
	
	public void End_Fail(GAME_RESULT _reason) 
	{
		End_Fail (_reason, 1.5f, false);
	}

	public void End_Fail(GAME_RESULT _reason, float _wait_time, bool _force) 
	{
		// _force lets a failure through even outside GO or PLAYING. Otherwise, a call made during
		// the NO_BUBBLE states would be ignored.
		if( !is_playing &&  _force == false ) 
		{
			return;
		}
		
		// The first non-forced FAIL_BUBBLE becomes the NO_BUBBLE offer instead of a failure.
		// m_reason and the ball list state are left unchanged on this path.
		if( _reason == GAME_RESULT.FAIL_BUBBLE && m_purchase_bubble == false && _force == false)
		{
			SoundMgr.PlaySound(SOUND.BGS_PC, "result_surprise");
			
			m_purchase_bubble = true;
			
			m_wait_time = _wait_time; 
			Object_Boy.Instance.Fail();
			Object_Girl.Instance.Fail();
			
			SetState( STATE.NO_BUBBLE_0 );
		}
		else
		{
			m_wait_time = _wait_time; 
			m_reason = _reason;
			SetState( STATE.FAIL_WAITING );
			Object_Ball_List.Instance.SetState( Object_Ball_List.STATE.END );
		}
	}
	
	public void End_Quit()
	{
		SoundMgr.StopAllSound();
		ClearBullets();
		Object_Ball_List.Instance.Clear();
		// Fades in the loading screen and asks Root to move to GAME_CLEAR with a 0.5 delay, after
		// all sounds, bullets and balls are cleared.
		GUI_Common_Loading.Instance.FadeIn();
		Root.Instance.SetState( ROOT_STATE.GAME_CLEAR, 0.5f );
	}
	
	public void GainBullet(int _gain)
	{
		if( _gain > 0 )
		{
			Information.Instance.game_bullet_remain += _gain;
			
			// Slot 0 is filled only when at least two bullets remain, and slot 1 whenever at least
			// one remains. For example, 0+1 gives 1, which fills only slot 1. Slots that already
			// hold a bullet keep it.
			if( Information.Instance.game_bullet_remain >= 2)
			{
				if( Instance.bullets[0] == null )
				{
					Instance.bullets[0] = Root.Instance.PopBullet();
					Instance.bullets[0].InitColor( Object_Ball_List.Instance.GetRandomColor());
					Instance.bullets[0].SetState( Object_Bullet.STATE.APPEAR_WAIT);
				}
			}
			
			if( Information.Instance.game_bullet_remain >= 1)
			{
				
				if( Instance.bullets[1] == null )
				{
					Instance.bullets[1] = Root.Instance.PopBullet();
					Instance.bullets[1].InitColor( Object_Ball_List.Instance.GetRandomColor());
					Instance.bullets[1].SetState( Object_Bullet.STATE.PREPARE_WAIT);
				}
			}
		}
		else if( _gain < 0 )
		{
            // Warns only when the count crosses from above 10 to 10 or below. For example, 12−3=9
            // warns, while 10−1 does not because it was not above 10.
            if(Information.Instance.game_bullet_remain > 10 &&
                Information.Instance.game_bullet_remain + _gain <= 10)
            {
				GUI_Game_Signal.Instance.Warning();
			}
			
			// Clamped at zero, so large losses cannot make the count negative.
			Information.Instance.game_bullet_remain = Mathf.Max( 0, Information.Instance.game_bullet_remain + _gain );
			
			// Bullets are removed only when the new count is 0 (both slots) or 1 (slot 0). Counts
			// of 2 or more leave the slots as they are.
			switch( Information.Instance.game_bullet_remain )
			{
			case 0:
			{
				if( Instance.bullets[0] != null )
				{
					Instance.bullets[0].Hide();
					Root.Instance.PushBullet( Instance.bullets[0] );
					Instance.bullets[0] = null;
				}
				
				if( Instance.bullets[1] != null )
				{
					Instance.bullets[1].Hide();
					Root.Instance.PushBullet( Instance.bullets[1] );
					Instance.bullets[1] = null;
				}
			}
			break;
			case 1:
			{
				if( Instance.bullets[0] != null )
				{
					Instance.bullets[0].Hide();
					Root.Instance.PushBullet( Instance.bullets[0] );
					Instance.bullets[0] = null;
				}
			}
			break;
			}
		}
	}
	
	public void Shoot()
	{
		// When the board refuses a shot, only the boy's animation is reset. No bullet or count
		// changes.
		if( Object_Ball_List.Instance.can_shoot == false )
		{
			Object_Boy.Instance.Idle();
			return;
		}

		if( Information.Instance.game_bullet_remain == 0 )
		{
			return;
		}

		Information.Instance.game_bullet_remain--;
		
        // Fires once, when the count drops from 11 to exactly 10, matching GainBullet's crossing
        // check.
        if(Information.Instance.game_bullet_remain == 10)
        {
			GUI_Game_Signal.Instance.Warning();
		}
		
		// The int overload of Random.Range returns 0 or 1, so both shot sounds are equally likely.
		int rand = Random.Range(0, 2);
		
		switch( rand )
		{
		case 0: 	SoundMgr.PlaySound(SOUND.BGS_PC, "ball_shoot_1");	break;
		default:	SoundMgr.PlaySound(SOUND.BGS_PC, "ball_shoot_2");	break;
		}
		
		Raldevex.E_CELL color = Object_Ball_List.Instance.GetRandomColor();
		Raldevex.E_CELL prev_color = color;
		
		// If both loaded bullets and the new colour all match, the colour is re-rolled up to 100
		// times to find a different one. This happens only when the board has more than one
		// colour, and the colour stays the same if every roll matches.
		if( Instance.bullets[0] != null && Instance.bullets[1] != null &&
		    Instance.bullets[0].color == Instance.bullets[1].color && Instance.bullets[0].color == color )
		{
			int count = Object_Ball_List.Instance.GetColorCount();
			
			if( count > 1 )
			{
				for(int i = 0; i < 100; ++i)
				{
					color = Object_Ball_List.Instance.GetRandomColor();
					
					if( color != prev_color )
					{
						break;
					}
				}
			}
		}
		
		if( Instance.bullets[1] != null )
		{
			Object_Boy.Instance.Shoot();
			// Slot 1 fires, and slot 0 moves forward into slot 1 with a start delay. The new
			// colour then fills slot 0 only if more than one bullet remains after this shot.
			Instance.bullets[1].Shoot();
			
			Instance.bullets[1] = Instance.bullets[0];
			
			if( Instance.bullets[1] != null )
			{
				Instance.bullets[1].SetState(Object_Bullet.STATE.PREPARE_START_DELAY);
			}
		}

		// Counts after the decrement. For example, 2 before the shot gives 1 here, so slot 0
		// becomes empty and only the moved bullet stays loaded.
		if( Information.Instance.game_bullet_remain > 1 )
		{
			Instance.bullets[0] = Root.Instance.PopBullet();
			Instance.bullets[0].InitColor( color);
			Instance.bullets[0].SetState(Object_Bullet.STATE.APPEAR_START_DELAY);
			
			Object_Girl.Instance.Shoot();
		}
		else
		{
			Instance.bullets[0] = null;
		}
		
		
		// Each active bomb or rainbow item is charged on every shot fired while its flag is set.
		if( Information.Instance.use_bomb ) 	
		{
			Information.Instance.OnUseItem(Raldevex.E_ITEM.BOMB);
		}
		
		if( Information.Instance.use_rainbow ) 
		{
			Information.Instance.OnUseItem(Raldevex.E_ITEM.RAINBOW);
		}
		
		GUI_Game_Bottom_Frame.Instance.UpdateData();
		Object_Ball_List.Instance.UpdateColorCount();
		// The bottom frame is refreshed both before and after the ball list switches to PROCESS.
		Object_Ball_List.Instance.SetState( Object_Ball_List.STATE.PROCESS );
		
		GUI_Game_Bottom_Frame.Instance.UpdateData();
	}
	
	public void Spray(int cnt)
	{
		// 추 이펙트에 들어있는 색갈이랑 같아야한다. 
		// RED, YELLOW, GREEN, BLUE, PURPLE, GRAY
		E_CELL[] colors = new E_CELL[]{ E_CELL.RED_EMPTY, E_CELL.YELLOW_EMPTY, E_CELL.GREEN_EMPTY, E_CELL.BLUE_EMPTY, E_CELL.PURPLE_EMPTY, E_CELL.PINK_EMPTY};
		
		// The count is set before any spray bullet launches, so SUCCESS_SCORING_2 sees the full
		// number.
		spray_count = cnt;
		
		for(int i = 0; i < cnt; ++i)
		{
			Raldevex.E_CELL spray_color = colors[Random.Range(0, colors.Length)];
			Object_Bullet bullet = Root.Instance.PopBullet();
			bullet.transform.parent = Root.Instance.pool_obj;
			bullet.transform.localPosition = Object_Starter.Instance.transform.localPosition;
			bullet.transform.localScale = Vector3.one;
			// Launches are staggered by 0.08 seconds and scored by 1-based position. For example,
			// i=3 starts after 0.24 seconds and scores GetBubbleScore_Spray(4).
			bullet.Spray(spray_color, i * 0.08f, Util.GetBubbleScore_Spray(i+1));
		}
	}
	
	/// <summary>
	/// Refreshes the mission panel that matches the stage group. SCORE and DROP share the
	/// score panel, and other groups update only the top and bottom frames.
	/// </summary>
	public void UpdateScoreUI()
	{
		switch(Object_Ball_List.Instance.game.info.bundle_group)
		{
		case Raldevex.E_GROUP.COLLECT:	GUI_Game_Mission_Collect.Instance.UpdateData();		break;
		case Raldevex.E_GROUP.RESCUE:		GUI_Game_Mission_Rescue.Instance.UpdateData();		break;
		case Raldevex.E_GROUP.SCORE:
		case Raldevex.E_GROUP.DROP:	GUI_Game_Mission_Score.Instance.UpdateData();		break;
		}
		
		// The top and bottom frames are refreshed for every group, including groups with no
		// mission panel case.
		GUI_Game_Top_Frame.Instance.UpdateData();
		GUI_Game_Bottom_Frame.Instance.UpdateData();
	}
	
	public void UpdateBullets(bool _reset)
	{
		// Item bubbles keep their colour. Normal bullets are recoloured when _reset is set or when
		// their colour is no longer on the board, and null slots are skipped.
		if( m_bullets[0] != null )
		{
			if(Util.IsBubbleItem( m_bullets[0].color ) == false )
			{
				if( _reset || Object_Ball_List.Instance.ContainsColor( m_bullets[0].color ) == false )
				{
					m_bullets[0].InitColor( Object_Ball_List.Instance.GetRandomColor() );
				}
			}
		}
		
		if( m_bullets[1] != null )
		{
			if(Util.IsBubbleItem( m_bullets[1].color ) == false )
			{
				if( _reset || Object_Ball_List.Instance.ContainsColor( m_bullets[1].color ) == false )
				{
					m_bullets[1].InitColor( Object_Ball_List.Instance.GetRandomColor() );
				}
			}
		}
	}
	
	/// <summary>
	/// Adds the score immediately. The flying score blink appears only in SCORE stages,
	/// moving from the hit point (relative to the camera) toward the score mission UI.
	/// </summary>
	public void Score(Vector3 _pos, int _score)
	{
		Information.Instance.game_score += _score;
		
		Raldevex.DocBundleInfo info = Object_Ball_List.Instance.game.info;
		Vector3 blink_pos = _pos - Camera_Obj.Instance.pos;
		
		switch(info.bundle_group)
		{
		case Raldevex.E_GROUP.SCORE:
		{
			Object_Blink blink = Root.Instance.PopBlink(blink_pos);
			// The blink's last argument gives it a random value from 1.0 to 1.5.
			blink.Play( Object_Blink.FUNCTION.SCORE, 
			           blink_pos, 
			           GUI_Game_Mission_Score.Instance.transform.localPosition, 
			           _score, 
			           1.0f + Random.Range(0f,0.5f)
			           );
		}
		break;
		}
		
		// Runs for every group, so the top frame shows the new score even when no blink plays.
		GUI_Game_Top_Frame.Instance.UpdateData();
	}
	
	public void CreateEffect(Raldevex.E_CELL _color, Vector3 _pos, bool _shield = false)
	{
		Transform prefab = null;
		
		switch(_color)
		{
		case E_CELL.BROWN_COIN:
		case E_CELL.RED_COIN: 
		case E_CELL.PINK_COIN: 
		case E_CELL.YELLOW_COIN: 
		case E_CELL.GREEN_COIN: 
		case E_CELL.BLUE_COIN: 
		case E_CELL.PURPLE_COIN: 
		{
			// All coin colours share one effect, tilted −90 degrees on X and scaled to a quarter.
			prefab = (Transform)Instantiate( Instance.prefab_effect_coin, _pos, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos, Vector3.one * 0.25f);
		}
		break;
		case E_CELL.ARROW_LEFT_UP:			
		{
			// Arrow directions share one prefab and differ only in rotation. For example, LEFT is
			// −90 degrees on Y and RIGHT is +90.
			prefab = (Transform)Instantiate( Instance.prefab_effect_arrow, _pos, Quaternion.Euler(new Vector3(-120f, 90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.ARROW_RIGHT_UP:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_arrow, _pos, Quaternion.Euler(new Vector3(-60f, 90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.ARROW_DOWN:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_arrow, _pos, Quaternion.Euler(new Vector3(90f, 90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.ARROW_LEFT:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_arrow, _pos, Quaternion.Euler(new Vector3(0f, -90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.ARROW_LEFT_DOWN:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_arrow, _pos, Quaternion.Euler(new Vector3(120f, 90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.ARROW_RIGHT:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_arrow, _pos, Quaternion.Euler(new Vector3(0f, 90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.ARROW_RIGHT_DOWN:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_arrow, _pos, Quaternion.Euler(new Vector3(60f, 90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.BOMB:				
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_boom, _pos, Quaternion.identity);
			prefab.parent = Instance.pool;
			// The bomb uses a scale of 480 on each axis, unlike the default used by the other
			// effects.
			Util.InitEffectPos(prefab, _pos, new Vector3( 480,  480,  480));
		}		
		break;
		case E_CELL.FIRE:				
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_fire, _pos, Quaternion.identity);
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}		
		break;
		case E_CELL.ICE_1:				
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_ice, _pos, Quaternion.identity);
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}		
		break;
		case E_CELL.JAM:				
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_jam, _pos, Quaternion.identity);
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.LIGHTNING:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_lightning, _pos, Quaternion.Euler(new Vector3(0f, 90f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.WOOD:			
		case E_CELL.WOOD_2:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_wood, _pos, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.RAINBOW:			
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_rainbow, _pos, Quaternion.Euler(new Vector3(0f, 180f, 180f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		case E_CELL.STAR:						
		{
			prefab = (Transform)Instantiate( Instance.prefab_effect_star, _pos, Quaternion.Euler(new Vector3(0f, 180f, 180f)));
			prefab.parent = Instance.pool;
			Util.InitEffectPos(prefab, _pos);
		}
		break;
		// The ink array is indexed in its own order rather than by name order: purple 0, red 1,
		// blue 2, brown 3, yellow 4, pink 5, green 6. It therefore needs at least seven entries in
		// that order.
		case E_CELL.INK_PINK:				{ prefab = (Transform)Instantiate( Instance.prefab_effect_ink[5], _pos, Quaternion.identity);	prefab.parent = Instance.pool;	Util.InitEffectPos(prefab, _pos);}break;
		case E_CELL.INK_GREEN:				{ prefab = (Transform)Instantiate( Instance.prefab_effect_ink[6], _pos, Quaternion.identity);	prefab.parent = Instance.pool;	Util.InitEffectPos(prefab, _pos);}break;
		case E_CELL.INK_PURPLE:			{ prefab = (Transform)Instantiate( Instance.prefab_effect_ink[0], _pos, Quaternion.identity);	prefab.parent = Instance.pool;	Util.InitEffectPos(prefab, _pos);}break;
		case E_CELL.INK_RED:				{ prefab = (Transform)Instantiate( Instance.prefab_effect_ink[1], _pos, Quaternion.identity);	prefab.parent = Instance.pool;	Util.InitEffectPos(prefab, _pos);}break;
		case E_CELL.INK_BLUE:				{ prefab = (Transform)Instantiate( Instance.prefab_effect_ink[2], _pos, Quaternion.identity);	prefab.parent = Instance.pool;	Util.InitEffectPos(prefab, _pos);}break;
		case E_CELL.INK_YELLOW:			{ prefab = (Transform)Instantiate( Instance.prefab_effect_ink[4], _pos, Quaternion.identity);	prefab.parent = Instance.pool;	Util.InitEffectPos(prefab, _pos);}break;
		case E_CELL.INK_BROWN:			{ prefab = (Transform)Instantiate( Instance.prefab_effect_ink[3], _pos, Quaternion.identity);	prefab.parent = Instance.pool;	Util.InitEffectPos(prefab, _pos);}break;
		default:
		{
			// Plus bubbles always show an effect, while minus and bee effects are skipped when
			// _shield is true. Any other colour creates nothing and leaves prefab null.
			if(Util.IsBubblePlus(_color))
			{
				prefab = (Transform)Instantiate( Instance.prefab_effect_plus, _pos, Quaternion.identity);
				prefab.parent = Instance.pool;
				Util.InitEffectPos(prefab, _pos);
			}
			else if(Util.IsBubbleMinus(_color))
			{
				if( _shield == false )
				{
					prefab = (Transform)Instantiate( Instance.prefab_effect_minus, _pos, Quaternion.identity);
					prefab.parent = Instance.pool;
					Util.InitEffectPos(prefab, _pos);
				}
			}
			else if(Util.IsBubbleBee(_color))
			{
				if( _shield == false )
				{
					prefab = (Transform)Instantiate( Instance.prefab_effect_bee_next, _pos, Quaternion.identity);
					prefab.parent = Instance.pool;
					Util.InitEffectPos(prefab, _pos);
				}
			}
		}
		break;
		}
	}
	
	public bool Show_Config()
	{
		// Returns false without opening anything while the round is ending or another common UI is
		// counted as open. It returns true only when the frame was created.
		if( Instance.is_ending )
		{
			return false;
		}
		
		if( Information.common_ui_count > 0 )
		{
			return false;
		}
		
		Transform prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Config_Frame );
		prefab.parent = Instance.Panel_UI_1;
		prefab.localScale = Vector3.one;
		
		return true;
	}
	
	public void Show_Result_Frame(bool _high_score)
	{
		Transform prefab = (Transform)Instantiate( Instance.prefab_GUI_Game_Result_Frame );
		GUI_Game_Result_Frame component = prefab.GetComponent<GUI_Game_Result_Frame>();
		// Show is called on the result frame before it is parented under Panel_UI_1.
		component.Show(_high_score);
		
		prefab.parent = Instance.Panel_UI_1;
		prefab.localScale = Vector3.one;
	}
	
	public void Show_Reward()
	{
		Transform prefab = (Transform)Instantiate( prefab_GUI_Game_Reward_Frame );
		// Unlike the other frames, the reward frame goes under Panel_UI_0 and has its position
		// reset.
		prefab.parent = Instance.Panel_UI_0;
		prefab.localPosition = Vector3.zero;
		prefab.localScale = Vector3.one;		
	}
	
	public void Show_MoreTurn()
	{
        // Opened by the NO_BUBBLE_2 state entry in SetState, placed under Panel_UI_1 at the
        // origin.
        Transform prefab = (Transform)Instantiate(prefab_GUI_Game_MoreTurn);
		prefab.parent = Instance.Panel_UI_1;
		prefab.localPosition = Vector3.zero;
		prefab.localScale = Vector3.one;
	}
}
