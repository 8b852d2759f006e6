/*
 * Shows a horizontally scrolling leaderboard that reuses a fixed set of item views for any number
 * of entries. InitData parses the JSON array, sizes the panel clip region to fit it and scrolls so
 * the local player's row is near the left. Each frame Update passes the x offset of root_item to
 * every item, whose Reposition picks the entry that view shows. OnDisable frees the loaded profile
 * textures.
 */
using UnityEngine;
using Raldevex;
using SimpleJSON;

public class GUI_Common_Ranking_Frame : MonoBehaviour {
	public Transform	root_ranks;
	public Transform	root_item;
	public UIPanel		contents_size;

	public GUI_Common_Ranking_Item[]	m_items;
	public JSONArray	data;
	public int	episode { get; set; }
	public int	stage { get; set; }
	private static GUI_Common_Ranking_Frame		ms_Instance = null;
	public static GUI_Common_Ranking_Frame		Instance { get { return ms_Instance; } }

	void OnEnable() {
		Util.UpdateFonts(this);
		ms_Instance = this;
	}

	void OnDisable() {
		foreach (GUI_Common_Ranking_Item item in m_items) {
			// The shared default icon is kept because other views use it; only textures loaded per
			// user are destroyed.
			if (Root.Instance.default_profile_icon != item.icon.mainTexture) {
				GameObject.DestroyImmediate(item.icon.mainTexture, true);
			}
			item.icon.mainTexture	= null;
		}

		ms_Instance	= null;
	}

	void Update() {
		float delta = root_item.transform.localPosition.x;

		foreach (GUI_Common_Ranking_Item item in m_items) {
			item.Reposition(delta);
		}
	}

	void	InitItemList(int _item_count, float _item_height, float _min_contents_size) {
		// Width never drops below the minimum: 2 entries × 200 = 400 becomes 600, while 10 entries
		// give 2000.
		float size = Mathf.Max(_min_contents_size, _item_height * _item_count);
		// This is the left edge of the current clip region; adding half the new width keeps that
		// edge fixed while the region grows to the right.
		float pos = contents_size.baseClipRegion.x - 0.5f * contents_size.baseClipRegion.z;
		pos += 0.5f * size;
		contents_size.baseClipRegion = new Vector4(pos, 0, size, 200);
	}
	public void	InitData(string _json) {
		m_items	= root_ranks.GetComponentsInChildren<GUI_Common_Ranking_Item>();

		JSONNode json_node	= JSONNode.Parse(_json);

		if (json_node != null) {
			data	= json_node.AsArray;

			InitItemList(data.Count, GUI_Common_Ranking_Item.item_height, GUI_Common_Ranking_Item.page_height_min);
		} else {
			data	= null;

			InitItemList(0, GUI_Common_Ranking_Item.item_height, GUI_Common_Ranking_Item.page_height_min);
		}

		UpdateData();

		int best_rank	= 0;
		int i	= 0;
		if (data != null) {
			foreach (JSONNode elem in data) {
				string		sns_id		= (string)elem["us_u_code"];
				if (Information.Instance.save_info.sns_id.Equals(sns_id)) {
					best_rank	= i;
					break;
				}
				++i;
			}
		}

		// The player's row sits second from the left, e.g. index 5 → 4 → x = -800; a player at
		// index 0 or 1, or not found, leaves x at 0.
		best_rank	= Mathf.Max(0, best_rank-1);
		root_item.transform.localPosition	= new Vector3(-1*best_rank*GUI_Common_Ranking_Item.item_height, 0, 0);
	}
	public void UpdateData() {
		foreach (GUI_Common_Ranking_Item item in m_items) {
			item.UpdateData();
		}
	}
}
