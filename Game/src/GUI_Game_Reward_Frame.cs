/*
 * Shows the prize popup with a localized title and text and a sound on enable. Close plays a
 * sound, destroys the popup and sends the game's result through WebManager.Request_SaveResult.
 */
using UnityEngine;
using Raldevex ;
using SmoothMoves;

public class GUI_Game_Reward_Frame : MonoBehaviour
{
	public UILabel		title ;
	public UILabel		desc ;
	
	void OnEnable()
	{
		Util.UpdateFonts( this ) ;
		title.text = Util.GetString( E_MESSAGE.UI_PRIZE_TITLE ) ;
		desc.text = Util.GetString( E_MESSAGE.ITEM_DESC_COMMON ) ;
		SoundMgr.PlaySound( SOUND.UI, "ball_explode_star" ) ;
	}
	void OnDisable() { }
	public void Close()
	{
		SoundMgr.PlaySound( SOUND.UI, "ui_button_close" ) ;
		// Unity destroys the object at the end of the frame, so the save request below still runs.
		Destroy( this.gameObject ) ;

		WebManager.Instance.Request_SaveResult( 
			Information.Instance.game_is_high_score,
			Information.Instance.playing_episode, 
			Information.Instance.playing_stage, 
			Information.Instance.game_score, 
			Information.Instance.game_stars ) ;
	}
}
