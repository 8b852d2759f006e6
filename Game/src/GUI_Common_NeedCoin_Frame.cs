/*
 * Popup telling the player that more coins are needed, counted in Information.common_ui_count
 * while enabled. Init stores a follow-up action and item. OK forwards them to the coin shop, which
 * runs the action when it closes; Close and Cancel run the action here at once.
 */
using Raldevex;
using UnityEngine;

public class GUI_Common_NeedCoin_Frame : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel[] button_text;

    CLOSE_ACTION m_action;
    E_ITEM m_item;

    void OnEnable()
    {
        Util.UpdateFonts(this);

        Information.common_ui_count++;

        title.text = Util.GetString(E_MESSAGE.APP_TITLE);
        desc.text = Util.GetString(E_MESSAGE.UI_COMMON_NEED_MORE_COIN);
        button_text[0].text = Util.GetString(E_MESSAGE.UI_COMMON_OK);
        button_text[1].text = Util.GetString(E_MESSAGE.UI_COMMON_CANCEL);
    }

    void OnDisable()
    {
        Information.common_ui_count--;
    }

    void _OnClose()
    {
        // An action without a case here reopens nothing.
        switch (m_action)
        {
            case CLOSE_ACTION.OPEN_MORE_TURN:
                if (SceneGame.Instance != null)
                    SceneGame.Instance.Show_MoreTurn();
                break;
            case CLOSE_ACTION.OPEN_PURCHASE:
                Root.Instance.ShowPurchaseFrame(m_item);
                break;
        }
    }

    public void Init(CLOSE_ACTION _action, E_ITEM _item)
    {
        m_action = _action;
        m_item = _item;
    }

    public void Click_OK()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        // Destroy is deferred to the end of the frame, so opening the shop below still happens.
        Destroy(gameObject);

        // The return action is passed on in a game scene and on the map alike, so that the shop
        // reopens the purchase popup on close.
        Root.Instance.ShowCoinShop(m_action, m_item);
    }

    public void Click_Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        _OnClose();
        Destroy(gameObject);
    }

    public void Click_Cancel()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        _OnClose();
        Destroy(gameObject);
    }
}
