/*
 * Shows the running score and turns it into 0 to 3 stars against the current bundle's thresholds.
 * It spawns a progress effect for each newly earned star and stores the count in
 * Information.game_stars, which the result screen reads.
 */
using UnityEngine;
using Raldevex ;
using SmoothMoves;

public class GUI_Game_Top_Frame : MonoBehaviour
{
	public Transform		prefab_effect_progress_star ;
	public UILabel			score ;
	public UISprite[ ]		stars ;

	/// <summary>
	/// The highest star count already celebrated; it only grows, so each star gets its effect once.
	/// </summary>
	private int m_past_star ;
	
	private static GUI_Game_Top_Frame ms_Instance = null ;
	public static GUI_Game_Top_Frame Instance
	{
		get
		{
			return ms_Instance ;
		}
	}

	void Start()
	{
		Util.UpdateFonts( this ) ;
		ms_Instance = this ;
		m_past_star = 0 ;
	}
	void OnDisable()
	{
		ms_Instance = null ;
	}

	public void UpdateData()
	{
		DocBundleInfo info = Object_Ball_List.Instance.game.info ;
		int now_score = Information.Instance.game_score ;
		int new_star = 0 ;

		// The N00 format prints the score with group separators and no decimals.
		score.text = string.Format( "{0:N00}", now_score ) ;
		// A score_1 of 0 gives no stars at any score. Otherwise, with thresholds 1000, 2000 and
		// 3000, a score of 2500 gives 2 stars.
		if ( info.score_1 == 0 )
		{
			new_star = 0 ;
			stars[ 0 ].enabled = false ;
			stars[ 1 ].enabled = false ;
			stars[ 2 ].enabled = false ;
		}
		else if ( now_score < info.score_1 )
		{
			new_star = 0 ;
			stars[ 0 ].enabled = false ;
			stars[ 1 ].enabled = false ;
			stars[ 2 ].enabled = false ;
		}
		else if ( now_score < info.score_2 )
		{
			new_star = 1 ;
			stars[ 0 ].enabled = true ;
			stars[ 1 ].enabled = false ;
			stars[ 2 ].enabled = false ;
		}
		else if ( now_score < info.score_3 )
		{
			new_star = 2 ;
			stars[ 0 ].enabled = true ;
			stars[ 1 ].enabled = true ;
			stars[ 2 ].enabled = false ;
		}
		else
		{
			new_star = 3 ;
			stars[ 0 ].enabled = true ;
			stars[ 1 ].enabled = true ;
			stars[ 2 ].enabled = true ;
		}
		if ( m_past_star < new_star )
		{
			// Going from 0 to 2 stars spawns effects at stars[0] and stars[1].
			for ( int i = m_past_star; i < new_star; i ++ )
			{
				Transform trans = (Transform)Instantiate( prefab_effect_progress_star ) ;
				trans.parent = this.transform ;
				trans.position = stars[ i ].transform.position ;
			}
			m_past_star = new_star ;
		}
		Information.Instance.game_stars = new_star ;
	}
}
