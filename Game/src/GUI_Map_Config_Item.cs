/*
 * One row of the settings screen, driven by its inspector-chosen option. OnEnable maps the option
 * to a message id that serves both as the key into Information's config values and as the row's
 * title string, then calls UpdateData. Of the two buttons, only one is visible at a time. Clicking
 * one writes 1 or 0 into that config value (LANGUAGE instead cycles through six values), asks the
 * owning frame to refresh, and saves local data. The KAKAO_ALARM and PROFILE options send web
 * requests instead. UpdateData hides those two rows for guest and E_SNS.FACEBOOK accounts, picks
 * the visible button from the stored value, and sets the button labels.
 */
using UnityEngine;


using Raldevex;

public class GUI_Map_Config_Item : MonoBehaviour
{
	public	enum OPTION { SOUND, BGM, COLOR, LANGUAGE, KAKAO_ALARM, GAME_ALARM, TUTORIAL, PROFILE };
	public	OPTION	option;
	public	UILabel title;
	public	UIButton[] buttons;
	public	UILabel[] buttons_text;
	public	GUI_Map_Config_Frame	frame;
	
	/// <summary>
	/// Assigned only in OnEnable, and only when Information.Instance exists; until then it keeps
	/// the enum's default value.
	/// </summary>
	private	E_MESSAGE title_id;
	//=================================================================================================
	void	OnEnable()
	{
		//=================================================================================================
		Util.UpdateFonts ( this );
		//=================================================================================================
		if ( Information.Instance == null )
			return;
		// An option without a case leaves title_id as it was.
		switch ( option )
		{
		case OPTION.SOUND:			title_id = E_MESSAGE.UI_CONFIG_TITLE_SOUND;			break;
		case OPTION.BGM:			title_id = E_MESSAGE.UI_CONFIG_TITLE_BGM;				break;
		case OPTION.COLOR:			title_id = E_MESSAGE.UI_CONFIG_TITLE_BLIND;			break;
		case OPTION.LANGUAGE:		title_id = E_MESSAGE.UI_CONFIG_TITLE_LANGUAGE;		break;
		case OPTION.KAKAO_ALARM:	title_id = E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM;	break;
		case OPTION.GAME_ALARM:		title_id = E_MESSAGE.UI_CONFIG_TITLE_GAME_ALARM;	break;
		case OPTION.TUTORIAL:		title_id = E_MESSAGE.UI_CONFIG_TITLE_TUTORIAL;		break;
		case OPTION.PROFILE:		title_id = E_MESSAGE.UI_CONFIG_TITLE_PROFILE;	break;
		default:	break;
		}
		// Reached only when Information.Instance is present, because UpdateData reads its save
		// info and config values.
		UpdateData ();
		//=================================================================================================
	}
	//=================================================================================================
	public	void	OnClick_0 ()
	{
		//=================================================================================================
		if ( Information.common_ui_count > 0 )
			return;
		// Clicks are ignored while any popup that raises common_ui_count is open, or while the
		// unregister frame exists.
		if ( GUI_Map_Unregister_Frame.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );

		// Button 0 is the one shown while the stored value is 0, so clicking it stores 1;
		// OnClick_1 stores 0. Each click therefore flips the setting.
		switch ( option )
		{
		case	OPTION.KAKAO_ALARM:
			// This option changes no local config value; it only sends the request with 1, and
			// this method does not refresh the row.
			WebManager.Instance.Request_Block_Kakao_Message ( 1, false );
			break;
		case	OPTION.PROFILE:
			// Both buttons send the same URL built from the player's sns id; they differ only in
			// the boolean, which is false here and true in OnClick_1.
			string	profile_image_path = Util.GetProfileImageUrl ( Information.Instance.save_info.sns_id );
			WebManager.Instance.Request_Register_ProfileImagePath ( profile_image_path, false, false );
			break;
		case OPTION.LANGUAGE:
			int value = Information.Instance.GetConfigValue ( title_id );
			// Wraps over the six values that UpdateData labels, for example 2 becomes 3 and 5
			// becomes 0.
			value = ( value + 1 ) % 6;
			Information.Instance.SetConfigValue ( title_id, value );
			frame.UpdateData ();
			break;
		default:
			Information.Instance.SetConfigValue ( title_id, 1 );
			frame.UpdateData ();
			break;
		}
		// Runs after every branch, including the ones that only send web requests.
		Information.Instance.SaveLocalData();
		//=================================================================================================
	}
	//---------------------------------------------------------------------------------------------------
	public	void	OnClick_1()
	{
		//=================================================================================================
		if ( Information.common_ui_count > 0 )
			return;
		if ( GUI_Map_Unregister_Frame.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );

		switch ( option )
		{
		case	OPTION.KAKAO_ALARM:
			DocUserData me;
			// If no record for the player exists in user_list_all, the check fails and the request
			// with 0 is still sent.
			if ( Information.Instance.user_list_all.TryGetValue ( Information.Instance.save_info.sns_id, out me ) && me.message_blocked == true )
			{
				Root.Instance.ShowMessageBox ( E_MESSAGE.UI_CONFIG_KAKAO_BLOCKED );
			}
			else
			{
				WebManager.Instance.Request_Block_Kakao_Message ( 0, false );
			}
			break;
		case	OPTION.PROFILE:
			string	profile_image_path = Util.GetProfileImageUrl ( Information.Instance.save_info.sns_id );
			WebManager.Instance.Request_Register_ProfileImagePath ( profile_image_path, true, false );
			break;
		default:
			// LANGUAGE has no case here and would store 0, but UpdateData keeps its button 1
			// hidden.
			Information.Instance.SetConfigValue ( title_id, 0 );
			frame.UpdateData ();
			break;
		}
		Information.Instance.SaveLocalData();
		//=================================================================================================
	}
	//---------------------------------------------------------------------------------------------------
	public	void	UpdateData ()
	{
		//=================================================================================================
		switch ( Information.Instance.save_info.sns_type )
		{
		// After SetActive(false) the rest of this method still runs and updates the inactive row's
		// labels.
		case E_SNS.GUEST:
			switch ( title_id )
			{
			case	E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM:
			case	E_MESSAGE.UI_CONFIG_TITLE_PROFILE:
				this.gameObject.SetActive ( false );
				break;
			default:	break;
			}
			break;
		case E_SNS.FACEBOOK:
			switch ( title_id )
			{
			case	E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM:
			case	E_MESSAGE.UI_CONFIG_TITLE_PROFILE:
				this.gameObject.SetActive ( false );
				break;
			default:	break;
			}
			break;
		default:	break;
		}
		int	value = Information.Instance.GetConfigValue ( title_id );
		title.text = Util.GetString ( title_id );
		
		switch ( option )
		{
		// LANGUAGE shows only button 0, and its label names the current language.
		case OPTION.LANGUAGE: 
			buttons[0].gameObject.SetActive ( true);
			buttons[1].gameObject.SetActive ( false);
			break;
		default:
			// Any nonzero value counts as the second state and shows button 1.
			if ( value == 0 )
			{
				buttons[0].gameObject.SetActive ( true);
				buttons[1].gameObject.SetActive ( false);
			}
			else
			{
				buttons[0].gameObject.SetActive ( false);
				buttons[1].gameObject.SetActive ( true);
			}
			break;
		}
		//-------------------------------------------------------------------------------------------------
		switch ( option )
		{
		// Runs on every refresh, OnEnable included, so the app alarm state follows the stored
		// value: 0 enables it, anything else disables it.
		case OPTION.GAME_ALARM:
			if ( value == 0 )
				MobileManager.Instance.app_alarm_enable ();
			else
				MobileManager.Instance.app_alarm_disable ();
			buttons_text[0].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_ON );
			buttons_text[1].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_OFF );
			break;

		case OPTION.LANGUAGE:
			// Values 0–5 match the cycle in OnClick_0; any other value gets the same label as 0.
			switch ( value )
			{
			case 0:		
				buttons_text[0].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_KOR );
				break;
			case 1:		
				buttons_text[0].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_ENG );
				break;
			case 2:		
				buttons_text[0].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_JPN );
				break;
			case 3:		
				buttons_text[0].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_CHN );
				break;
			case 4:		
				buttons_text[0].text = Util.GetString ( E_MESSAGE.ADDITIONAL_CONFIG_PORTUGAL );
				break;
			case 5:		
				buttons_text[0].text = Util.GetString ( E_MESSAGE.ADDITIONAL_CONFIG_SPAIN );
				break;
            default:
                buttons_text[0].text = Util.GetString(E_MESSAGE.UI_CONFIG_BUTTON_KOR);
                break;
			}
			break;
		case OPTION.PROFILE:
			buttons_text[0].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_PUBLIC );
			buttons_text[1].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_PRIVATE );
			break;
			
		default:
			buttons_text[0].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_ON );
			buttons_text[1].text = Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_OFF );
			break;
		}
		

		
		//=================================================================================================
	}
}
