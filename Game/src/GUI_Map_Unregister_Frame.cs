/*
 * Confirmation dialog for unregistering. On enable it fills its labels from localized strings and
 * adds itself to Information.common_ui_count, which the map buttons check so they ignore presses
 * while a dialog is open. Close and Confirm both destroy the dialog, and OnDisable then decrements
 * the count. Confirm sends the unregister request first.
 */
using UnityEngine;

public class GUI_Map_Unregister_Frame : MonoBehaviour {

	static GUI_Map_Unregister_Frame ms_Instance = null;
	public static GUI_Map_Unregister_Frame Instance { get { return ms_Instance; } }

    public UILabel desc;
    public UILabel text_title;
    public UILabel text_ok;
    public UILabel text_cancel;

    void OnEnable() {
        Util.UpdateFonts(this);

		ms_Instance = this;
		Information.common_ui_count++;

        desc.text = Util.GetString(Raldevex.E_MESSAGE.UI_UNREGISTER_DESC);
        text_title.text = Util.GetString(Raldevex.E_MESSAGE.UI_UNREGISTER_TITLE);
        text_ok.text = Util.GetString(Raldevex.E_MESSAGE.UI_COMMON_OK);
        text_cancel.text = Util.GetString(Raldevex.E_MESSAGE.UI_COMMON_CANCEL);
    }
	void OnDisable() {

		Information.common_ui_count--;
		ms_Instance = null;
	}

	public void Close() {
		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

		Destroy (this.gameObject);
	}

	public void Confirm() {
		WebManager.Instance.Request_Unregister();

        Destroy(this.gameObject);
    }

}
