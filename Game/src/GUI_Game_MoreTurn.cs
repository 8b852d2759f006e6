/*
 * Runs a dialog offering the MORE_TURN item for coins. Closing it ends the game as a FAIL_BUBBLE
 * failure. Buying sends a request through WebManager, and the three PurchaseTurn_ result methods
 * handle the outcome. A lack of coins, or the shop button, sends the player to the coin shop
 * instead. Like the config panel, it holds a count in Information.common_ui_count while enabled.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_MoreTurn : MonoBehaviour
{
    private static GUI_Game_MoreTurn ms_Instance = null;
    public static GUI_Game_MoreTurn Instance { get { return ms_Instance; } }

    public Transform root_coin;
    public UILabel title;
    public UILabel message;
    public UILabel button_text;
    public UILabel coin;
    public UILabel price;
    /// <summary>
    /// Holds the value returned by Request_Purchase_Turn, so further taps send no new request while
    /// one is pending. The failure and disconnect handlers clear it, and success destroys the
    /// dialog.
    /// </summary>
    bool m_busy;

    void OnEnable()
    {
        Util.UpdateFonts(this);
        ms_Instance = this;
        Information.common_ui_count++;
        UpdateData();

        // Opening this dialog closes an open config panel, and that panel's OnDisable releases its
        // count in common_ui_count.
        if (null != GUI_Game_Config_Frame.Instance)
        {
            Destroy(GUI_Game_Config_Frame.Instance.gameObject);
        }
    }
    void OnDisable()
    {
        Information.common_ui_count--;
        ms_Instance = null;
    }
    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

        Destroy(gameObject);
        SceneGame.Instance.End_Fail(GAME_RESULT.FAIL_BUBBLE, 0.0f, true);
    }
    public void OpenCoinShop()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        // If the coin shop is already open, only the sound plays. Otherwise the shop opens with
        // OPEN_MORE_TURN as its close action and this dialog is removed.
        if (null != GUI_Common_CoinShop.Instance)
        {
            return;
        }
        Root.Instance.ShowCoinShop(CLOSE_ACTION.OPEN_MORE_TURN);
        Destroy(transform.gameObject);
    }
    public void PurchaseTurn()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        // Players without enough coins are sent to the coin shop instead of sending a request.
        if (Information.Instance.HasEnoughCoin(E_ITEM.MORE_TURN))
        {
            if (m_busy == false)
            {
                m_busy = WebManager.Instance.Request_Purchase_Turn();
            }
        }
        else
        {
            OpenCoinShop();
        }
    }
    public void PurchaseTurn_Success()
    {
        SoundMgr.PlaySound(SOUND.UI, "ball_explode_star");
        // Puts both characters back to idle, adds 7 bullets, returns the scene to PLAYING and
        // refreshes the bottom bar before the dialog is removed.
        Object_Boy.Instance.Idle();
        Object_Girl.Instance.Idle();
        SceneGame.Instance.GainBullet(7);
        SceneGame.Instance.SetState(SceneGame.STATE.PLAYING);
        GUI_Game_Bottom_Frame.Instance.UpdateData();
        Destroy(gameObject);
    }
    public void PurchaseTurn_Failed()
    {
        m_busy = false;
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_FAIL_COIN);
    }
    public void PurchaseTurn_Disconnected()
    {
        m_busy = false;
        Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_FAIL_TIMEOUT);
    }
    public void UpdateData()
    {
        price_info info = Information.Instance.GetItemPrice(E_ITEM.MORE_TURN);
        // When no price information exists, the price label keeps its previous text.
        if (info != null)
        {
            price.text = string.Format("{0:N0}", info.price);
        }
        coin.text = string.Format("{0:N0}", Information.Instance.coin_value);
        title.text = Util.GetString(E_MESSAGE.UI_MORETURN_TITLE);
        message.text = Util.GetString(E_MESSAGE.UI_MORETURN_DESC);
        button_text.text = Util.GetString(E_MESSAGE.UI_MORETURN_BUTTON_TEXT);
    }
}
