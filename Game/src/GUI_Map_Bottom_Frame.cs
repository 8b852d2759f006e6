/*
 * Keeps the map's bottom button bar as a scene-wide singleton, places it near the screen bottom on
 * Start, and passes Show, Hide and UpdateData on to every button. Other code reaches it through
 * Instance, which is null again once the object is disabled, and calls Touching to test a point
 * against all of its colliders.
 */
using UnityEngine;
using Soomla;
using Raldevex;

public class GUI_Map_Bottom_Frame : MonoBehaviour
{
	public GUI_Map_Button[] buttons;
	public BoxCollider2D[] colids;

	private static GUI_Map_Bottom_Frame ms_Instance = null;
	public static GUI_Map_Bottom_Frame Instance { get { return ms_Instance; } }

	void Start()
	{
		Util.UpdateFonts(this);
		
		ms_Instance = this;
		
		Vector3 pos = this.transform.localPosition;
		// Places the bar 60 units above the bottom edge; a manual height of 1280 gives y = -640 +
		// 60 = -580.
		pos.y = - Util.GetManualHeight() / 2 + 60;
		this.transform.localPosition = pos;

    }

    void OnDisable()
    {
		ms_Instance = null;        
    }

	public bool Touching(Vector2 point)
	{
		foreach (BoxCollider2D colid in colids)
		{
			if (colid.OverlapPoint(point))
				return true;
		}
		return false;
	}

	public void Show()
	{
		bool is_apple_review = false;

		// On iPhone, an active APPLE_REVIEW event keeps the event button (index 0) hidden.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			foreach (InfoEvent info in Information.Instance.event_list)
			{
				if (info.event_id == E_EVENT.APPLE_REVIEW)
					is_apple_review = true;
			}
		}

		foreach (GUI_Map_Button btn in buttons)
		{
			if (btn.index == 0 && is_apple_review)
				btn.Hide();
			else
				btn.Show();
		}

		UpdateData();
	}

	public void Hide()
	{
		foreach (GUI_Map_Button btn in buttons)
		{
			btn.Hide();
		}
	}

	public void UpdateData()
	{
		foreach (GUI_Map_Button btn in buttons)
		{
			btn.UpdateData();
		}
	}
}
