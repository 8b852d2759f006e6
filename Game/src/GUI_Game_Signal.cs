/*
 * Shows one of five in-game signal sprites (clear, fail, go, ready, warning) by playing a shared
 * animation. Each show method calls Hide first so that only the chosen sprite is enabled, then
 * sets is_show and plays anim_gui_signal. Hide disables all five sprites and clears is_show.
 */
using UnityEngine;
using Raldevex ;
using SmoothMoves;

public class GUI_Game_Signal : MonoBehaviour
{
	public Animation	anim ;
	public UI2DSprite	sprite_clear ;
	public UI2DSprite	sprite_fail ;
	public UI2DSprite	sprite_go ;
	public UI2DSprite	sprite_ready ;
	public UI2DSprite	sprite_warning ;

	private static GUI_Game_Signal ms_Instance = null ;
	public static GUI_Game_Signal Instance
	{
		get
		{
			return ms_Instance ;
		}
	}

	/// <summary>
	/// Instance is set here rather than in OnEnable, and every sprite starts hidden.
	/// </summary>
	void Start()
	{
		ms_Instance = this ;
		Hide() ;
	}
	void OnDisable()	{ ms_Instance = null ; }
	
	public bool is_show { get ; set ; }

	public void Hide()
	{
		is_show = false ;
		sprite_clear.enabled = false ;
		sprite_go.enabled = false ;
		sprite_fail.enabled = false ;
		sprite_ready.enabled = false ;
		sprite_warning.enabled = false ;
	}

	
	public void Show_Success()
	{
		Hide() ;
		is_show = true ;
		sprite_clear.enabled = true ;
		anim.Play( "anim_gui_signal" ) ;
	}
	public void Show_Fail()
	{
		Hide() ;
		is_show = true ;
		sprite_fail.enabled = true ;
		anim.Play( "anim_gui_signal" ) ;
	}
	public void Show_Ready()
	{
		Hide() ;
		is_show = true ;
		sprite_ready.enabled = true ;
		anim.Play( "anim_gui_signal" ) ;
	}
	public void Show_Go()
	{
		Hide() ;
		is_show = true ;
		sprite_go.enabled = true ;
		anim.Play( "anim_gui_signal" ) ;
	}
	public void Warning()
	{
		Hide() ;
		is_show = true ;
		sprite_warning.enabled = true ;
		anim.Play( "anim_gui_signal" ) ;
	}
}
