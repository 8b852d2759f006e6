/*
 * Runs the end-of-stage result screen. OnEnable picks which buttons show and sets the localized
 * labels. Show fills in the score, title, rewards and best score, and may open a ranking frame.
 * Update then counts the score up from zero over two seconds, lighting earned stars with effects
 * as it goes. Each click handler picks a map_action from the shared Information state and hands
 * off through WebManager.CheckServerManagement with GAME_CLEAR. Instance points at the enabled
 * frame and is cleared on disable, which also destroys any ranking frame that Show created.
 */
using UnityEngine;
using Raldevex ;
using SmoothMoves;

public class GUI_Game_Result_Frame : MonoBehaviour
{
	/// <summary>
	/// Update animates the count-up only in SHOW_SCORE; in SHOW_END the labels stay at their last
	/// values.
	/// </summary>
	enum STATE
	{
		SHOW_SCORE,
		SHOW_END,
	}	
	/// <summary>
	/// Starts as SHOW_SCORE, the enum's first value, so the count-up runs from the first Update.
	/// </summary>
	private STATE m_state ;
	/// <summary>
	/// Seconds since the count-up began; Update adds Time.deltaTime after each pass and resets it
	/// to zero on reaching SHOW_END.
	/// </summary>
	private float m_elapsedTime ;
	public Transform	prefab_GUI_Common_Ranking_Frame ;
	public Transform	prefab_GUI_Game_Result_Effect ;
	public UILabel[ ]	title ;
	public UILabel		title_best_score ;
	public UILabel		title_rewards ;
	public UILabel		best_score ;
	public UISprite[ ]	reward_icons ;
	public UILabel[ ]	reward_values ;
	public UILabel		score_title ;
	public UILabel[ ]	score ;
	public UISprite[ ]	stars ;
	public Transform[ ]	star_pos ;
	public GameObject	high_score ;
	public UILabel[ ]	text_next ;
	public UILabel		text_retry ;
	public GUI_Common_Localized_Frame new_records ;
	/// <summary>
	/// OnEnable indexes entries 0 to 3, so at least four are needed.
	/// </summary>
	public GameObject[ ] buttons ;

	/// <summary>
	/// Ranking frame made by Show. It is parented under the scene's UI panel rather than this
	/// frame, so OnDisable destroys it explicitly.
	/// </summary>
	private Transform	m_rank_frame ;
	
	private static GUI_Game_Result_Frame ms_Instance = null;
	public static GUI_Game_Result_Frame Instance
	{
		get
		{
			return ms_Instance ;
		}
	}

	void OnEnable()
	{
		ms_Instance = this ;
		// Stage 0 and a current game both show only buttons[2]; every other case shows 0, 1 and 3
		// and hides 2.
		if ( Information.Instance.playing_stage == 0 )
		{	// 금주 이벤트 입니다. 
			buttons[ 0 ].SetActive( false ) ;
			buttons[ 1 ].SetActive( false ) ;
			buttons[ 2 ].SetActive( true ) ;
			buttons[ 3 ].SetActive( false ) ;
		}
		else if ( Information.Instance.game_is_current )
		{
			buttons[ 0 ].SetActive( false ) ;
			buttons[ 1 ].SetActive( false ) ;
			buttons[ 2 ].SetActive( true ) ;
			buttons[ 3 ].SetActive( false ) ;
		}
		else
		{
			buttons[ 0 ].SetActive( true ) ;
			buttons[ 1 ].SetActive( true ) ;
			buttons[ 2 ].SetActive( false ) ;
			buttons[ 3 ].SetActive( true ) ;
		}
		
		// Stage 0 gives the text_next labels the retry string instead of the next string.
		if ( Information.Instance.playing_stage == 0 )
		{
			foreach ( UILabel label in text_next )
			{
				label.text = Util.GetString( E_MESSAGE.UI_GAME_RETRY ) ;
			}
		}
		else
		{
			foreach ( UILabel label in text_next )
			{
				label.text = Util.GetString( E_MESSAGE.UI_GAME_NEXT ) ;
			}
		}
		title_best_score.text = Util.GetString( E_MESSAGE.UI_GAME_RESULT_BEST_SCORE ) ;
		title_rewards.text = Util.GetString( E_MESSAGE.UI_GAME_RESULT_REWARDS ) ;
		score_title.text = Util.GetString( E_MESSAGE.ADDITIONAL_MISSION_SCORE ) ;
		text_retry.text = Util.GetString( E_MESSAGE.UI_GAME_RETRY ) ;
		new_records.UpdateData() ;
	}

