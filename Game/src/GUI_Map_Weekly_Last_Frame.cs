/*
 * Shows last week's ranking as a scrolling list of recycled row items. UpdateData picks the window
 * of ranks, resizes the panel's clip region to fit it and has each item refresh. Update passes the
 * list's scroll offset to every item so each can move to its current page. Items read back
 * rank_start through Instance. On disable, row textures are destroyed unless they are the shared
 * default icon.
 */
using UnityEngine;
using System;

public class GUI_Map_Weekly_Last_Frame : MonoBehaviour {

	static GUI_Map_Weekly_Last_Frame ms_Instance = null;
	public static GUI_Map_Weekly_Last_Frame Instance { get { return ms_Instance; } }

	public bool show_mine { get { return m_show_mine; } }
	public int rank_start { get { return m_rank_start; } }
	public int rank_end { get { return m_rank_end; } }

	public UILabel title;
	public UILabel text_rank;
	public UILabel text_point;

	public UILabel[] desc_texts;
	public UILabel[] button_text;

	public Transform root_item;
	public UIPanel contents_size;
	public GUI_Map_Weekly_Last_Item[] m_items;

	int m_rank_start;
	int m_rank_end;

	bool m_show_mine;

    void OnEnable() {
        Util.UpdateFonts(this);

		ms_Instance = this;
		Information.common_ui_count++;

		title.text = Util.GetString (Raldevex.E_MESSAGE.UI_RANK_TITLE_LAST);
		desc_texts [0].text = Util.GetString (Raldevex.E_MESSAGE.UI_RANK_LABEL_RANK);
		desc_texts [1].text = Util.GetString (Raldevex.E_MESSAGE.UI_RANK_LABEL_SCORE);
		button_text [0].text = Util.GetString (Raldevex.E_MESSAGE.UI_RANK_VIEW_TOP);
		button_text [1].text = Util.GetString (Raldevex.E_MESSAGE.UI_RANK_VIEW_MINE);

		m_items = root_item.GetComponentsInChildren<GUI_Map_Weekly_Last_Item> ();

		m_show_mine = false;
		UpdateData ();
    }
	void OnDisable() {
		foreach (GUI_Map_Weekly_Last_Item item in m_items) {
			if (Root.Instance.default_profile_icon != item.profile_image.mainTexture) {
				// The shared default icon is reused by every row, so only textures other than it
				// are destroyed.
				UnityEngine.Object.DestroyImmediate (item.profile_image.mainTexture, true);
			}
			item.profile_image.mainTexture = null;
		}

		Information.common_ui_count--;
		ms_Instance = null;
	}

	void Update() {
		float delta = this.root_item.transform.localPosition.y;
		foreach (GUI_Map_Weekly_Last_Item item in m_items) {
			item.Reposition (delta);
		}
	}

    public void UpdateData() {
		const int kMaxCount = Config.page_size;

		// When everything fits on one page or the player has no rank, the list starts at 1 and
		// reaches at least page_count_down past the player's rank, capped at the total.
		if (Information.Instance.rank_past_one_page || Information.Instance.rank_past_mine == 0) {
			m_rank_start = 1;
			m_rank_end = Mathf.Max (kMaxCount, Information.Instance.rank_past_mine + Config.page_count_down);
			m_rank_end = Mathf.Min (m_rank_end, Information.Instance.rank_past_total);
		} else {
			if (m_show_mine) {
				// This centres the window on the player's rank. If kMaxCount were 20, rank 50
				// would span 41 to 60; for rank 3, Max keeps the start at 1 and the window spans 1
				// to 13.
				m_rank_start = Mathf.Max(1, Information.Instance.rank_past_mine - kMaxCount/2 + 1);
				m_rank_end = Information.Instance.rank_past_mine + kMaxCount/2;
			} else {
				m_rank_start = 1;
				m_rank_end = kMaxCount;
			}
		}

        int item_count = m_rank_end - m_rank_start + 1;
        InitItemList(item_count, GUI_Map_Weekly_Last_Item.item_height);

		foreach (GUI_Map_Weekly_Last_Item item in m_items) {
			item.UpdateData ();
		}

        InfoRank my_info;
		// The player's own line is filled only when their id is in the past ranking; otherwise the
		// labels keep their previous text.
		if (Information.Instance.rank_past_list_id.TryGetValue (Information.Instance.save_info.sns_id, out my_info)) {
			text_rank.text = string.Format ("{0:N0} / {1:N0}", Information.Instance.rank_past_mine, Information.Instance.rank_past_total);
			text_point.text = Util.GetString(Raldevex.E_MESSAGE.UI_RANK_POINT_N, my_info.score);
		}
    }

	public void ReloadProfileImage(string _sns_id) {
		foreach (GUI_Map_Weekly_Last_Item item in m_items) {
			if (item.sns_id == _sns_id) {
				item.ReloadProfileImage ();
			}
		}
	}

    void InitItemList(int _item_count, float _item_height) {
        // This is the top edge of the current clip region. The new region keeps that top and grows
        // downward to fit every row. For example, a top of 330 with 30 rows of 110 gives a centre
        // of -1320 and a height of 3300.
        float y = contents_size.baseClipRegion.y + 0.5f * contents_size.baseClipRegion.w;
        float window_y = y - 0.5f * _item_height * _item_count;     // top
        float window_h = _item_height * _item_count;                // total height
        contents_size.baseClipRegion = new Vector4(0, window_y, 600, window_h);
    }

	public void Close() {
		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

		Destroy (this.gameObject);
		SceneMap.Instance.Show_Weekly_Rank (false);
	}

    public void Search_TopRank() {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

		m_show_mine = false;
        UpdateData();
        this.root_item.transform.localPosition = Vector3.zero;
    }

    public void Search_MyRank() {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

		m_show_mine = true;
		UpdateData();

		// This scrolls so the player's row sits near the top. Rank 50 with a start of 41 gives
		// index 8, an offset of 880.
		int offsetIndex = Mathf.Max (0, Information.Instance.rank_past_mine - m_rank_start - 1);
		this.root_item.transform.localPosition = new Vector3(0, offsetIndex * GUI_Map_Weekly_Last_Item.item_height, 0);
    }

}
