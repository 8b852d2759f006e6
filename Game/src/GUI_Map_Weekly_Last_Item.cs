/*
 * One recycled row of the last-week ranking list. The frame's Update passes the scroll offset to
 * Reposition, which finds the page this row belongs to and derives its rank from index, page and
 * the frame's rank_start. UpdateData then shows that rank's entry or hides the row. Show skips
 * redrawing when the row already holds the same player, so the profile texture is swapped only
 * when the player changes.
 */
using UnityEngine;
using System;

public class GUI_Map_Weekly_Last_Item : MonoBehaviour {

	public const int page_item_count = 6;
	public const float page_height = 660;
	public const float top_item_height = 155;
	public const float item_height = 110;

	public int index = 0;

	public GameObject root;

	public UITexture profile_image;
	public UISprite icon_frame;
	public UILabel nickname;
	public UILabel score;

	string m_sns_id;
	bool m_agree;

	int m_current_page;
	/// <summary>
	/// This is the position in the whole list: page_item_count times the page, plus index.
	/// </summary>
	int m_current_index;

	public string sns_id { get { return m_sns_id; } }

    public void Show(int _rank, InfoRank _data) {
		root.SetActive (true);

		// The same player keeps the row as it is, including its loaded texture and its rank text.
		if (m_sns_id == _data.sns_id) {
			return;
		}

        Util.UpdateFonts(this);

        m_sns_id = _data.sns_id;
		nickname.text = string.Format("{0}: {1}", _rank, _data.nickname);
		score.text = Util.GetString(Raldevex.E_MESSAGE.UI_RANK_POINT_N, _data.score);

        // The player's own row gets a different frame and green text, and always shows the profile
        // image whatever the agree flag says.
        if (Information.Instance.save_info.sns_id.Equals(_data.sns_id)) {
            m_agree = true;
            icon_frame.spriteName = "item_player_back_005";
            nickname.color = new Color(0x23/255f, 0xc8/255f, 0x1d/255f);
            score.color = new Color(0x23/255f, 0xc8/255f, 0x1d/255f);
        } else {
            m_agree = _data.agree;
            icon_frame.spriteName = "item_player_back_003";
            nickname.color = new Color(0xb2/255f, 0x91/255f, 0x5b/255f);
            score.color = new Color(0xe7/255f, 0x8a/255f, 0x00/255f);
        }

		ReloadProfileImage ();
    }

	public void Hide() {
		root.SetActive (false);
	}

	public void Reposition(float _delta) {
		// For index 2 with no scroll, 220 - 155 = 65, which is page 0. After a scroll of 700 it is
		// -635, which is below -265, so page 1 adds 660 to give 25 and the row now shows list
		// index 8.
		float y_offset = item_height * index - _delta - top_item_height;
		int page_offset = 0;
		while (y_offset < -265) {
			page_offset++;
			y_offset = item_height * index - _delta + page_offset * page_height - top_item_height;
		}

		if (page_offset < 0) {
			Hide ();
		} else {
			m_current_page = page_offset;
			m_current_index = page_item_count * page_offset + index;
			UpdateData ();
		}
	}

	public void ReloadProfileImage() {
		// The old texture is freed before a new one is assigned, unless it is the shared default
		// icon.
		if (Root.Instance.default_profile_icon != profile_image.mainTexture) {
			UnityEngine.Object.DestroyImmediate (profile_image.mainTexture, true);
		}
		// Players with agree false, and those with no stored image, get the shared default icon.
		if (m_agree == false) {
			profile_image.mainTexture = Root.Instance.default_profile_icon;
		} else if (Information.Instance.ExistsProfileImage (m_sns_id)) {
			profile_image.mainTexture = Information.Instance.LoadProfileImage (m_sns_id, true);
		} else {
            profile_image.mainTexture = Root.Instance.default_profile_icon;
		}
	}

	public void UpdateData() {
        int rank = m_current_index + GUI_Map_Weekly_Last_Frame.Instance.rank_start;
        InfoRank item;
        // Ranks missing from the loaded list leave item null, which hides the row.
        Information.Instance.rank_past_list_rank.TryGetValue(rank, out item);
        if (item == null) {
            // hide item
			Hide();
		} else {
			// refresh
			Show(rank, item);
			// The row is placed on its page; for example, index 2 on page 1 sits at 155 - 220 -
			// 660 = -725.
			transform.localPosition = new Vector3 (0, top_item_height - index * item_height - m_current_page * page_height, 0);
		}
	}
}
