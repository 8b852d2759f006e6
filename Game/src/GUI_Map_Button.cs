/*
 * Drives one bottom-bar button through the GUIBase hooks, with index choosing its role (0 event, 1
 * friend, 2 mail, 3 config). A click first closes whichever map frame is already open. If the
 * clicked button owns that frame, the click only closes it, so the button works as a toggle; any
 * other button goes on to open its own frame. OnShow and UpdateData keep the event frame or the
 * mail badge current.
 */
using UnityEngine;
using Soomla;
using Raldevex;

public class GUI_Map_Button : GUIBase
{
	public int index;
	public Transform root;
	public UISprite badge;
	public UILabel badge_count;
	public GUI_Common_Localized_Frame event_frame;

	protected override void OnShowing()
	{
	}

	protected override void OnShow()
	{
		Vector3 pos = this.transform.localPosition;
		pos.y = - Util.GetManualHeight() / 2 + 60;			
		Reposition(pos);

		root.gameObject.SetActive(true);

		if (badge_count != null)
			badge_count.enabled = true;

		UpdateData();
	}

	protected override void OnHiding()
	{
	}

	protected override void OnHide()
	{
		root.gameObject.SetActive(false);
		if (badge_count != null)
			badge_count.enabled = false;
	}

	protected override void OnMouseEnter()
	{
	}

	protected override void OnMouseLeave()
	{
	}

	protected override bool OnClicking(float x, float y)
	{
		// An open common popup, or the prepare or shop window, blocks the click; returning false
		// here also skips the pressed offset below.
		if (Information.common_ui_count > 0)
			return false;

		if (GUI_Map_Prepare_Frame.is_show ||
			GUI_Map_Shop.is_show) return false;

		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

		if (GUI_Map_Event_Frame.is_show)
		{
			GUI_Map_Event_Frame.Instance.Close();
			// Only one branch of this chain runs per click, and a matching index returns before
			// any new frame is created.
			if (index == 0)
				return true;
		}
		else if (GUI_Map_Friend_Frame.is_show || GUI_Map_Invite_Frame.is_show)
		{
			if (GUI_Map_Friend_Frame.Instance != null)
				GUI_Map_Friend_Frame.Instance.Close();
			if (GUI_Map_Invite_Frame.Instance != null)
				GUI_Map_Invite_Frame.Instance.Close();
			if (index == 1)
				return true;
		}
		else if (GUI_Map_Mail_Frame.is_show)
		{
			GUI_Map_Mail_Frame.Instance.Close();
			if (index == 2)
				return true;
		}
		else if (GUI_Map_Config_Frame.is_show)
		{
			GUI_Map_Config_Frame.Instance.Close();
			if (index == 3)
				return true;
		}

		Transform tr = null;
		switch (index)
		{
		case 0: // event
			SceneMap.Instance.Show_Event_Frame();
			break;
		case 1: // friend
			tr = (Transform)Instantiate(SceneMap.Instance.prefab_GUI_Map_Friend);
			tr.parent = SceneMap.Instance.Panel_UI_0;
			tr.localPosition = Vector3.zero;
			tr.localScale = Vector3.one;
			break;
		case 2: // mail
			tr = (Transform)Instantiate(SceneMap.Instance.prefab_GUI_Map_Mail);
			tr.parent = SceneMap.Instance.Panel_UI_0;
			tr.localPosition = Vector3.zero;
			tr.localScale = Vector3.one;
			break;
		case 3: // config
			tr = (Transform)Instantiate(SceneMap.Instance.prefab_GUI_Map_Config_Frame);
			tr.parent = SceneMap.Instance.Panel_UI_0;
			tr.localPosition = Vector3.zero;
			tr.localScale = Vector3.one;
			break;
		default: break;
		}

		// Lowers the graphic by 6 units for a pressed look; OnClick puts it back at zero.
		root.localPosition = new Vector3(0, -6, 0);
		return true;
	}

	protected override void OnClickMove(float x, float y)
	{
	}

	protected override void OnClick(bool success)
	{
		root.localPosition = Vector3.zero;
	}	

	void Start()
	{
		Util.UpdateFonts(this);
		Install(90, 90, SceneMap.Instance.ui_root.manualHeight);
    }

    void OnDisable()
    {
		UnInstall();
    }

	public void UpdateData()
	{
		// Hidden buttons skip the refresh; OnShow calls this again once the button is visible.
		if (!IsShow())
			return;

		switch(index)
		{
		case 0:
			event_frame.UpdateData();
			break;
		case 2:
			// The badge shows how many mails were received, so 3 mails display "3"; with none,
			// both the badge and its text are cleared.
			if (Information.Instance.mail_recv.Count > 0)
			{
				badge.enabled = true;
				badge_count.text = Information.Instance.mail_recv.Count.ToString();
			}
			else
			{
				badge.enabled = false;
				badge_count.text = string.Empty;
			}
			break;
		default: break;
		}
	}
}
