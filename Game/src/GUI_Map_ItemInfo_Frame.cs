/*
 * An item information popup that plays the open sound and sets its title. While enabled it counts
 * toward Information.common_ui_count, so list rows ignore taps.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_ItemInfo_Frame : MonoBehaviour
{
    public UILabel title;

    void OnEnable()
    {
        Util.UpdateFonts(this);

        Information.common_ui_count++;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
        title.text = Util.GetString(E_MESSAGE.UI_ITEM_INFO_TITLE);
    }

    void OnDisable()
    {
        Information.common_ui_count--;
    }

    //button func
    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        transform.parent = null;
        Destroy(gameObject);
    }
}
