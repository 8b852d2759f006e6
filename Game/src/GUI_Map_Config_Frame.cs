/*
 * Runs the settings panel of the map scene. OnEnable records the panel as the static Instance,
 * collects the setting rows below it and calls UpdateData. UpdateData applies the stored settings,
 * relabels the panel, shows the logout button for the account's login type, and then refreshes
 * every row and several other map singletons. The rows call UpdateData again after each change, so
 * a new language reaches text well outside this panel. OnDisable clears Instance, and is_show
 * reads that.
 */
using UnityEngine;


using Raldevex;

/// <summary>
/// Settings panel. Its buttons are ignored while another common popup is open or while the
/// unregister frame exists.
/// </summary>
public class GUI_Map_Config_Frame : MonoBehaviour
{
	public	UILabel title;
	public	UILabel kakao_id;
	public	UILabel game_version;
	/// <summary>
	/// Whatever the inspector holds is replaced in OnEnable by every config row found under this
	/// object.
	/// </summary>
	public	GUI_Map_Config_Item[] items = null;
	
	public	UILabel text_credit;
	/// <summary>
	/// Every label in this array gets the same logout text.
	/// </summary>
	public	UILabel[] text_logout;
	public	UILabel text_service;
	public	UILabel text_unregister;
	
	public	UILabel text_kakao_id;
	public	UILabel text_game_version;
	
	/// <summary>
	/// UpdateData shows at most one of these logout objects per login type. The guest case leaves
	/// logout_guest as it is in the scene.
	/// </summary>
	public	GameObject logout_facebook;
	public	GameObject logout_guest;
	public	GameObject logout_kakao;
	public	GUI_Common_Localized_Frame localized_frame;
	//========================================================================================= PROPERTY
	private	static	GUI_Map_Config_Frame	ms_Instance = null;
	/// <summary>
	/// Null whenever no config panel is enabled. Other scripts can check it before reaching into
	/// the panel.
	/// </summary>
	public	static	GUI_Map_Config_Frame	Instance
	{
		get
		{
			return	ms_Instance;
		}
	}

	/// <summary>
	/// True while a config frame is enabled.
	/// </summary>
	public	static	bool	is_show
	{
		get
		{
			return	ms_Instance != null;
		}
	}
	//========================================================================================= MONO
	void	OnEnable()
	{
		//=================================================================================================
		Util.UpdateFonts ( this );
		//=================================================================================================
		ms_Instance = this;
		// Rows are collected before UpdateData, which refreshes each of them.
		items = this.transform.GetComponentsInChildren<GUI_Map_Config_Item>();
		// This runs on every enable, so a reopened panel shows the current settings.
		UpdateData ();
		//=================================================================================================
	}


