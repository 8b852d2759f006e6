/*
 * One product tile in the coin shop. On enable it fills its labels from the store entry for
 * product_id. A click plays a sound and hands the product to the owning frame's TryPurchase.
 */
using Raldevex;
using UnityEngine;

public class GUI_Common_CoinShop_Item : MonoBehaviour
{
    public GUI_Common_CoinShop frame;
    public E_STORE product_id;
    public UILabel event_bonus;
    public UILabel[] text_coin;
    public UILabel text_price;
    public GameObject[] roots;

    public void OnEnable()
    {
        Util.UpdateFonts(this);

        var doc = Information.Instance.GetStoreItem(product_id);

        event_bonus.text = Util.GetString(E_MESSAGE.UI_PURCHASE_BONUS_EVENT, doc.coin);

        // Every coin label gets the amount with group separators in the current culture; for
        // example, 12000 shows as 12,000 in English.
        foreach (var label in text_coin)
            label.text = string.Format("{0:N0}", doc.coin);

        text_price.text = doc.currency_text;

        // roots[0] is shown once the FIRST_PURCHASE event is complete, and the bonus label is
        // hidden; until then roots[1] is shown.
        if (Information.Instance.event_complete.Contains(E_EVENT.FIRST_PURCHASE))
        {
            event_bonus.enabled = false;
            roots[0].SetActive(true);
            roots[1].SetActive(false);
        }
        else
        {
            roots[0].SetActive(false);
            roots[1].SetActive(true);
        }
    }

    public void OnClick()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        frame.TryPurchase(product_id);
    }
}
