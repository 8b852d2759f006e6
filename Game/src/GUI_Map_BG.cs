/*
 * Runs the world-map background: it pans a root transform by touch drag, pinch-zooms the
 * background camera, and zooms into an island to open that episode's stage list. Touch input
 * arrives through the GUIBase hooks OnClicking, OnClickMove and OnClick, which store pan offsets
 * scaled by camera size. Each frame, Update eases root toward those offsets and steps a WAIT,
 * ZOOM_IN, CLOSE_UP, ZOOM_OUT state machine that tweens the camera size. Islands and tiles are
 * either taken from the scene and written to the export files, or rebuilt by Import from the map
 * data held in Information. Other classes reach the live component through the static Instance,
 * which Start sets and OnDisable clears.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Raldevex;
using Data = System.Collections.Generic.KeyValuePair<System.Enum, string>;
using TABLE_DATA = System.Collections.Generic.Dictionary<System.Enum, string>;
using TABLE_PROTOTYPE = System.Collections.Generic.Dictionary<System.Enum, System.Type>;
using BaseData = System.Collections.Generic.KeyValuePair<System.Enum, Raldevex.CData_Table_Base>;
using RALDEVEX_BASE_TABLE = System.Collections.Generic.Dictionary<System.Enum, Raldevex.CData_Table_Base>;



public class GUI_Map_BG : GUIBase
{
	/// <summary>
	/// WAIT allows dragging and island picks. ZOOM_IN and ZOOM_OUT are timed camera tweens during
	/// which presses are rejected. CLOSE_UP shows the selected episode's stages.
	/// </summary>
	public enum STATE2 {
		WAIT,
		ZOOM_IN,
		ZOOM_OUT,
		CLOSE_UP,
	};

	/// <summary>
	/// Map units that a drag may run past the edges. Update divides it by camera size, so a larger
	/// size allows less: at size 1.2 the allowance is 80/1.2 ≈ 66.7.
	/// </summary>
	private const float mc_edge_margin = 80f;

	private STATE2					m_state2;

	public Transform				root;

	public GUI_Map_Island[] 		islands;
	public GUI_Map_Tile[] 			tiles;

	public BoxCollider2D 			colid_export;

	private int						m_selection_episode;

	private float					m_elapsedTime;

	private bool					m_zooming;

	/// <summary>
	/// These hold screen coordinates multiplied by drag_scale. Begin is how far the pan has got,
	/// dest is where the finger is now. Update moves begin toward dest and adds the same step to
	/// m_pos.
	/// </summary>
	private float					m_click_start_x;
	private float					m_click_start_y;
	private float					m_click_begin_x;
	private float					m_click_begin_y;
	private float					m_click_dest_x;
	private float					m_click_dest_y;

	/// <summary>
	/// Map offset that Update writes into root.localPosition. To centre an island, it is set to the
	/// negative of the island's position.
	/// </summary>
	private float					m_pos_x;
	private float					m_pos_y;

	private Vector2					m_click_pos = Vector3.zero;

	private bool					m_drag;
	/// <summary>
	/// Set on the first LateUpdate, so the island toggle there runs once.
	/// </summary>
	private bool					m_reset_drawcall;

	/// <summary>
	/// Endpoints of the camera tweens. Old is the size before zoom-in, and zoom-out returns to it.
	/// Zoom is the close-up size.
	/// </summary>
	private float 					m_camera_old = 1f;
	private float 					m_camera_zoom = 1.2f;

	private DocMapInfo				m_map_info = new DocMapInfo();

	/// <summary>
	/// Camera size multiplied by the finger distance when a two-finger press starts. Update divides
	/// this by the current distance. Example: size 1.5 with fingers 200 px apart gives 300; at 250
	/// px apart the size becomes 300/250 = 1.2. Spreading the fingers therefore lowers the size.
	/// </summary>
	private float					m_zoom_base=1f;

	/* -----------------------------------------------------
		Instance
	 ----------------------------------------------------- */
	private static GUI_Map_BG ms_Instance = null;
	public static GUI_Map_BG Instance
	{
		get{ return ms_Instance; }
	}

	public STATE2 state2
	{
		get { return m_state2; }
	}

	/// <summary>
	/// Zoom_In sets this and Update clears it once it has started the stage-list animation. While
	/// it is set, OnClicking accepts a press without recording new offsets.
	/// </summary>
	bool is_zooming
	{
		get;
		set;
	}

	/// <summary>
	/// Keeps the open animation to one run per zoom-in. SetZoom sets it to true because it jumps
	/// straight to close-up.
	/// </summary>
	bool m_selection_anim_played
	{
		get;
		set;
	}

	/// <summary>
	/// Bounds come from Information's map_info, which holds the values the export methods compute
	/// from colid_export.
	/// </summary>
	float edge_left
	{
		get { return Information.Instance.map_info.edge_left; }
	}
	float edge_right
	{
		get { return Information.Instance.map_info.edge_right; }
	}
	float edge_bottom
	{
		get { return Information.Instance.map_info.edge_bottom; }
	}
	float edge_top
	{
		get { return Information.Instance.map_info.edge_top; }
	}

	/// <summary>
	/// Converts screen pixels to map units in proportion to camera size, so a wider view pans
	/// further per pixel. At size 1.2 the factor is 1.6.
	/// </summary>
	float drag_scale
	{
		get{ return 1.333f*Camera_BG.Instance.orthographicSize; }
	}

	/// <summary>
	/// Gain of the easing in Update: 6 normally and 12 from Zoom_In.
	/// </summary>
	float pan_speed
	{
		get;
		set;
	}



	/* -----------------------------------------------------
		GUIBase Implement
	 ----------------------------------------------------- */
	protected override void OnShowing()
	{
	}
	protected override void OnShow()
	{
		m_state2 = STATE2.WAIT;
		pan_speed = 6f;
		m_zooming = false;

		foreach( GUI_Map_Island island in islands ) {
			island.Show_Far();
		}
	}
	protected override void OnHiding()
	{
	}
	protected override void OnHide()
	{
	}
	protected override void OnMouseEnter()
	{
	}
	protected override void OnMouseLeave()
	{
	}
	/// <summary>
	/// Returns true to accept the press. The checks run in order: busy icons and stage lists, tween
	/// states, open overlay frames, then the weekly, banana and bottom button areas. In WAIT it
	/// records which island was pressed. OnClick only zooms if the release lands on that same
	/// island.
	/// </summary>
	protected override bool OnClicking( float x, float y )
	{
		// Prohibit input
		if( GUI_Map_Stages.Instance.busy ) return false;
		if( GUI_Map_Stage_UserIcon.Instance.busy ) return false;
		if( GUI_Map_Episode_UserIcon.Instance.busy ) return false;

		switch( m_state2 ) {
		case STATE2.ZOOM_IN:
		case STATE2.ZOOM_OUT:
			return false;
		}

		m_drag					= false;
		m_click_pos.x			= x;
		m_click_pos.y			= y;
		
		// Button hit tests use the GUI camera. The island test below recomputes the point with the
		// background camera.
		Vector2 touch_pos = Camera_GUI.Instance.cams[0].ScreenToWorldPoint( m_click_pos );

		// MessageBox or EventData is disable Touch
		if( 	Information.common_ui_count > 0
			|| 	GUI_Map_Event_Frame.is_show 
			|| 	GUI_Map_Invite_Frame.is_show 
			|| 	GUI_Map_Prepare_Frame.is_show 
			|| 	GUI_Map_Friend_Frame.is_show 
			||	GUI_Map_Shop.is_show 
			||	GUI_Map_Mail_Frame.is_show
			||	GUI_Map_Config_Frame.is_show
			) {
			return false;
		}

		// 战术考试
		if( GUI_Map_Weekly_Button.Instance.IsShow() && GUI_Map_Weekly_Button.Instance.Touching( touch_pos ) ) {
			return false;
		}

		// Banana or Bottom button is disable Touch
		if( GUI_Map_Banana_Frame.Instance.Touching( touch_pos ) ) {
			return false;
		}
		if( GUI_Map_Bottom_Frame.Instance.Touching( touch_pos ) ) {
			return false;
		}
		
		if( is_zooming ) {
			return true;
		}

		if( Util.is_mobile && Input.touchCount >= 2 ) {
			Touch touch1 = Input.touches[0];
			Touch touch2 = Input.touches[1];

			// Captured only on mobile when at least two touches are down.
			m_zoom_base = Camera_BG.Instance.orthographicSize*( touch1.position - touch2.position).magnitude;
		}

		// All pairs start at the same point, so begin equals dest and Update does not pan until
		// the finger moves.
		m_click_start_x			= x*drag_scale;
		m_click_start_y			= y*drag_scale;
		m_click_begin_x			= x*drag_scale;
		m_click_begin_y			= y*drag_scale;
		m_click_dest_x			= x*drag_scale;
		m_click_dest_y			= y*drag_scale;

		if( m_state2 == STATE2.WAIT ) {
			// -1 means no island. It stays -1 if the press misses every island.
			m_selection_episode = -1;
			touch_pos = Camera_BG.Instance.cam[0].ScreenToWorldPoint( m_click_pos );
			
			foreach( GUI_Map_Island island in islands ) {
				if( island.Touching( touch_pos ) ) {
					// Init Ending
					if( island.episode_number == Information.Instance.map_info.max_episode ) {
						SceneMap.Instance.Show_Ending();
						return false;
					}

					m_selection_episode = island.episode_number;
					break;
				}
			}
		}
		return true;
	}
	protected override void OnClickMove( float x, float y )
	{
		if( m_state2 != STATE2.WAIT ) return;

		m_click_dest_x = x*drag_scale;
		m_click_dest_y = y*drag_scale;

		if( !m_drag ) {
			// Drag threshold uses the sum of the x and y moves in screen units. Moving 6 right and
			// 5 up gives 11, which is over 10, so this is a drag. The flag stays set until
			// release.
			if( Mathf.Abs( m_click_pos.x - x ) + Mathf.Abs( m_click_pos.y - y ) > 10f ) {
				m_drag = true;
			}
		}
	}
	/// <summary>
	/// Release handler. After a drag it bounds the remaining pan. Otherwise, a tap in CLOSE_UP
	/// either picks a stage or zooms out, and a tap in WAIT zooms into the island that was both
	/// pressed and released.
	/// </summary>
	protected override void OnClick( bool success )
	{
		if( m_drag ) {
			m_drag = false;
			m_selection_episode = -1;
			
			// Turns dest into the pan still left to run. Begin is reset to zero below, so Update
			// keeps easing the rest of the way after the finger lifts.
			m_click_dest_x = m_click_dest_x - m_click_begin_x;
			
			float distance_x = -m_click_dest_x - root.localPosition.x;
			
			// 월드 사이즈에 의한 움직임을 제한한다
			if( distance_x < edge_left + mc_edge_margin ) {
				m_click_dest_x = -root.localPosition.x - edge_left - mc_edge_margin;
			}
			else if( distance_x > edge_right - mc_edge_margin ) {
				m_click_dest_x = -root.localPosition.x - edge_right + mc_edge_margin;
			}
					
			m_click_dest_y = m_click_dest_y - m_click_begin_y;
			
			float distance_y = -m_click_dest_y - root.localPosition.y;
			
			// 월드 사이즈에 의한 움직임을 제한한다
			if( distance_y < -edge_bottom + mc_edge_margin ) {
				m_click_dest_y = -root.localPosition.y + edge_bottom - mc_edge_margin;
			}
			else if( distance_y > -edge_top-mc_edge_margin ) {
				m_click_dest_y = -root.localPosition.y + edge_top+mc_edge_margin;
			}

			m_click_start_x			= 0f;
			m_click_start_y			= 0f;
			m_click_begin_x			= 0f;
			m_click_begin_y			= 0f;

			return;
		} 

		// Taps are ignored while the loading overlay or the prepare frame is up.
		if( m_state2 == STATE2.CLOSE_UP ) {
			if( GUI_Common_Web_Loading.Instance.is_show ) {
				return;
			}

			if( GUI_Map_Prepare_Frame.is_show ) {
				return;
			}

			Vector2 touch_pos = Camera_GUI.Instance.cams[0].ScreenToWorldPoint( m_click_pos );
			foreach( GUI_Map_Stage p in GUI_Map_Stages.Instance.stages ) {
				if( p.Touching( touch_pos ) 
					&& m_selection_episode == p.number_episode
				) {
					// On mobile, stages beyond the player's progress are locked. Episode*10+stage
					// gives an order: at 3-4 (34), tapping 3-5 (35) is ignored. This order holds
					// only while stage numbers stay below 10.
					if( Information.Instance.current_episode*10+Information.Instance.current_stage < p.number_episode*10+p.number_stage
						&& Util.is_mobile
					) {
						return;
					}
					// Stores the chosen stage in Information, then opens the prepare frame.
					Information.Instance.selected_episode = p.number_episode;
					Information.Instance.selected_stage = p.number_stage;
					SceneMap.Instance.Load_Prepare_Frame();
					return;
				}
			}

			// 화면지우기
			if( Instance.Zoom_Out() ) {
				SoundMgr.PlaySound( SOUND.UI, "ui_button_close" );
				GUI_Map_Stages.Instance.Hide();
			}
		}

		// The branch above can only move the state to ZOOM_OUT, so one tap never triggers both a
		// zoom-out and a zoom-in.
		if( m_state2 == STATE2.WAIT ) {
			Vector2 touch_pos = Camera_BG.Instance.cam[0].ScreenToWorldPoint( m_click_pos );
			foreach( GUI_Map_Island island in islands ) {
				if( island.Touching( touch_pos ) ) {
					if( m_selection_episode == island.episode_number ) {
						
						Zoom_In( island.transform.localPosition, island.episode_number );
					}
					break;
				}
			}
		}

	}
	
	/* -----------------------------------------------------
		Unity Event
	 ----------------------------------------------------- */
	void Start()
	{
		// Calls GUIBase.Install with a 2000 by 2000 size and the UI root's manual height.
		ms_Instance = this;

		Install( 2000f, 2000f, SceneMap.Instance.ui_root.manualHeight );

		is_zooming = false;

		// A nonzero export_map_info means the map is authored in the scene. Islands and tiles are
		// then gathered from root and exported before Init. Otherwise Import builds them from
		// loaded data.
		if( SceneMap.Instance.export_map_info != 0 ) {
			islands = root.GetComponentsInChildren<GUI_Map_Island>();
			tiles = root.GetComponentsInChildren<GUI_Map_Tile>();
			Export_txt();
			Export_pak();

			foreach( GUI_Map_Island island in islands ) {
				island.Init();
			}

			foreach( GUI_Map_Tile tile in tiles ) {
				tile.Init();
			}

			if( Root.is_ready ) {
				Root.Instance.ShowMessageBox( "Exported Successfully" );
			}

		}
		else {
			Import();
		}
	}

	void OnDisable()
	{
		UnInstall();

		ms_Instance = null;
	}
	
	/// <summary>
	/// Turns every island off and on once, on the first LateUpdate. This class never clears the
	/// flag again.
	/// </summary>
	void LateUpdate()
	{
		if( !m_reset_drawcall ) {
			m_reset_drawcall = true;
			foreach( GUI_Map_Island island in islands ) {
				island.gameObject.SetActive( false );
				island.gameObject.SetActive( true );
			}
		}
	}
	
	/// <summary>
	/// Order per frame: camera state machine, then the pinch guard, then pan easing, then the
	/// deferred stage-list animation.
	/// </summary>
	void Update()
	{
		m_elapsedTime += Time.deltaTime;
		switch( m_state2 ) {
		case STATE2.WAIT:
			if( IsClicked && Util.is_mobile && Input.touchCount >= 2 ) {
				Touch touch1 = Input.touches[0];
				Touch touch2 = Input.touches[1];

				float dist = ( touch1.position - touch2.position).magnitude;
				// Size is kept between 1.2 and 1.8. A base of 300 with fingers 150 px apart gives
				// 2, which is clamped to 1.8.
				float mag = Mathf.Min( 1.8f, Mathf.Max(1.2f, m_zoom_base / dist ) );

				Camera_BG.Instance.orthographicSize = mag;
			}
			break;
		case STATE2.ZOOM_IN:
			{
				// Zoom-in tweens over 0.2 s from the old size to m_camera_zoom, then switches to
				// CLOSE_UP.
				float per_time = Mathf.Min( 1f, m_elapsedTime/0.2f );
				Camera_BG.Instance.orthographicSize = per_time*m_camera_zoom + (1f-per_time)*m_camera_old;
				if( per_time >= 1f ) {
					m_state2 = STATE2.CLOSE_UP;
					m_elapsedTime = 0f;
				}
			}
			break;
		case STATE2.ZOOM_OUT:
			{
				// Zoom-out reverses the endpoints over 0.5 s and then returns to WAIT. With old
				// 1.5 and zoom 1.2, at 0.25 s the size is 1.35.
				float per_time = Mathf.Min( 1f, m_elapsedTime/0.5f );
				Camera_BG.Instance.orthographicSize = per_time*m_camera_old + (1f-per_time)*m_camera_zoom;
				if( per_time >= 1f ) {
					m_state2 = STATE2.WAIT;
					m_elapsedTime = 0f;
				}
			}
			break;
		}

		// Offsets are zeroed whenever a second finger lands or the extra fingers lift. This stops
		// any pan, so a pinch never moves the map.
		if( !m_zooming ) {
			if( Input.touchCount > 1 ) {
				m_zooming = true;
				m_click_start_x			= 0f;
				m_click_start_y			= 0f;
				m_click_begin_x			= 0f;
				m_click_begin_y			= 0f;
				m_click_dest_x			= 0f;
				m_click_dest_y			= 0f;
			}
		}
		else {
			if( Input.touchCount <= 1 ) {
				m_zooming = false;
				m_click_start_x			= 0f;
				m_click_start_y			= 0f;
				m_click_begin_x			= 0f;
				m_click_begin_y			= 0f;
				m_click_dest_x			= 0f;
				m_click_dest_y			= 0f;
			}
		}

		if( !m_zooming ) {
			// Speed is pan_speed times the remaining distance, so the map slows as it nears the
			// target. Example: 100 units left, gain 6, frame 0.016 s gives 600 units/s, which is a
			// 9.6-unit step this frame.
			if( m_click_begin_x != m_click_dest_x || m_click_begin_y != m_click_dest_y ) {
				float distance_x = m_click_dest_x - m_click_begin_x;
				float distance_y = m_click_dest_y - m_click_begin_y;

				float distance = distance_x*distance_x+distance_y*distance_y; 
				float distance_origin = Mathf.Sqrt( distance );

				float speed = 0f;
				float speed_x = 0f;
				float speed_y = 0f;

				// The floor of 3 units keeps the final approach from stalling as the distance
				// shrinks.
				if( distance_origin > 3f ) {
					speed = pan_speed*distance_origin;
				}
				else {
					speed = pan_speed*3f;
				}

				speed_x = speed*distance_x/distance_origin;
				speed_y = speed*distance_y/distance_origin;
				
				float speed_per_frame_x = speed_x*Time.deltaTime;
				float speed_per_frame_y = speed_y*Time.deltaTime;

				float distance_per_frame = speed_per_frame_x*speed_per_frame_x+speed_per_frame_y*speed_per_frame_y;

				// Both sides are squared lengths. If this frame's step would overshoot, the map
				// snaps to dest and begin catches up.
				if( distance_per_frame > distance ) {
					m_pos_x += m_click_dest_x - m_click_begin_x;
					m_pos_y += m_click_dest_y - m_click_begin_y;
					m_click_begin_x = m_click_dest_x;
					m_click_begin_y = m_click_dest_y;
				}
				else {
					m_pos_x += speed_per_frame_x;
					m_pos_y += speed_per_frame_y;
					m_click_begin_x += speed_per_frame_x;
					m_click_begin_y += speed_per_frame_y;
				}

				// In ZOOM_IN and CLOSE_UP the map is not bounded, so an island near the edge can
				// be centred. Zoom_Out bounds it again.
				switch( state2 ) {
				case STATE2.ZOOM_IN:
				case STATE2.CLOSE_UP:
					break;
				default:
					float camera_size = Camera_BG.Instance.orthographicSize;
					m_pos_x = Mathf.Min( edge_right+mc_edge_margin/camera_size, m_pos_x );
					m_pos_x = Mathf.Max( edge_left-mc_edge_margin/camera_size, m_pos_x );

					// Edge_bottom is the upper limit of m_pos_y and edge_top the lower limit. The
					// margin widens only the left, right and lower limits.
					m_pos_y = Mathf.Min( edge_bottom, m_pos_y );
					m_pos_y = Mathf.Max( edge_top-mc_edge_margin/camera_size, m_pos_y );
					break;
				}
				Vector3 after_pos = new Vector3( m_pos_x, m_pos_y, 0f );
				root.localPosition = after_pos;
			}
		}

		// The stage-list animation starts here, not in Zoom_In, and at most once per zoom-in.
		if( is_zooming && !m_selection_anim_played ) {
			is_zooming = false;
			m_selection_anim_played = true;
			GUI_Map_Stages.Instance.AnimateOpen( m_selection_episode );
		}
	}

	/// <summary>
	/// Reads the static Instance's islands. The last match wins, and the result is zero if no
	/// island matches.
	/// </summary>
	public Vector3 GetEpisodePos( int _episode )
	{
		Vector3 pos = Vector3.zero;
		foreach( GUI_Map_Island island in Instance.islands ) {
			if( island.episode_number == _episode ) {
				pos = island.transform.localPosition;
			}
		}
		return pos;
	}

	/// <summary>
	/// Returns the first match, or null.
	/// </summary>
	public GUI_Map_Island GetEpisode( int _episode )
	{
		foreach( GUI_Map_Island island in Instance.islands ) {
			if( island.episode_number == _episode ) {
				return island;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns a point offset (-90,-80) from the first matching island, or zero if none matches.
	/// </summary>
	public Vector3 GetEpisodeIconPos( int _episode )
	{
		foreach( GUI_Map_Island island in islands ) {
			if( island.episode_number == _episode ) {
				return island.transform.localPosition + new Vector3(-90,-80,0);
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Centres the map on the episode and syncs m_pos, so later panning continues from there. An
	/// unknown episode centres on the origin.
	/// </summary>
	public void SetPos( int _episode )
	{
		Vector3 pos = GetEpisodePos( _episode );

		root.localPosition = -pos;

		m_pos_x = -pos.x;
		m_pos_y = -pos.y;
		m_selection_episode = _episode;
	}

	/// <summary>
	/// Goes straight to CLOSE_UP with no tween and no open animation. It saves the current size so
	/// Zoom_Out can return to it.
	/// </summary>
	public void SetZoom( int _episode )
	{
		Vector3 pos = GetEpisodePos( _episode );

		root.localPosition = -pos;

		m_pos_x = -pos.x;
		m_pos_y = -pos.y;
		is_zooming = false;
		m_selection_episode = _episode;
		m_selection_anim_played = true;
		m_state2 = STATE2.CLOSE_UP;
		m_camera_old = Camera_BG.Instance.orthographicSize;
		Camera_BG.Instance.orthographicSize = m_camera_zoom;
		
		foreach( GUI_Map_Island island in islands ) {
			if( island.episode_number == _episode ) {
				island.Show_Close_Selected();
			}
		}
		GUI_Map_Episode_UserIcon.Instance.Hide( Information.Instance.current_episode );
	}

	/// <summary>
	/// Moves root onto the island first, so the overload computes a pan offset of -pos-(-pos) = 0
	/// and only the camera tween runs.
	/// </summary>
	public void Zoom_In( int _episode )
	{
		Vector3 pos = GetEpisodePos( _episode );

		root.localPosition = -pos;

		m_pos_x = -pos.x;
		m_pos_y = -pos.y;

		Zoom_In( pos, _episode );
	}

	/// <summary>
	/// Runs only from WAIT. The offset -pos-root is what Update adds to m_pos to centre the island.
	/// Example: island (200,50), root (-20,0) gives (-180,-50), ending at (-200,-50).
	/// </summary>
	public void Zoom_In( Vector3 _pos, int _episode )
	{
		if( m_state2 != STATE2.WAIT ) return;

		is_zooming = true;
		m_selection_episode = _episode;
		m_selection_anim_played = false;

		m_state2				= STATE2.ZOOM_IN;
		pan_speed				= 12f;
		m_elapsedTime			= 0f;

		m_camera_old			= Camera_BG.Instance.orthographicSize;
		m_camera_zoom			= 1.2f;

		m_drag					= false;

		m_click_start_x			= 0f;
		m_click_start_y			= 0f;
		m_click_begin_x			= 0f;
		m_click_begin_y			= 0f;
		m_click_dest_x			= -_pos.x-root.localPosition.x;
		m_click_dest_y			= -_pos.y-root.localPosition.y;

		foreach( GUI_Map_Island island in islands ) {
			if( _episode == island.episode_number ) {
				island.Show_Close_Selected();
			}
		}

		GUI_Map_Bottom_Frame.Instance.Hide();
		GUI_Map_Episode_UserIcon.Instance.Hide( Information.Instance.current_episode );
	}
	
	/// <summary>
	/// Runs only from CLOSE_UP and returns whether a zoom-out started.
	/// </summary>
	public bool Zoom_Out()
	{
		if( m_state2 != STATE2.CLOSE_UP ) return false;

		m_state2				= STATE2.ZOOM_OUT;
		m_elapsedTime			= 0f;

		pan_speed				= 6f;

		m_drag					= false;

		is_zooming = false;
		m_selection_anim_played = false;

		// 월드 사이즈에 의한 움직임을 제한한다
		// Clamps without the margin that drag clamping allows, so leaving close-up pulls the map
		// back inside the edges.
		m_pos_x = Mathf.Min( edge_right, m_pos_x );
		m_pos_x = Mathf.Max( edge_left, m_pos_x );

		m_pos_y = Mathf.Min( edge_bottom, m_pos_y );
		m_pos_y = Mathf.Max( edge_top, m_pos_y );
		Vector3 after_pos = new Vector3( m_pos_x, m_pos_y, 0f );
		root.localPosition = after_pos;

		foreach( GUI_Map_Island island in islands ) {
			island.Show_Far();
		}

		GUI_Map_Bottom_Frame.Instance.Show();
		GUI_Map_Episode_UserIcon.Instance.Show( Information.Instance.current_episode );

		return true;
	}

	/// <summary>
	/// Writes map_info.txt under Application.dataPath/_Export in UTF-16, holding one map record
	/// followed by one record per island.
	/// </summary>
	public void Export_txt()
	{
		UnicodeEncoding encoding = new UnicodeEncoding();


		String strFile = Application.dataPath+"/_Export";
		String strPath = Application.dataPath+"/_Export/map_info.txt";
		
		if (Directory.Exists(strFile) == false) {
			Directory.CreateDirectory(strFile);
		}
		
		TextWriter 	tw;
		tw = new StreamWriter( strPath, false, encoding );
		tw.WriteLine( "{" );
		
		DocMapInfo map_info = new DocMapInfo();
		map_info.install_version	= Config.VERSION_INSTALL;					// 설치 버전
		map_info.version			= Config.VERSION_MAP;					// 패치 버전
		map_info.version_background	= Config.VERSION_GAME_BG;					// 배경 버전
		map_info.version_tile		= Config.VERSION_TILE;					// 타일 버전
		map_info.version_event		= Config.VERSION_EVENT;

		map_info.maintain			= SceneMap.Instance.export_management;		// 점검 상태 조건
		map_info.server_msg			= SceneMap.Instance.export_message;			// 서버 메세지

		map_info.max_episode		= islands.Length;
		map_info.max_map_tile		= tiles.Length;
		map_info.max_background 	= Config.max_background;

		// Edges come from the export box. Example: size (2000,1000) and centre (0,100) give left
		// -1000, right 1000, bottom 400 and top -600. The x centre is not used.
		map_info.edge_bottom		= 0.5f*colid_export.size.y - colid_export.center.y;
		map_info.edge_left			= -0.5f*colid_export.size.x;
		map_info.edge_right			= 0.5f*colid_export.size.x;
		map_info.edge_top			= -0.5f*colid_export.size.y - colid_export.center.y;

		tw.WriteLine( "\t\"map_info\":" + map_info.ToString() + "," );

		tw.WriteLine( "\t\"island_info\":[" );

		// A single record object is refilled and written for each island in turn.
		DocIslandInfo island_info = new DocIslandInfo();

		foreach( GUI_Map_Island island in islands ) {
			island_info.episode		= island.episode_number;
			island_info.pos_x		= island.transform.localPosition.x;
			island_info.pos_y		= island.transform.localPosition.y;


			tw.Write( "\t\t" );
			tw.Write( island_info.ToString() );
			tw.WriteLine( "," );
		}

		tw.WriteLine( "\t]," );
		tw.WriteLine( "}" );

		tw.Close();
		tw.Dispose();
	}

	/// <summary>
	/// Writes the same records as Export_txt to map_info.pak, except each record passes through
	/// Util.Encrypt and is written as a quoted string.
	/// </summary>
	public void Export_pak()
	{
		UnicodeEncoding encoding = new UnicodeEncoding();


		String strFile = Application.dataPath+"/_Export";
		String strPath = Application.dataPath+"/_Export/map_info.pak";
		
		if (Directory.Exists(strFile) == false) {
			Directory.CreateDirectory(strFile);
		}
		
		TextWriter 	tw;
		tw = new StreamWriter( strPath, false, encoding );
		tw.WriteLine( "{" );
		
		DocMapInfo map_info = new DocMapInfo();
		map_info.install_version	= Config.VERSION_INSTALL;					// 설치 버전
		map_info.version			= Config.VERSION_MAP;					// 패치 버전
		map_info.version_background	= Config.VERSION_GAME_BG;					// 배경 버전
		map_info.version_tile		= Config.VERSION_TILE;					// 타일 버전
		map_info.version_event		= Config.VERSION_EVENT;

		map_info.maintain			= SceneMap.Instance.export_management;		// 점검 상태 조건
		map_info.server_msg			= SceneMap.Instance.export_message;			// 서버 메세지
		
		map_info.max_episode		= islands.Length;
		map_info.max_map_tile		= tiles.Length;
		map_info.max_background 	= Config.max_background;

		map_info.edge_bottom		= 0.5f*colid_export.size.y - colid_export.center.y;
		map_info.edge_left			= -0.5f*colid_export.size.x;
		map_info.edge_right			= 0.5f*colid_export.size.x;
		map_info.edge_top			= -0.5f*colid_export.size.y - colid_export.center.y;

		tw.WriteLine( "\t\"map_info\":\"" + Util.Encrypt(map_info.ToString()) + "\"," );

		tw.WriteLine( "\t\"island_info\":[" );

		DocIslandInfo island_info = new DocIslandInfo();

		foreach( GUI_Map_Island island in islands ) {
			island_info.episode		= island.episode_number;
			island_info.pos_x		= island.transform.localPosition.x;
			island_info.pos_y		= island.transform.localPosition.y;

			tw.Write( "\t\t\"" );
			tw.Write( Util.Encrypt(island_info.ToString())  );
			tw.WriteLine( "\"," );
		}

		tw.WriteLine( "\t]," );
		tw.WriteLine( "}" );

		tw.Close();
		tw.Dispose();
	}

	/// <summary>
	/// Creates max_map_tile tiles indexed from 0, and an island for each episode from 1 to
	/// max_episode that island_list contains. Episodes missing from the list are skipped. It then
	/// collects both arrays from root's children and calls Init on each item.
	/// </summary>
	public void Import()
	{
		for( int i=0; i<Information.Instance.map_info.max_map_tile; ++i )
		{
			Transform map_tile = (Transform)GameObject.Instantiate( SceneMap.Instance.prefab_GUI_Map_Tile );
			GUI_Map_Tile tile = map_tile.GetComponent<GUI_Map_Tile>();
			map_tile.parent = root;
			map_tile.localScale = Vector3.one;
			tile.index = i;
		}

		for( int i=1; i<=Information.Instance.map_info.max_episode; ++i )
		{
			DocIslandInfo island_info;
			if( Information.Instance.island_list.TryGetValue( i, out island_info ) == true ) {
				Transform map_island = (Transform)GameObject.Instantiate( SceneMap.Instance.prefab_GUI_Map_Island );
				GUI_Map_Island island = map_island.GetComponent<GUI_Map_Island>();
				map_island.parent = root;
				map_island.localPosition = new Vector3( island_info.pos_x, island_info.pos_y, 0f );
				map_island.localScale = Vector3.one;
				island.episode_number = i;
			} 
		}

		islands = root.GetComponentsInChildren<GUI_Map_Island>();
		tiles = root.GetComponentsInChildren<GUI_Map_Tile>();

		foreach( GUI_Map_Island island in islands ) {
			island.Init();
		}

		foreach( GUI_Map_Tile tile in tiles ) {
			tile.Init();
		}
	}

	public void Reload()
	{
		GUI_Map_Tile[] map_tiles = root.GetComponentsInChildren<GUI_Map_Tile>();

		foreach( GUI_Map_Tile map_tile in map_tiles ) {
			// Each object is detached before Destroy because Unity destroys objects at the end of
			// the frame. Otherwise Import's GetComponentsInChildren would still find the old
			// objects.
			map_tile.transform.parent = null;
			GameObject.Destroy( map_tile.gameObject );
		}

		GUI_Map_Island[] map_islands = root.GetComponentsInChildren<GUI_Map_Island>();

		foreach( GUI_Map_Island map_island in map_islands ) {
			map_island.transform.parent = null;
			GameObject.Destroy( map_island.gameObject );
		}

		// Rebuilds the map, recentres on the selected episode, closes the stage UI and returns to
		// far view in WAIT.
		Import();

		GUI_Map_BG.Instance.SetPos( Information.Instance.selected_episode );
		GUI_Map_Episode_UserIcon.Instance.Show( Information.Instance.current_episode );
		GUI_Map_Stages.Instance.Hide();

		if( GUI_Map_Prepare_Frame.is_show ) {
			GUI_Map_Prepare_Frame.Instance.Close();
		}

		m_state2 = STATE2.WAIT;
		pan_speed = 6f;
		m_zooming = false;

		foreach( GUI_Map_Island island in islands ) {
			island.Show_Far();
		}
	}
}
