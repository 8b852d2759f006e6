/*
 * Fills a coin purchase popup for one item and acts on the player's choice. Init must run first:
 * it stores the item and bonus flag that Purchase and Open_CoinShop later use, and it sets up the
 * labels, icons and layout from the item's price data. Purchase asks Information whether the coin
 * balance covers the item. If it does, the web request goes out with the stored bonus flag; if
 * not, the popup gives way to the need-coin prompt. Open_CoinShop swaps the popup for the coin
 * shop, which reopens this popup for the same item when it closes. OnEnable and OnDisable keep the
 * static Instance and the shared common_ui_count in step with the popup being active.
 */
using Raldevex;
using UnityEngine;

/// <summary>
/// Purchase popup for a single item, bought with coins.
/// </summary>
public class GUI_Common_Purchase_Frame : MonoBehaviour
{
    /// <summary>
    /// Init gives every icon in this array the same sprite.
    /// </summary>
    public UISprite[] icons;
    public UILabel title;
    public UILabel message;
    public UILabel button_text;
    /// <summary>
    /// Every label in count_base gets the same text, and so does every label in prices.
    /// </summary>
    public UILabel[] count_base;
    public UILabel coin;
    public UILabel bonus_count;
    public UILabel[] prices;
    /// <summary>
    /// After Init, exactly one of root_game and root_town is active for the six items the switch
    /// lists; any other item leaves both as they were.
    /// </summary>
    public Transform root_game;
    public Transform root_town;
    public Transform root_coin;

    /// <summary>
    /// Set by Init; the bonus flag is passed unchanged to the purchase request.
    /// </summary>
    E_ITEM m_item_id;
    bool m_bonus;


    /// <summary>
    /// Set on enable and cleared on any disable, so it refers to the popup that was enabled most
    /// recently.
    /// </summary>
    static GUI_Common_Purchase_Frame ms_Instance = null;
    public static GUI_Common_Purchase_Frame Instance { get { return ms_Instance; } }

