/*
 * A popup where the player types an event coupon code. While enabled it holds the static Instance
 * and raises Information.common_ui_count, which other screens check to ignore their own input.
 * OnDisable undoes both, so destroying the object through Confirm or Close releases the lock.
 * Confirm destroys the popup and sends the label's text as the coupon code.
 */
using UnityEngine;


using Raldevex;

public class GUI_Map_Event_Coupon : MonoBehaviour
{
	//=================================================================================================
	public	UILabel title_text;
	public	UILabel message_text;
	public	UILabel input_text;
	//=================================================================================================
	private	static	GUI_Map_Event_Coupon	ms_Instance = null;
	public	static	GUI_Map_Event_Coupon	Instance
	{
		get
		{
			return	ms_Instance;
		}
	}
	//=================================================================================================
	void	OnEnable()
	{
		//=================================================================================================
		Util.UpdateFonts ( this );
		//=================================================================================================
		ms_Instance = this;
		// Paired with the decrement in OnDisable; any path that disables or destroys this object
		// restores the count.
		Information.common_ui_count ++;
		title_text.text = Util.GetString ( E_MESSAGE.UI_EVENT_TITLE );
		message_text.text = Util.GetString ( E_MESSAGE.UI_EVENT_INPUT_DESC );
		// Confirm later sends this same label's text as the code, so the label starts out holding
		// the prompt string.
		input_text.text = Util.GetString ( E_MESSAGE.UI_EVENT_INPUT_HERE);
		//=================================================================================================
	}
	//=================================================================================================
	void	OnDisable()
	{
		//=================================================================================================
		Information.common_ui_count --;
		ms_Instance = null;
		//=================================================================================================
	}
	//=================================================================================================
	public	void	Confirm()
	{
		//=================================================================================================
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_close" );
		// Unity defers Destroy until the end of the frame, so input_text can still be read on the
		// next line.
		Destroy ( this.gameObject);
		
		// The request is sent after the popup is scheduled for destruction, so its reply does not
		// reach this popup.
		WebManager.Instance.Request_Event_Coupon ( input_text.text );
		//=================================================================================================
	}
	//=================================================================================================
	public	void	Close()
	{
		//=================================================================================================
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_close" );
		Destroy ( this.gameObject);
		//=================================================================================================
	}
	//=================================================================================================
}
