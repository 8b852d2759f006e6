/*
 * Confirmation popup for sending a prize to one user. Init stores the target and fills the
 * localized labels, Confirm sends the request with that id and destroys the popup, and Close
 * destroys it without sending. While enabled it counts in common_ui_count, which blocks other map
 * clicks.
 */
using UnityEngine;

using Soomla;
using Raldevex;

public class GUI_Map_Prize_Send : MonoBehaviour
{
	public UILabel desc;
	public UILabel text_title;
	public UILabel text_ok;
	public UILabel text_cancel;

	private string m_target_id;
	private string m_target_name;

	private static GUI_Map_Prize_Send ms_Instance = null;
	public static GUI_Map_Prize_Send Instance { get { return ms_Instance; } }

	void OnEnable()
    {
		Util.UpdateFonts(this);
		
		ms_Instance = this;
		
		Information.common_ui_count ++;
    }

    void OnDisable()
    {
		Information.common_ui_count --;

		ms_Instance = null;
    }

	public void Init(string _target_id, string _target_name)
	{
		m_target_id = _target_id;
		m_target_name = _target_name;

		desc.text = Util.GetString(E_MESSAGE.UI_PRIZE_MESSAGE_N, new object[]{ m_target_name});
		text_title.text = Util.GetString(E_MESSAGE.UI_PRIZE_TITLE);
		text_ok.text = Util.GetString(E_MESSAGE.UI_COMMON_CONFIRM);
		text_cancel.text = Util.GetString(E_MESSAGE.UI_COMMON_CANCEL);
	}

	public void Close()
	{
		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
		
		Destroy(gameObject);
	}

	public void Confirm()
	{
		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
		
		// Uses the id stored by Init; without an Init call the id is null.
		WebManager.Instance.Request_Prize_Send_1(m_target_id);
		
		Destroy(gameObject);
	}
}
