/*
 * Coin shop popup, counted in Information.common_ui_count while enabled. It buys a store product
 * when one of its items is clicked. On close it runs the follow-up chosen by Init: it reopens the
 * more-turn prompt in a game scene, or the purchase frame for the stored item.
 */
using Raldevex;
using UnityEngine;

public class GUI_Common_CoinShop : MonoBehaviour
{
    public UILabel title;
    public Transform root_items;

    CLOSE_ACTION m_action;
    E_ITEM m_item;


    static GUI_Common_CoinShop ms_Instance = null;
    public static GUI_Common_CoinShop Instance { get { return ms_Instance; } }

    private void OnEnable()
    {
        Util.UpdateFonts(this);

        ms_Instance = this;
        Information.common_ui_count++;

        title.text = Util.GetString(E_MESSAGE.UI_PURCHASE_TITLE_COIN);
    }

    private void OnDisable()
    {
        Information.common_ui_count--;
        ms_Instance = null;
    }

    public void Init(CLOSE_ACTION _action, E_ITEM _item)
    {
        m_action = _action;
        m_item = _item;
    }

    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

        if (Information.Instance.mail_updated)
            WebManager.Instance.Request_Mail_List_Recv(false);

        // Actions without a case here only close the shop.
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

        Destroy(transform.gameObject);
    }

    public void TryPurchase(E_STORE product_id)
    {
        // No purchase starts while any message box is open; GUI_Common_Message_Frame keeps that
        // count.
        if (GUI_Common_Message_Frame.count > 0)
            return;

        var doc = Information.Instance.GetStoreItem(product_id);
        MobileManager.Instance.purchase(doc.product_id);
    }
}
