/*
 * Two-button confirmation popup whose OK and Cancel results depend on the message it shows. Init
 * fills the title, text and button labels and plays a sound, and SetParam stores an extra integer.
 * Each click runs the action tied to the message id and then destroys the popup. While enabled,
 * the popup is counted in Information.common_ui_count.
 */
using Raldevex;
using UnityEngine;

public class GUI_Common_Confirm : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel[] button_texts;

    E_MESSAGE m_msg_id;
    int m_param;

    void OnEnable()
    {
        Util.UpdateFonts(this);
        Information.common_ui_count++;
    }

    void OnDisable()
    {
        Information.common_ui_count--;
    }

    public void Init(E_MESSAGE _msg_id, params object[] _param)
    {
        m_msg_id = _msg_id;
        title.text = Util.GetString(E_MESSAGE.APP_TITLE);
        desc.text = Util.GetString(_msg_id, _param);
        button_texts[0].text = Util.GetString(E_MESSAGE.UI_COMMON_CONFIRM);
        button_texts[1].text = Util.GetString(E_MESSAGE.UI_COMMON_CANCEL);

        // The Facebook share prompt gets its own sound; every other message uses the open sound.
        switch (m_msg_id)
        {
            case E_MESSAGE.UI_GAME_RESULT_SHARE_FACEBOOK_N:
                SoundMgr.PlaySound(SOUND.UI, "ball_explode_star");
                break;
            default:
                SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
                break;
        }
    }

    /// <summary>
    /// Used only by UI_MAIL_DELETE_ASK, as the argument for the mail receive request.
    /// </summary>
    public void SetParam(int _param)
    {
        m_param = _param;
    }

    public void Click_OK()
    {
        // Messages without a case here just close.
        switch (m_msg_id)
        {
            case E_MESSAGE.UI_MAIL_DELETE_ASK: WebManager.Instance.Request_Mail_Receive(m_param); break;
            case E_MESSAGE.UI_INTRO_ASK_TERMS_SERVICE: MobileManager.Instance.webview_show(Config.url_agreement_service); break;
            case E_MESSAGE.UI_INTRO_ASK_USER_AGREEMENT: MobileManager.Instance.webview_show(Config.url_agreement_privacy); break;
            case E_MESSAGE.UI_GAME_RESULT_SHARE_FACEBOOK_N: MobileManager.Instance.fb_feed(Information.Instance.playing_episode); break;
        }
        Destroy(gameObject);
    }

    public void Click_Cancel()
    {
        // Declining the Facebook share still saves the game result, using the stored high-score
        // flag, episode, stage, score and stars; other messages only close.
        switch (m_msg_id)
        {
            case E_MESSAGE.UI_GAME_RESULT_SHARE_FACEBOOK_N: WebManager.Instance.Request_SaveResult(Information.Instance.game_is_high_score,
                Information.Instance.playing_episode, Information.Instance.playing_stage, Information.Instance.game_score, Information.Instance.game_stars);
                break;
        }

        Destroy(gameObject);
    }
}
