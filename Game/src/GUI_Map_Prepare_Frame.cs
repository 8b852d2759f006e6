/*
 * Pre-stage screen for the selected episode and stage. OnEnable hides the stage map and loads the
 * stage file, then fills the quest text, the four item slots with their prices, and the title.
 * Next it lights stars from the save data, adds a ranking frame and calls UpdateData, which
 * refreshes stars and owned item counts. Play locks the frame and sends a play request.
 * OnPlayRequest_Success then animates a banana from the banana bar onto this frame.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Prepare_Frame : MonoBehaviour 
{
	public Transform prefab_GUI_Common_Ranking_Frame;

	public GUI_Map_Prepare_Button[] buttons;
	public GUI_Map_Prepare_Item_Button[] item_buttons;
	public Transform banana_pos;

	public UILabel title;
	public UILabel quest_title;
	public UILabel quest_desc;
	public UILabel[] prices;
	public UISprite[] price_icons;
	public UISprite[] stars;

	bool m_locked;
	/// <summary>
	/// Set by Play so that, while a play request is pending, Close, Play, ShowItemInfo, the
	/// OnClick_0x handlers and both button types ignore input.
	/// </summary>
	public bool locked { get { return m_locked; } set { m_locked = value; } }

	static GUI_Map_Prepare_Frame ms_Instance = null;
	public static GUI_Map_Prepare_Frame Instance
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
		GUI_Map_Stages.Instance.Hide();

		foreach (GUI_Map_Prepare_Button btn in buttons)
			btn.Show();

		quest_title.text = Util.GetString(E_MESSAGE.UI_PREPARE_QUEST);

		int iSelectedEpisode = Information.Instance.selected_episode;
		int iStage = Information.Instance.selected_stage;

		DocBundleInfo doc;
		string filefullpath = Util.GetStageFileFullPath(Information.Instance.selected_episode, Information.Instance.selected_stage);
		// On a load failure, every item slot is shown empty, the prices are blanked and the title
		// uses 0 for the episode.
		if (InstGame.LoadStageInfo_file(filefullpath, Util.IsUseEncryptedData, out doc))
		{
			// 스테이지 설명
			switch (doc.bundle_group)
			{
				case E_GROUP.ALL_CLEAR:
					quest_desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_CLEAR_2);
					break;
				case E_GROUP.COLLECT:
					quest_desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_COLLECT_2);
					break;
				case E_GROUP.DROP:
					quest_desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_DROP_2);
					break;
				case E_GROUP.RESCUE:
					quest_desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_RESCUE_2);
					break;
				case E_GROUP.SCORE:
					quest_desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_SCORE_2);
					break;
			}
			
			item_buttons[0].item_id = doc.item_1;
			item_buttons[1].item_id = doc.item_2;
			item_buttons[2].item_id = doc.item_3;
			item_buttons[3].item_id = doc.item_4;

			// 가격
			price_info info = Information.Instance.GetItemPrice(doc.item_1);
			if (info != null)
			{
				price_icons[0].enabled = true;
				prices[0].text = string.Format("{0:N0}", info.price);
			}
			else
			{
				price_icons[0].enabled = false;
				prices[0].text = string.Empty;
			}

			info = Information.Instance.GetItemPrice(doc.item_2);
			if (info != null)
			{
				price_icons[1].enabled = true;
				prices[1].text = string.Format("{0:N0}", info.price);
			}
			else
			{
				price_icons[1].enabled = false;
				prices[1].text = string.Empty;
			}

			info = Information.Instance.GetItemPrice(doc.item_3);
			if (info != null)
			{
				price_icons[2].enabled = true;
				prices[2].text = string.Format("{0:N0}", info.price);
			}
			else
			{
				price_icons[2].enabled = false;
				prices[2].text = string.Empty;
			}

			info = Information.Instance.GetItemPrice(doc.item_4);
			if (info != null)
			{
				price_icons[3].enabled = true;
				prices[3].text = string.Format("{0:N0}", info.price);
			}
			else
			{
				price_icons[3].enabled = false;
				prices[3].text = string.Empty;
			}

			if (doc.boss_enable)
			{
				title.text = string.Format("{0}-{1}", Util.GetString(E_MESSAGE.EPISODE_N, iSelectedEpisode), "BOSS");
			}
			else
			{
				title.text = string.Format("{0}-{1}", Util.GetString(E_MESSAGE.EPISODE_N, iSelectedEpisode), iStage);
			}
		}
		else
		{
			for (int i = 0; i < item_buttons.Length; ++i)
			{
				item_buttons[i].Show_Empty();
			}

			for (int i = 0; i < prices.Length; ++i)
			{
				prices[i].text = string.Empty;
			}

			title.text = string.Format("{0}-{1}", 0, iStage);
				
		}

		DocSaveStageData docSaveStageData;
		// 별
		for (int i = 0; i < stars.Length; ++i)
		{
			stars[i].enabled = false;
		}

		if (Information.Instance.LoadStageData(iSelectedEpisode, iStage, out docSaveStageData))
		{
			for (int i = 0; i < docSaveStageData.stars; ++i)
			{
				stars[i].enabled = true;
			}

			// The ranking frame is created only when save data exists, as a child of this frame at
			// unit scale.
			Transform tf = (Transform)Instantiate(prefab_GUI_Common_Ranking_Frame);
			GUI_Common_Ranking_Frame rankingFrame = tf.GetComponent<GUI_Common_Ranking_Frame>();
			tf.parent = transform;
			tf.localScale = Vector3.one;
			rankingFrame.InitData(docSaveStageData.rank_info);
		}

		UpdateData();

	}

	void OnDisable()
	{
		ms_Instance = null;
	}

	/// <summary>
	/// Re-reads the save data and item counts. Stars at or beyond the saved count are turned off,
	/// and slots with item NONE are shown empty.
	/// </summary>
	public void UpdateData()
	{
		int iEpisode = Information.Instance.selected_episode;
		int iStage = Information.Instance.selected_stage;
		int starCnt = 0;

		DocSaveStageData docSaveStageData;

		if (Information.Instance.LoadStageData(iEpisode, iStage, out docSaveStageData))
		{
			starCnt = docSaveStageData.stars;
		}
		else
		{
			starCnt = 0;
		}

		// stars
		for (int i = 0; i < starCnt; ++i)
		{
			stars[i].enabled = true;
		}

		for (int i=starCnt; i<stars.Length; ++i)
		{
			stars[i].enabled = false;
		}

		// items
		foreach (GUI_Map_Prepare_Item_Button item_btn in item_buttons)
		{
			if (item_btn.item_id == E_ITEM.NONE)
			{
				item_btn.Show_Empty();
			}
			else
			{
				int cnt = Information.Instance.GetItemCount(item_btn.item_id);
				item_btn.Show(cnt);
			}
		}
	}

	public void ShowItemInfo()
	{
		if (m_locked)
			return;

		if (Information.common_ui_count > 0)
			return;

		Transform tf = (Transform)Instantiate(SceneMap.Instance.prefab_GUI_Map_ItemInfo_Frame);
		tf.parent = SceneMap.Instance.Panel_UI_1;
		tf.localPosition = Vector3.zero;
		tf.localScale = Vector3.one;
	}

	/// <summary>
	/// The whole parent container is destroyed, then the stage map is reopened on the selected
	/// episode.
	/// </summary>
	public void Close()
	{
		if (m_locked)
			return;

		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

		Destroy(transform.parent.gameObject);

		GUI_Map_Stages.Instance.ShowOpened(Information.Instance.selected_episode);
		GUI_Map_Stages.Instance.OnOpened();
	}

	public void Play()
	{
		if (m_locked)
			return;

		if (Information.common_ui_count > 0)
			return;

		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
		// The frame is locked before the request so that a second press can't send another.
		m_locked = true;

		WebManager.Instance.Request_Play(Information.Instance.selected_episode, Information.Instance.selected_stage);
	}

	public void OnPlayRequest_Success()
	{
		Transform tf = (Transform)Instantiate(SceneMap.Instance.prefab_GUI_Map_Banana);
		tf.parent = SceneMap.Instance.Panel_UI_1;
		tf.localPosition = Vector3.zero;
		tf.localScale = Vector3.one;

		GUI_Map_Banana banana_obj = tf.GetComponent<GUI_Map_Banana>();
		// The banana starts at the bar position for the current banana count and ends at this
		// frame's banana_pos.
		Vector3 start_pos = GUI_Map_Banana_Frame.Instance.GetBananaPos(Information.Instance.banana_value);
		Vector3 end_pos = Instance.banana_pos.localPosition;

		banana_obj.Play(start_pos, end_pos, 1f);
		GUI_Map_Banana_Frame.Instance.UpdateData();
	}

	/// <summary>
	/// OnClick_00 to OnClick_03 only refresh the display, and only while the frame is unlocked.
	/// </summary>
	public void OnClick_00()
	{
		if (m_locked)
			return;

		UpdateData();
	}

	public void OnClick_01()
	{
		if (m_locked)
			return;

		UpdateData();
	}

	public void OnClick_02()
	{
		if (m_locked)
			return;

		UpdateData();
	}

	public void OnClick_03()
	{
		if (m_locked)
			return;

		UpdateData();
	}
}
