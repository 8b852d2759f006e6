/*
 * One leaderboard row view, bound to a data entry by scroll position. Reposition maps the frame's
 * scroll offset to a page and entry index and calls Show, which fills rank, nickname, score and
 * profile icon and then calls UpdateData to decide whether the gift button (banana) is offered.
 * Send opens the prize-send dialog for that user.
 */
using UnityEngine;
using Raldevex;
using SimpleJSON;

public class GUI_Common_Ranking_Item : MonoBehaviour {
	public const int	page_item_count	= 6;
	/// <summary>
	/// page_height equals page_item_count × item_height, so moving a view one page ahead moves its
	/// data index by page_item_count.
	/// </summary>
	public const float	page_height = 1200;
	public const float	page_height_min	= 600;
	public const float	top_item_height	= -180;
	public const float	item_height = 200;

	public GUI_Common_Ranking_Frame	frame;

	public int		index;
	public GameObject	root;
	public GameObject	root_normal;
	public UISprite		banana;
	public UISprite		crown;
	public UISprite		indi;
	public UILabel		nickname;
	public UILabel		rank;
	public UILabel		score;
	public UITexture	icon;
	public UISprite[]	icon_outlet;

	private bool	m_error	= false;
	private bool	m_show	= false;
	private string	m_sns_id;

	public void	Show(int _rank, int _score, string _sns_id) {
		if (string.IsNullOrEmpty(_sns_id)) {
			if (m_show) {
				Hide();
			}
			return;
		}

		// Reposition calls Show every frame, so a user who is already shown returns early and the
		// icon texture is not reloaded.
		if (_sns_id.Equals(m_sns_id) && m_show) {
			return;
		}

		m_show	= true;
		root.SetActive(true);
		m_sns_id	= _sns_id;

		DocUserData		user	= Information.Instance.User_Get(_sns_id);

		if (_rank == 1) {
			crown.enabled	= true;
			indi.enabled	= false;
			root_normal.SetActive(false);
		} else {
			crown.enabled	= false;
			indi.enabled	= true;
			root_normal.SetActive(true);

			rank.text	= _rank.ToString();
		}

		// icon_outlet needs at least two entries: [0] marks the local player and [1] marks
		// everyone else.
		if (_sns_id == Information.Instance.save_info.sns_id) {
			icon_outlet[0].enabled	= true;
			icon_outlet[1].enabled	= false;
		} else {
			icon_outlet[0].enabled	= false;
			icon_outlet[1].enabled	= true;
		}
		if (Root.Instance.default_profile_icon != icon.mainTexture) {
			GameObject.DestroyImmediate(icon.mainTexture, true);
		}
		icon.mainTexture			= Information.Instance.LoadProfileImage(_sns_id);
		// N0 adds group separators for the current culture, e.g. 1234567 becomes "1,234,567" in
		// en-US.
		score.text					= string.Format ("{0:N0}", _score);

		// An unknown user sets m_error, which disables the banana in UpdateData and blocks Send.
		if (user == null) {
			m_error	= true;
			nickname.text	= Util.GetString(E_MESSAGE.UI_COMMON_UNKNOWN);
			UpdateData();
			return;
		} else {
			m_error			= false;
		}
		nickname.text	= user.nickname;

		UpdateData();
	}
	
	public void	Hide() {
		m_show		= false;
		root.SetActive(false);
	}

	public void	Send() {
		if (m_error) {
			return;
		}

		if (banana.enabled) {
			SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
			Root.Instance.Show_Prize_Send(m_sns_id, nickname.text);
		}
	}

	public void	UpdateData() {
		if (m_error) {
			banana.enabled	= false;
			return;
		}

		bool	completed	= false;
		if (m_sns_id != Information.Instance.save_info.sns_id) {
			completed	= false;
			foreach (InfoMail_Send info in Information.Instance.mail_send) {
				// Only sends from the last 86400 seconds (24 hours) count; older mail entries are
				// ignored.
				if (info.send_time + System.TimeSpan.FromSeconds(86400) < System.DateTime.Now) {
					continue;
				}
				if (info.receiver_id == m_sns_id) {
					completed	= true;
					break;
				}
			}
		} else {
			completed	= true;
		}
		banana.enabled	= !(completed);
	}

	public	void	Reposition(float _delta) {
		// A view wraps forward one page at a time once it is more than 200 left of the top slot,
		// e.g. index 2 with delta -1500 gives pos -1280, so j=1 gives -80, k = 8 (rank 9), and the
		// view is placed at x = 1420.
		float pos	= item_height * index + _delta + top_item_height;
		int	 j	= 0;
		while (pos < -380) {
			++j;
			pos	= item_height * index + _delta + j*page_height + top_item_height;
		}

		if (j < 0 || frame.data == null) {
			Hide();
		} else {
			int		k	= page_item_count*j + index;
			if (k < frame.data.Count) {
				JSONNode		elem	= frame.data[k];

				int		rank	= k+1;
				string	sns_id		= (string)elem["us_u_code"];
				int		total_score	= elem["us_point"].AsInt;
				Show(rank, total_score, sns_id);

				transform.localPosition	= new Vector3(top_item_height+index*item_height + j*page_height, 0, 0);
			} else {
				Hide();
			}
		}
	}
}
