/*
 * Message popup whose close runs a follow-up chosen by the message id shown. OnEnable increments
 * the static count and Information.common_ui_count, then initializes and shows every button;
 * OnDisable hides them and decrements both. The buttons call Close with true for OK and false for
 * dismissal. Close destroys prefab_root rather than only this component.
 */
using Raldevex;
using UnityEngine;

public class GUI_Common_Message_Frame : MonoBehaviour
{
    public GUI_Common_Message_Button[] buttons;
    public UILabel title;
    public UILabel msg;
    public Transform prefab_root;

    E_MESSAGE m_msg_id;

    /// <summary>
    /// Number of message frames currently enabled; the coin shop refuses purchases while it is
    /// above 0.
    /// </summary>
    public static int count = 0;

    public void Close(bool _ok)
    {
        // This runs before the switch, so the mail_updated set by the Facebook case below only
        // triggers a refresh on a later close.
        if (Information.Instance.mail_updated)
            WebManager.Instance.Request_Mail_List_Recv(false);

        switch (m_msg_id)
        {
            case E_MESSAGE.ERR_VERSION_INSTALL:
                MobileManager.Instance.webview_show_2(Config.url_market);
                // Outside the intro, a failed version check sends the game back through the
                // loading screen to INTRO_LOAD after 0.5 s.
                switch (Root.Instance.State)
                {
                    case ROOT_STATE.INTRO_PLAY:
                        SceneIntro.Instance.locked = false;
                        GUI_Intro_BG.Instance.desc.text = string.Empty;
                        break;
                    default:
                        GUI_Common_Web_Loading.Instance.Hide();
                        GUI_Common_Loading.Instance.FadeIn();
                        Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
                        break;
                }
                break;
            // The intro's exit button asks; OK quits, closing gives the intro back.
            case E_MESSAGE.UI_ASK_EXIT:
                if (_ok)
                    Application.Quit();
                SceneIntro.Instance.locked = false;
                GUI_Intro_BG.Instance.desc.text = string.Empty;
                break;
            case E_MESSAGE.MSG_FACEBOOK_CLEAR_EPISODE_N_N:
                Information.Instance.mail_updated = true;
				Information.Instance.event_complete.Add(E_EVENT.FACEBOOK_SCRAP);
                Root.Instance.ShowMessageBox(E_MESSAGE.UI_EVENT_RECEIVED);
                break;
            case E_MESSAGE.ERR_VERSION_DATA:
                if (_ok)
                {
                    // OK retries the version request with the saved SNS type; dismissing only
                    // unlocks the intro when in it.
                    WebManager.Instance.Request_Version(Information.Instance.save_info.sns_type);
                }
                else
                {
                    switch (Root.Instance.State)
                    {
                        case ROOT_STATE.INTRO_PLAY:
                            SceneIntro.Instance.locked = false;
                            GUI_Intro_BG.Instance.desc.text = string.Empty;
                            break;
                    }
                }
                break;
        }

        Destroy(prefab_root.gameObject);
    }

    public void Show(E_MESSAGE _msg, params object[] _param)
    {
        m_msg_id = _msg;
        title.text = Util.GetString(E_MESSAGE.APP_TITLE);
        msg.text = Util.GetString(_msg, _param);
    }

    /// <summary>
    /// Raw text is formatted directly. The id becomes ERR_UNKNOWN, so Close runs no follow-up, and
    /// the title is left as it was.
    /// </summary>
    public void Show(string _msg, params object[] _param)
    {
        m_msg_id = E_MESSAGE.ERR_UNKNOWN;
        msg.text = string.Format(_msg, _param);
    }

    private void OnEnable()
    {
        Util.UpdateFonts(this);

        count++;
        Information.common_ui_count++;

        foreach (var btn in buttons)
        {
            btn.Init();
            btn.Show();
        }
    }

    private void OnDisable()
    {
        foreach (var btn in buttons)
            btn.Hide();

        Information.common_ui_count--;
        count--;
    }
}
