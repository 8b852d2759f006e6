/*
 * A top-bar button that opens the config screen through SceneGame. A press is refused while any
 * common UI is open; otherwise it plays a sound and nudges the sprite down 6 units as a pressed
 * look, and release restores it.
 */
using UnityEngine;
using Raldevex ;
using SmoothMoves;

public class GUI_Game_Top_Button : GUIBase
{
	public UISprite sprite ;
	
	private static GUI_Game_Top_Button ms_Instance = null ;
	public static GUI_Game_Top_Button Instance
	{
		get
		{
			return ms_Instance ;
		}
	}
	
	protected override void OnShowing() { }
	protected override void OnShow() { }
	protected override void OnHiding() { }
	protected override void OnHide() { }
	protected override void OnMouseEnter() { }
	protected override void OnMouseLeave() { }
	protected override bool OnClicking( float x, float y )
	{
		if ( Information.common_ui_count > 0 )
			 return false ;

		SoundMgr.PlaySound( SOUND.UI, "ui_button_open" ) ;
		sprite.transform.localPosition = new Vector3( 0, -6, 0 ) ;
		
		SceneGame.Instance.Show_Config() ;
		return true ;
	}
	protected override void OnClickMove( float x, float y )
	{

	}
	protected override void OnClick( bool success )
	{
		sprite.transform.localPosition = Vector3.zero ;
		
		if ( success )
		{

		}
	}

	void Start()
	{
		ms_Instance = this ;
		// The Install call here is paired with UnInstall in OnDisable.
		Install( 70, 70, Util.GetManualHeight() ) ;
	}
	void OnDisable()
	{
		UnInstall() ;
		ms_Instance = null ;
	}
}