    public void Init(E_ITEM _item, bool _bonus)
    {
        m_item_id = _item;
        m_bonus = _bonus;

        // The coin balance is shown only inside a game scene.
        if (SceneGame.Instance != null)
        {
            root_coin.gameObject.SetActive(true);
            // N0 adds group separators and drops decimals; 12345 shows as 12,345 under an English
            // culture.
            coin.text = string.Format("{0:N0}", Information.Instance.coin_value);
        }
        else
        {
            root_coin.gameObject.SetActive(false);
        }
        
        button_text.text = Util.GetString(E_MESSAGE.UI_PURCHASE_BUTTON_TEXT);
        price_info price_info = Information.Instance.GetItemPrice(_item);
        // Items without price data leave the icons, counts and titles unset, but the button text
        // is already filled in.
        if (price_info == null)
            return;

        foreach (var icon in icons)
        {
            // All icons use the same sprite and take on its native size when the atlas has it.
            icon.spriteName = Util.GetSpriteName_Town(_item);
            var data = icon.GetAtlasSprite();
            if (data != null)
            {
                icon.width = data.width;
                icon.height = data.height;
            }
        }

        // Set before the switch, so the bonus count is filled in for any item with price data,
        // including items the switch does not list.
        bonus_count.text = string.Format("x{0}", price_info.count_bonus);

        // An item missing from these cases keeps whatever title, message, count and price text the
        // labels already had.
        switch (_item)
        {
            // BANANA always shows the game layout; the other items use the town layout only when
            // bonus is set.
            case E_ITEM.BANANA:
                title.text = Util.GetString(E_MESSAGE.UI_PURCHASE_TITLE_ENERGY);
                foreach (var label in count_base)
                    label.text = string.Format("x{0}", price_info.count_base);
                foreach (var label in prices)
                    label.text = string.Format("{0:N0}", price_info.price);
                message.text = Util.GetString(E_MESSAGE.UI_PURCHASE_DESC_ENERGY);
                root_game.gameObject.SetActive(true);
                root_town.gameObject.SetActive(false);
                break;
            case E_ITEM.SHIELD:
                title.text = Util.GetString(E_MESSAGE.UI_PURCHASE_TITLE_SHIELD);
                foreach (var label in count_base)
                    label.text = string.Format("x{0}", price_info.count_base);
                foreach (var label in prices)
                    label.text = string.Format("{0:N0}", price_info.price);
                message.text = Util.GetString(E_MESSAGE.UI_PURCHASE_DESC_SHIELD);
                // With _bonus set, the town layout is shown; without it, the game layout, the same
                // as for BANANA.
                if (_bonus)
                {
                    root_game.gameObject.SetActive(false);
                    root_town.gameObject.SetActive(true);
                }
                else
                {
                    root_game.gameObject.SetActive(true);
                    root_town.gameObject.SetActive(false);
                }
                break;
            case E_ITEM.GUIDE:
                title.text = Util.GetString(E_MESSAGE.UI_PURCHASE_TITLE_GUIDE);
                foreach (var label in count_base)
                    label.text = string.Format("x{0}", price_info.count_base);
                foreach (var label in prices)
                    label.text = string.Format("{0:N0}", price_info.price);
                message.text = Util.GetString(E_MESSAGE.UI_PURCHASE_DESC_GUIDE);
                if (_bonus)
                {
                    root_game.gameObject.SetActive(false);
                    root_town.gameObject.SetActive(true);
                }
                else
                {
                    root_game.gameObject.SetActive(true);
                    root_town.gameObject.SetActive(false);
                }
                break;
            case E_ITEM.RAINBOW:
                title.text = Util.GetString(E_MESSAGE.UI_PURCHASE_TITLE_RAINBOW);
                foreach (var label in count_base)
                    label.text = string.Format("x{0}", price_info.count_base);
                foreach (var label in prices)
                    label.text = string.Format("{0:N0}", price_info.price);
                message.text = Util.GetString(E_MESSAGE.UI_PURCHASE_DESC_RAINBOW);
                if (_bonus)
                {
                    root_game.gameObject.SetActive(false);
                    root_town.gameObject.SetActive(true);
                }
                else
                {
                    root_game.gameObject.SetActive(true);
                    root_town.gameObject.SetActive(false);
                }
                break;
            case E_ITEM.TELESCOPE:
                title.text = Util.GetString(E_MESSAGE.UI_PURCHASE_TITLE_TELESCOPE);
                foreach (var label in count_base)
                    label.text = string.Format("x{0}", price_info.count_base);
                foreach (var label in prices)
                    label.text = string.Format("{0:N0}", price_info.price);
                message.text = Util.GetString(E_MESSAGE.UI_PURCHASE_DESC_TELESCOPE);
                if (_bonus)
                {
                    root_game.gameObject.SetActive(false);
                    root_town.gameObject.SetActive(true);
                }
                else
                {
                    root_game.gameObject.SetActive(true);
                    root_town.gameObject.SetActive(false);
                }
                break;
            case E_ITEM.BOMB:
                title.text = Util.GetString(E_MESSAGE.UI_PURCHASE_TITLE_BOMB);
                foreach (var label in count_base)
                    label.text = string.Format("x{0}", price_info.count_base);
                foreach (var label in prices)
                    label.text = string.Format("{0:N0}", price_info.price);
                message.text = Util.GetString(E_MESSAGE.UI_PURCHASE_DESC_BOMB);
                if (_bonus)
                {
                    root_game.gameObject.SetActive(false);
                    root_town.gameObject.SetActive(true);
                }
                else
                {
                    root_game.gameObject.SetActive(true);
                    root_town.gameObject.SetActive(false);
                }
                break;
        }
    }

    public void Open_CoinShop()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        // Does nothing if a shop is already open, so the popup is not closed twice.
        if (GUI_Common_CoinShop.Instance != null)
            return;

        // The shop reopens this popup for the same item when it closes.
        Root.Instance.ShowCoinShop(CLOSE_ACTION.OPEN_PURCHASE, m_item_id);

        // Destroy takes effect at the end of the frame, so the shop is created while this popup
        // still exists.
        Destroy(transform.gameObject);
    }

    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        // Destroying the object triggers OnDisable, which lowers common_ui_count and clears
        // Instance.
        Destroy(gameObject);
    }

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

    public void Purchase()
    {
        // With enough coins the request goes out and the popup stays open; otherwise the popup
        // closes and the need-coin prompt opens, set to return here.
        if (Information.Instance.HasEnoughCoin(m_item_id))
        {
            WebManager.Instance.Request_Purchase_Item(m_item_id, m_bonus);
        }
        else
        {
            // Close plays the close sound and schedules destruction, and the prompt is then opened
            // in the same frame, so both exist until the frame ends.
            Close();
            Root.Instance.ShowNeedMoreCoin(CLOSE_ACTION.OPEN_PURCHASE, m_item_id);
        }
    }
}
