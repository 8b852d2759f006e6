/*
 * A yes/no popup for receiving mail. Start fills in the texts, Confirm sends a mail receive
 * request with 0 and closes, and Close only closes.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Mail_Ask_Receive_All : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel text_ok;
    public UILabel text_cancel;

    void Start()
    {
        Util.UpdateFonts(this);

        title.text = Util.GetString(E_MESSAGE.APP_TITLE);
        desc.text = Util.GetString(E_MESSAGE.UI_MAIL_RECEIVE_ALL_ASK);
        text_ok.text = Util.GetString(E_MESSAGE.UI_COMMON_CONFIRM);
        text_cancel.text = Util.GetString(E_MESSAGE.UI_COMMON_CANCEL);
    }

    public void Confirm()
    {
        WebManager.Instance.Request_Mail_Receive(0);
        // The popup closes right after sending, without waiting for the response.
        DestroyObject(gameObject);
    }

    public void Close()
    {
        DestroyObject(gameObject);
    }
}
