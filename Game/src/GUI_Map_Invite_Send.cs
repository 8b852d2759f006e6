/*
 * A confirmation popup for inviting one user. The opener calls Init with the target's id and name
 * to fill in the texts. Confirm rechecks the block flag in user_list_all before passing the id,
 * prefixed with a dash, to the mobile manager's invite call. While the popup exists it holds the
 * single instance and counts toward Information.common_ui_count, which makes list rows ignore
 * taps.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Invite_Send : MonoBehaviour
{
    public UILabel desc;
    public UILabel text_title;
    public UILabel text_ok;
    public UILabel text_cancel;
    string m_target_id;
    string m_target_name;


    private static GUI_Map_Invite_Send ms_Instance = null;
    public static GUI_Map_Invite_Send Instance { get { return ms_Instance; } }

    void OnEnable()
    {
        Util.UpdateFonts(this);

        ms_Instance = this;
        Information.common_ui_count++;
    }

    void OnDisable()
    {
        Information.common_ui_count--;
        ms_Instance = null;
    }

    public void Init(string _target_id, string _target_name)
    {
        m_target_id = _target_id;
        m_target_name = _target_name;
        desc.text = Util.GetString(E_MESSAGE.UI_INVITE_MESSAGE_N, m_target_name);
        text_title.text = Util.GetString(E_MESSAGE.UI_INVITE_TITLE);
        text_ok.text = Util.GetString(E_MESSAGE.UI_COMMON_CONFIRM);
        text_cancel.text = Util.GetString(E_MESSAGE.UI_COMMON_CANCEL);
    }

    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        Destroy(gameObject);
    }

    public void Confirm()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Raldevex.DocUserData user;
        if (Information.Instance.user_list_all.TryGetValue(m_target_id, out user))
        {
            if (user.blocked)
            {
                Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_MESSAGE_BLOCKED);
            }
            else
            {
                MobileManager.Instance.kakao_send_invite("-" + m_target_id);
            }
        }
        // The popup closes whether or not the invite was sent, including when the user is not in
        // user_list_all.
        Destroy(gameObject);
    }
}
