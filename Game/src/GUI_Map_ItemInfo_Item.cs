/*
 * Fills one item's description label with the localized text for its item_id, once, when the
 * component starts.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_ItemInfo_Item : MonoBehaviour
{
    public E_ITEM item_id;
    public UILabel desc;

    /// <summary>
    /// Item types not listed in the switch keep the label text set in the scene.
    /// </summary>
    void Start()
    {
        Util.UpdateFonts(this);

        // Five item types each map to their own description message; changing item_id later does
        // not update the label, because the text is set only in Start.
        switch (item_id)
        {
            case E_ITEM.GUIDE:
                desc.text = Util.GetString(E_MESSAGE.UI_ITEM_INFO_DESC_GUIDE);
                break;
            case E_ITEM.BOMB:
                desc.text = Util.GetString(E_MESSAGE.UI_ITEM_INFO_DESC_BOMB);
                break;
            case E_ITEM.RAINBOW:
                desc.text = Util.GetString(E_MESSAGE.UI_ITEM_INFO_DESC_RAINBOW);
                break;
            case E_ITEM.SHIELD:
                desc.text = Util.GetString(E_MESSAGE.UI_ITEM_INFO_DESC_SHIELD);
                break;
            case E_ITEM.TELESCOPE:
                desc.text = Util.GetString(E_MESSAGE.UI_ITEM_INFO_DESC_TELESCOPE);
                break;
        }
    }
}
