/*
 * Shows the player's received mail as a scrolling list that reuses a small pool of row widgets.
 * OnEnable registers the singleton and collects the rows. It then sizes the scroll area from the
 * mail already held in Information, shows a loading indicator and asks the server for the mail
 * list. Every frame, Update passes the list's scroll offset to each row, and the row picks its own
 * mail and position. ReceiveAll asks for confirmation first when collecting every banana mail
 * would go past the energy cap.
 */
using UnityEngine;
using System;
using Raldevex;

public class GUI_Map_Mail_Frame : MonoBehaviour
{
	public UILabel title;
	public UILabel receive_all;
	public GameObject empty;
	public UILabel empty_text;
	public Transform root_item;
	public UIPanel contents_size;

	/// <summary>
	/// Row widgets found under root_item on enable; they are reused for every mail rather than
	/// created one per mail.
	/// </summary>
	GUI_Map_Mail_Item[] m_items;

	static GUI_Map_Mail_Frame ms_Instance = null;
	public static GUI_Map_Mail_Frame Instance
	{
		get { return ms_Instance; }
	}

	public static bool is_show
	{
		get { return ms_Instance != null; }
	}

	void OnEnable()
	{
		Util.UpdateFonts(this);

		ms_Instance = this;

		m_items = root_item.GetComponentsInChildren<GUI_Map_Mail_Item>();

		title.text = Util.GetString(E_MESSAGE.UI_MAIL_TITLE);
		receive_all.text = Util.GetString(E_MESSAGE.UI_MAIL_RECEIVE_ALL);

		UpdateData();

		GUI_Common_Web_Loading.Instance.Show();
		WebManager.Instance.Request_Mail_List_Recv(false);
	}

	void OnDisable()
	{
		ms_Instance = null;
	}

	void Update()
	{
		// root_item's local y is the scroll offset each row uses to choose its mail and place
		// itself.
		float dist = root_item.transform.localPosition.y;

		foreach (GUI_Map_Mail_Item item in m_items)
		{
			item.Reposition(dist);
		}
	}

	void InitItemList(int _item_count, float _item_height, float _min_contents_size)
	{
		float contents_size_height = Mathf.Max(_min_contents_size, _item_height * _item_count);

		// Keeps the clip region's top edge fixed and grows it downward. A 660-high region centred
		// at 0 has its top at 330; with 5 mails the height becomes 750 and the centre moves to 330
		// - 375 = -45.
		float root_top_pos = (contents_size.baseClipRegion.y + .5f * contents_size.baseClipRegion.w);
		float contents_size_pos_y = root_top_pos - contents_size_height * .5f;

		contents_size.baseClipRegion = new Vector4(0, contents_size_pos_y, 600, contents_size_height);
	}

	public void UpdateData()
	{
		int item_count = Information.Instance.mail_recv.Count;
		InitItemList(item_count, GUI_Map_Mail_Item.item_height, GUI_Map_Mail_Item.page_height_min);

		if (0 == Information.Instance.mail_recv.Count)
		{
			empty.SetActive(true);
			empty_text.text = Util.GetString(E_MESSAGE.UI_MAIL_EMPTY);
		}
		else
		{
			empty.SetActive(false);
		}
	}

	public void Close()
	{
		// A nonzero shared popup count, which GUI_Map_Mail_Reward raises while enabled, makes
		// these handlers ignore input.
		if (Information.common_ui_count > 0)
			return;

		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

		// Destroy takes effect at the end of the frame, so detaching first removes the frame from
		// its parent's children right away.
		transform.parent = null;
		Destroy(gameObject);
	}

	public void ReceiveAll()
	{
		if (Information.common_ui_count > 0)
			return;

		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

		if (_Check_Loss())
		{
			// show confirm
			SceneMap.Instance.Show_Ask_Receive_All();
		}
		else
		{
			// Mail number 0 is sent for receive-all, while a single receive sends that mail's own
			// number.
			WebManager.Instance.Request_Mail_Receive(0);
		}
	}

	bool _Check_Loss()
	{
		int bananaCnt = 0;
		for (int i = 0; i < Information.Instance.mail_recv.Count; i++)
		{
			InfoMail_Recv mail = Information.Instance.mail_recv[i];
			if (mail.item_id != E_ITEM.BANANA)
				continue;

			bananaCnt++;
		}

		// Each banana mail counts as one, whatever its count field. With 3 such mails, 4 bananas
		// held and a cap of 5, the total is 7 > 5, so the result is true.
		if (bananaCnt + Information.Instance.banana_value > Config.max_energy)
			return true;

		return false;
	}
}