	//--------------------------------------------------------------------------------------------------
	void	OnDisable()
	{
		// This also runs when the object is only deactivated, so is_show then reads false.
		ms_Instance = null;
	}
	//--------------------------------------------------------------------------------------------------
	public	void	Close()
	{
		//=================================================================================================
		if ( Information.common_ui_count > 0 )
			return;
		// Unregister confirmation is open, so the panel must stay.
		if ( GUI_Map_Unregister_Frame.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_close" );
		//-------------------------------------------------------------------------------------------------
		this.transform.parent = null;
		Destroy ( this.gameObject);
		//=================================================================================================
	}
	//--------------------------------------------------------------------------------------------------
	public	void	OnClick_Credit()
	{
		//=================================================================================================
		if ( Information.common_ui_count > 0 )
			return;
		if ( GUI_Map_Unregister_Frame.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		Transform		frame = null;
		// The credit frame is placed under Panel_UI_1 at the origin with unit scale, the same way
		// as the unregister frame.
		frame = ( Transform )Instantiate ( SceneMap.Instance.prefab_GUI_Map_Credit_Frame );
		frame.parent = SceneMap.Instance.Panel_UI_1;
		frame.localPosition = Vector3.zero;
		frame.localScale = Vector3.one;
		// Credits replace this panel. The panel is not kept underneath.
		Destroy ( this.gameObject );
		
		//=================================================================================================
	}

	/// <summary>
	/// This panel stays open after logout. The sign-out itself is passed to MobileManager.
	/// </summary>
	public	void	OnClick_Logout()
	{
		//=================================================================================================
		if ( Information.common_ui_count > 0 )
			return;
		if ( GUI_Map_Unregister_Frame.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		// Logout goes through the login provider in use. Any other type does nothing.
		switch ( Information.Instance.save_info.sns_type )
		{
		case E_SNS.GUEST:		MobileManager.Instance.guest_logout ();		break;
		case E_SNS.KAKAO:		MobileManager.Instance.kakao_logout ();		break;
		case E_SNS.FACEBOOK:	MobileManager.Instance.fb_logout ();		break;
		default:	break;
		}
		
		//=================================================================================================
	}

	public	void	OnClick_ServiceCenter()
	{
		//=================================================================================================
		if ( Information.common_ui_count > 0 )
			return;
		if ( GUI_Map_Unregister_Frame.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		
		
		// Opens the support page in a web view on top of this panel, which stays open.
		MobileManager.Instance.webview_show ( "http://support.example/webapp/board.php" );
		
		//=================================================================================================
	}

	public	void	OnClick_Unregister()
	{
		//=================================================================================================
		if ( Information.common_ui_count > 0 )
			return;
		if ( GUI_Map_Unregister_Frame.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		Transform		frame = null;
		// The unregister frame opens on top while this panel stays. Its Instance then blocks every
		// button here.
		frame = ( Transform )Instantiate ( SceneMap.Instance.prefab_GUI_Map_Unregister_Frame );
		frame.parent = SceneMap.Instance.Panel_UI_1;
		frame.localPosition = Vector3.zero;
		frame.localScale = Vector3.one;
		
		//=================================================================================================
	}
	//=================================================================================================
	//-------------------------------------------------------------------------------------------------
	public	void	UpdateData ()
	{
		//=================================================================================================
		Util.UpdateFonts ( this );
	    // Applies the stored settings first, so the language change is in effect before the texts
	    // below are fetched.
	    Information.Instance.ApplyConfigData();
		// Every text here is fetched after ApplyConfigData, so it comes in the language that is
		// now set.
		title.text = Util.GetString ( E_MESSAGE.UI_CONFIG );
		//-------------------------------------------------------------------------------------------------
		text_credit.text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_CREDIT );
		// A null or empty text_logout array would make this loop throw or do nothing,
		// respectively.
		foreach ( UILabel label in text_logout )
			label.text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_LOGOUT );
		//-------------------------------------------------------------------------------------------------
		switch ( Information.Instance.save_info.sns_type )
		{
		// Each case sets the account label with a message that matches the login type. The default
		// case leaves the label and buttons unchanged.
		case E_SNS.GUEST:
			logout_facebook.SetActive ( false );
			logout_kakao.SetActive ( false );
			// The stored sns_id is passed as the message argument, so the label shows the player's
			// own id.
			text_kakao_id.text = Util.GetString ( E_MESSAGE.UI_CONFIG_TEXT_GUEST_NUMBER_N, Information.Instance.save_info.sns_id );
			break;
		case E_SNS.KAKAO:
			logout_facebook.SetActive ( false );
			logout_guest.SetActive ( false );
			logout_kakao.SetActive ( true);
			text_kakao_id.text = Util.GetString ( E_MESSAGE.UI_CONFIG_TEXT_KAKAO_NUMBER_N, Information.Instance.save_info.sns_id );
			break;
		case E_SNS.FACEBOOK:
			logout_facebook.SetActive ( true);
			logout_guest.SetActive ( false );
			logout_kakao.SetActive ( false);
			text_kakao_id.text = Util.GetString ( E_MESSAGE.UI_CONFIG_TEXT_FACEBOOK_NUMBER_N, Information.Instance.save_info.sns_id );
			break;
		default:	break;
		}
		text_service.text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_SERVICE );
		text_unregister.text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_UNREGISTER );
		//-------------------------------------------------------------------------------------------------
		
		//-------------------------------------------------------------------------------------------------
		text_game_version.text = Util.GetString ( E_MESSAGE.UI_CONFIG_TEXT_GAME_VERSION_N_N_N_N, 
														Config.VERSION_INSTALL,
														Information.Instance.map_info.version,
														Information.Instance.map_info.version_tile,
														Information.Instance.map_info.version_background);
		//-------------------------------------------------------------------------------------------------
		localized_frame.UpdateData ();
		// Rows for options that the login type does not support deactivate themselves in their own
		// UpdateData. They stay in items because the array is only rebuilt on enable.
		foreach ( GUI_Map_Config_Item item in items )
			item.UpdateData ();
		//-------------------------------------------------------------------------------------------------
		foreach ( GUI_Map_Island island in GUI_Map_BG.Instance.islands )
		{
			island.UpdateText ();
		}
		// The weekly button and the bottom bar refresh their own text and data after the settings
		// are applied.
		GUI_Map_Weekly_Button.Instance.UpdateData ();
		GUI_Map_Bottom_Frame.Instance.UpdateData ();
		
		//=================================================================================================
	}

	//=========================================================================================
}
