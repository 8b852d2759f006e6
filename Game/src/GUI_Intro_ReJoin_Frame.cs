using UnityEngine;

public class GUI_Intro_ReJoin_Frame : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;

    Raldevex.E_SNS m_sns_type;
    string m_sns_id;
    string m_nickname;

    //-------------------------------------------------------------------------------
    #region Mono Callback
    //-------------------------------------------------------------------------------
    void OnEnable() 
    {
        Util.UpdateFonts(this);
        Information.common_ui_count++;

        title.text = Util.GetString(Raldevex.E_MESSAGE.UI_INTRO_RE_ENTERANCE_TITLE);
        desc.text = Util.GetString(Raldevex.E_MESSAGE.UI_INTRO_RE_ENTERANCE_DESC);
    }
    void OnDisable() { Information.common_ui_count--; }
    #endregion

    //-------------------------------------------------------------------------------
    #region Public Function
    //-------------------------------------------------------------------------------
    public void Init(Raldevex.E_SNS _sns_type, string _sns_id, string _nickname)
    {
        m_sns_type = _sns_type;
        m_sns_id = _sns_id;
        m_nickname = _nickname;
    }

    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        Destroy(gameObject);

        switch (m_sns_type)
        {
            case Raldevex.E_SNS.GUEST:
                MobileManager.Instance.guest_unregister();
                break;
            case Raldevex.E_SNS.KAKAO:
#if UNITY_IPHONE || UNITY_ANDROID
                MobileManager.Instance.kakao_unregister();
#endif
                break;
        }
    }

    public void Confirm()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
        Destroy(gameObject);
        GUI_Intro_BG.Instance.desc.text = Util.GetString(Raldevex.E_MESSAGE.MSG_WAIT_NEXT_VERSION);
        WebManager.Instance.Request_ReJoin(m_sns_type, m_sns_id, m_nickname);
    }

    #endregion
}
