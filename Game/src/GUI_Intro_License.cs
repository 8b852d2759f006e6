/*
 * Shows the agreement panel that must be accepted before the intro buttons respond. While the
 * panel is enabled it publishes itself as a static instance, which the intro buttons check. Two
 * buttons open confirm dialogs with the texts, and two checkboxes toggle marks. Once both marks
 * are on, the agreement flag is saved locally and the panel destroys itself. Each handler does
 * nothing while the shared UI counter is positive.
 */
using UnityEngine;

public class GUI_Intro_License : MonoBehaviour
{
    public UISprite[] check_mark;

    #region SINGLETON
    static GUI_Intro_License ms_Instance = null;
    public static GUI_Intro_License Instance { get { return ms_Instance; } }
    #endregion
    void OnEnable() { ms_Instance = this; }
    /// <summary>
    /// Destroy disables the panel, so this clears the instance and unblocks the intro buttons.
    /// </summary>
    void OnDisable() { ms_Instance = null; }

    public void OnShowDetail_0()
    {
        if (Information.common_ui_count > 0) return;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Root.Instance.ShowConfirm(Raldevex.E_MESSAGE.UI_INTRO_ASK_USER_AGREEMENT);
    }


    public void OnShowDetail_1()
    {
        if (Information.common_ui_count > 0) return;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Root.Instance.ShowConfirm(Raldevex.E_MESSAGE.UI_INTRO_ASK_TERMS_SERVICE);
    }

    public void OnCheck_0()
    {
        if (Information.common_ui_count > 0) return;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        // check_mark must hold at least two sprites, because both toggles read indexes 0 and 1.
        check_mark[0].enabled = !check_mark[0].enabled;

        if (check_mark[0].enabled && check_mark[1].enabled)
        {
            // The flag is set and saved only when both marks are on, whichever checkbox is ticked
            // last.
            Information.Instance.SetConfigValue(Raldevex.E_MESSAGE.UI_INTRO_AGREEMENT, 1);
            Information.Instance.SaveLocalData();
            Destroy(gameObject);
        }
    }

    public void OnCheck_1()
    {
        if (Information.common_ui_count > 0) return;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        check_mark[1].enabled = !check_mark[1].enabled;

        if (check_mark[0].enabled && check_mark[1].enabled)
        {
            Information.Instance.SetConfigValue(Raldevex.E_MESSAGE.UI_INTRO_AGREEMENT, 1);
            Information.Instance.SaveLocalData();
            Destroy(gameObject);
        }
    }

    public void OnClose()
    {
        if (Information.common_ui_count > 0) return;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

        // Closing this way saves nothing, so the agreement flag stays unset.
        Destroy(gameObject);
    }
}
