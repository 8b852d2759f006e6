/*
 * Info dialog for the weekly ranking reward. Enabling it fills the title and description from
 * localized strings and counts it as an open common dialog. Close destroys it and tells SceneMap
 * to leave the weekly ranking, and OnDisable undoes the count.
 */
using UnityEngine;

public class GUI_Map_Weekly_Info_Frame : MonoBehaviour {

	static GUI_Map_Weekly_Info_Frame ms_Instance = null;
	public static GUI_Map_Weekly_Info_Frame Instance { get { return ms_Instance; } }

	public UILabel title;
	public UILabel desc;

    void OnEnable() {
        Util.UpdateFonts(this);

		ms_Instance = this;
		Information.common_ui_count++;

		title.text = Util.GetString (Raldevex.E_MESSAGE.UI_RANK_TITLE_REWARD);
		desc.text = Util.GetString (Raldevex.E_MESSAGE.UI_RANK_DESC_REWARD_TIME);
    }
	void OnDisable() {

		Information.common_ui_count--;
		ms_Instance = null;
	}

	public void Close() {
		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

		Destroy (this.gameObject);
		SceneMap.Instance.Show_Weekly_Rank (false);
	}

}
