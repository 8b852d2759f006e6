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

        switch (item_id)
        {
            case E_ITEM.COIN_BAG:
                desc.text = Util.GetString(E_MESSAGE.COMMON_TEXT_123);
                break;
            case E_ITEM.STAR:
                desc.text = Util.GetString(E_MESSAGE.COMMON_TEXT_124);
                break;
            // NONE has its own description text, so it is a real entry here rather than an empty
            // value.
            case E_ITEM.NONE:
                desc.text = Util.GetString(E_MESSAGE.COMMON_TEXT_125);
                break;
            case E_ITEM.EXP:
                desc.text = Util.GetString(E_MESSAGE.COMMON_TEXT_126);
                break;
            case E_ITEM.RIDING:
                desc.text = Util.GetString(E_MESSAGE.COMMON_TEXT_127);
                break;
        }
    }
}