	void OnDisable()
	{
		if ( m_rank_frame != null )
			GameObject.Destroy( m_rank_frame.gameObject ) ;
		ms_Instance = null ;
	}
	
	public void Show( bool _high_score )
	{
		SoundMgr.PlaySound( SOUND.BGS_BULLET, "result_success_new" ) ;

		int episode = Information.Instance.playing_episode ;
		int stage = Information.Instance.playing_stage ;
		high_score.SetActive( _high_score ) ;
		// The score labels get the final value here; Update overwrites them with the counting
		// value on its next pass.
		foreach ( UILabel label in score )
		{
			label.text = string.Format( "{0:N0}", Information.Instance.game_score ) ;
		}
		// Stars start hidden so that Update can light each one once, spawning its effect when it
		// first turns on.
		foreach ( UISprite sprite in stars )
		{
			sprite.enabled = false ;
		}
		foreach ( UILabel label in title )
		{
			if ( Information.Instance.playing_stage == 0 )
			{	// 금주 이벤트 입니다. 
				label.text = Util.GetString( E_MESSAGE.UI_RANK_TITLE ) ;
			}
			else
			{
				// Boss stages read as the episode name followed by -BOSS; other stages use the
				// stage number, so stage 4 gives the episode name then -4.
				if ( Object_Ball_List.Instance.game.info.boss_enable )
					label.text = string.Format( "{0}-{1}", Util.GetString( E_MESSAGE.EPISODE_N, episode ), "BOSS" ) ;
				else
					label.text = string.Format( "{0}-{1}", Util.GetString( E_MESSAGE.EPISODE_N, episode ), stage ) ;
			}
		}

		// Reward slot 0 shows the coins earned. Slot 1 shows a count of 1 only for a high score
		// with at least three stars, and is hidden otherwise.
		reward_values[ 0 ].text = string.Format( "{0:N0}", Information.Instance.game_coin ) ;
		if ( Information.Instance.game_is_high_score && Information.Instance.game_stars >= 3 )
			reward_values[ 1 ].text = string.Format( "{0:N0}", 1 ) ;
		else
		{
			reward_icons[ 1 ].enabled = false ;
			reward_values[ 1 ].enabled = false ;
		}

		Raldevex.DocSaveStageData savedata ;
		// Without a saved record, the best score shows 0.
		if ( Information.Instance.LoadStageData( episode, stage, out savedata ) )
		{	// 클리어 기록이 있어요
			best_score.text = string.Format( "{0:N0}", savedata.score ) ;
		}
		else
		{	// 클리어 기록이 없어요
			best_score.text = string.Format( "{0:N0}", 0 ) ;
		}

		// The ranking frame is created only when a saved record exists, and it is given that
		// record's rank_info.
		if ( Information.Instance.LoadStageData( episode, stage, out savedata ) )
		{	// 클리어 기록이 있어요
			Transform trans = (Transform)Instantiate( prefab_GUI_Common_Ranking_Frame ) ;
			GUI_Common_Ranking_Frame frame = trans.GetComponent<GUI_Common_Ranking_Frame>() ;
			trans.parent = SceneGame.Instance.Panel_UI_0 ;
			trans.localPosition = Vector3.zero ;
			trans.localScale = Vector3.one ;
			frame.InitData( savedata.rank_info ) ;
			m_rank_frame = trans ;
		}
	}

	public void OnClick_Close()
	{
		// Clicks are ignored while Root is not idle.
		if ( !Root.is_idle )	return ;
		SoundMgr.PlaySound( SOUND.UI, "ui_button_close" ) ;

		// Priority runs weekly event, then next episode, then next stage; with none of these, the
		// map takes no action.
		if ( Information.Instance.playing_stage == 0 )
			Information.Instance.map_action = MAP_ACTION.WEEK_EVENT ;
		else if ( Information.Instance.game_next_episode )
			Information.Instance.map_action = MAP_ACTION.NEXT_EPISODE ;
		else if ( Information.Instance.game_next_stage )
			Information.Instance.map_action = MAP_ACTION.NEXT_STAGE ;
		else Information.Instance.map_action = MAP_ACTION.NONE ;
		WebManager.Instance.CheckServerManagement( ROOT_STATE.GAME_CLEAR ) ;
	}

	public void OnClick_Next()
	{
		if ( !Root.is_idle )	return ;
		SoundMgr.PlaySound( SOUND.UI, "ui_button_open" ) ;

		// Same priority as OnClick_Close, but the fallback is SHOW_UI.
		if ( Information.Instance.playing_stage == 0 )
			Information.Instance.map_action = MAP_ACTION.WEEK_EVENT ;
		else if ( Information.Instance.game_next_episode )
			Information.Instance.map_action = MAP_ACTION.NEXT_EPISODE ;
		else if ( Information.Instance.game_next_stage )
			Information.Instance.map_action = MAP_ACTION.NEXT_STAGE ;
		else Information.Instance.map_action = MAP_ACTION.SHOW_UI ;

		// 다음으로 선택될 스테이지를 구해준다.
		if ( Information.Instance.selected_stage + 1 > 9 )	// 다음 에피소드
		{
			// Stages run 1 to 9 per episode. From stage 9 the selection moves to stage 1 of the
			// next episode, so 3-9 becomes 4-1, while 3-4 becomes 3-5.
			Information.Instance.selected_episode ++ ;
			Information.Instance.selected_stage = 1 ;
		}
		else	// 다음 스테이지
		{
			Information.Instance.selected_stage ++ ;
		}
		WebManager.Instance.CheckServerManagement( ROOT_STATE.GAME_CLEAR ) ;
	}

	public void OnClick_Retry()
	{
		if ( !Root.is_idle )	return ;
		SoundMgr.PlaySound( SOUND.UI, "ui_button_open" ) ;

		// The chain below sets map_action in every branch, so a normal stage with no next stage or
		// episode ends as SHOW_UI; unlike OnClick_Next, the selected stage is left unchanged.
		Information.Instance.map_action = MAP_ACTION.SHOW_UI ;

		if ( Information.Instance.playing_stage == 0 )
			Information.Instance.map_action = MAP_ACTION.WEEK_EVENT ;
		else if ( Information.Instance.game_next_episode )
			Information.Instance.map_action = MAP_ACTION.NEXT_EPISODE ;
		else if ( Information.Instance.game_next_stage )
			Information.Instance.map_action = MAP_ACTION.NEXT_STAGE ;
		else Information.Instance.map_action = MAP_ACTION.SHOW_UI ;
		WebManager.Instance.CheckServerManagement( ROOT_STATE.GAME_CLEAR ) ;
	}

	void Update()
	{
		switch ( m_state )
		{
		case STATE.SHOW_SCORE :
			// The score counts up linearly over two seconds: with 12,000 points, after 1 second
			// alpha is 0.5 and the labels read 6,000.
			float alpha = Mathf.Min( 1.0f, ( m_elapsedTime / 2.0f ) ) ;
			int n_score = (int)( alpha * Information.Instance.game_score ) ;
			string s_score = string.Format( "{0:N0}", n_score ) ;
			foreach ( UILabel label in score )
			{
				label.text = s_score ;
			}
			// The switch to SHOW_END comes before the star checks, so the final pass at alpha 1
			// still lights every earned star.
			if ( alpha >= 1.0f )
			{
				m_state = STATE.SHOW_END ;
				m_elapsedTime = 0.0f ;
			}

			// Stars light at fixed points of the count-up. With 3 stars earned, alpha 0.5 gives
			// 0.49 + 1.5 = 1.99, so one star, and alpha 0.84 gives 3.01, so all three.
			int star_count = (int)( 0.49f + alpha * Information.Instance.game_stars ) ;
			Transform effect ;
			// Checking that a star is still disabled means its effect is spawned only once. The
			// left, middle and right stars use different effect prefabs, each placed at the
			// matching star_pos.
			if ( !stars[ 0 ].enabled && star_count > 0 )
			{
				stars[ 0 ].enabled = true ;
				effect = (Transform)Instantiate( SceneGame.Instance.prefab_effect_star_large_left ) ;
				effect.parent = this.transform ;
				effect.localScale = Vector3.one ;
				Util.InitEffectPos( effect, star_pos[ 0 ].localPosition ) ;
			}
			if ( !stars[ 1 ].enabled && star_count > 1 )
			{
				stars[ 1 ].enabled = true ;
				effect = (Transform)Instantiate( SceneGame.Instance.prefab_effect_star_large ) ;
				effect.parent = this.transform ;
				effect.localScale = Vector3.one ;
				Util.InitEffectPos( effect, star_pos[ 1 ].localPosition ) ;
			}
			if ( !stars[ 2 ].enabled && star_count > 2 )
			{
				stars[ 2 ].enabled = true ;
				effect = (Transform)Instantiate( SceneGame.Instance.prefab_effect_star_large_right ) ;
				effect.parent = this.transform ;
				effect.localScale = Vector3.one ;
				Util.InitEffectPos( effect, star_pos[ 2 ].localPosition ) ;
			}
			break ;
		case STATE.SHOW_END :
			break ;
		}
		// Time is added after the switch, so each pass uses the elapsed time from before this
		// frame.
		m_elapsedTime += Time.deltaTime ;
	}
}
