/*
 * Shows an attendance-reward popup. Init stores the item and count and writes the description.
 * Update then plays a timed reveal: ZOOM waits 0.5 s, EFFECT starts the sound and particles and
 * waits 0.3 s, and SHOW shows the item sprite, resized to its aspect, with its highlight and
 * count. While enabled, the popup raises the shared UI counter so other intro and map handlers
 * ignore input. Close requests the mail list and destroys the popup.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Attend_Frame : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;

    public UILabel button_text;

    public ParticleSystem effect;
    public UISprite item_image;
    public UISprite item_highlight;
    public UILabel item_count;

    /// <summary>
    /// Stays COIN if Init is never called.
    /// </summary>
    E_ITEM m_item_id = E_ITEM.COIN;
    int m_count;

    /// <summary>
    /// ZOOM is the enum's first value, so a new popup starts in it with the timer at zero.
    /// </summary>
    enum STATE { ZOOM, EFFECT, SHOW }
    STATE m_state;
    float m_elapsedTime;

    //-------------------------------------------------------------------------------
    #region Mono Callback
    //-------------------------------------------------------------------------------
    void OnEnable() 
    {
        Util.UpdateFonts(this);
        // Balanced by the decrement in OnDisable, including when Close destroys the popup.
        Information.common_ui_count++;

        title.text = Util.GetString(E_MESSAGE.UI_ATTEND_TITLE);
        button_text.text = Util.GetString(E_MESSAGE.UI_MAIL_TITLE);

        item_image.enabled = false;
        item_highlight.enabled = false;
        item_count.enabled = false;
    }
    void OnDisable() { Information.common_ui_count--; }

    void Update()
    {
        // SHOW has no case, so the timer keeps running there without any effect.
        m_elapsedTime += Time.deltaTime;
        switch (m_state)
        {
            case STATE.ZOOM:
                if (m_elapsedTime > 0.5f)
                {
                    m_state = STATE.EFFECT;
                    m_elapsedTime = 0f;

                    SoundMgr.PlaySound(SOUND.BGS_1, "ui_stage_open");
                    effect.Play();
                }
                break;
            case STATE.EFFECT:
                if (m_elapsedTime > 0.3f)
                {
                    m_state = STATE.SHOW;
                    m_elapsedTime = 0f;

                    item_image.enabled = true;
                    item_image.spriteName = Util.GetSpriteName_Town(m_item_id);

                    UISpriteData sprite = item_image.GetAtlasSprite();
                    if (sprite != null)
                    {
                        // Sizes use integer math. A 50x40 sprite passes the test (50 >= 36), gets
                        // width min(70, max(50, 60)) = 60 and height 60*40/50 = 48. A 40x80 sprite
                        // fails the test, gets height max(80, 64) = 80 and width 80*40/80 = 40.
                        // The 4-pixel slack treats slightly tall sprites as wide.
                        if (sprite.width >= sprite.height - 4)
                        {
                            item_image.width = Mathf.Min(70, Mathf.Max(sprite.width, 60));
                            item_image.height = item_image.width * sprite.height / sprite.width;
                        }
                        else
                        {
                            // Tall sprites have a floor of 64 on height but no cap, unlike the 60
                            // to 70 clamp on wide widths.
                            item_image.height = Mathf.Max(sprite.height, 64);
                            item_image.width = item_image.height * sprite.width / sprite.height;
                        }
                    }


                    item_highlight.enabled = true;
                    item_count.enabled = true;
                    // Shows the count as, for example, "x5".
                    item_count.text = "x" + m_count.ToString();
                }
                break;
        }
    }
    #endregion

    //-------------------------------------------------------------------------------
    #region Public Function
    //-------------------------------------------------------------------------------
    public void Init(E_ITEM _item_id, int _count)
    {
        m_item_id = _item_id;
        m_count = _count;

        // COIN uses a message without the item name; every other item adds its name.
        switch(m_item_id)
        {
            case E_ITEM.COIN:
                desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_COIN_N_N, Util.GetString(E_EVENT.LOGIN), m_count);
                break;
            default:
                desc.text = Util.GetString(E_MESSAGE.UI_MAIL_ARRIVE_ITEM_N_N_N, Util.GetString(E_EVENT.LOGIN), Util.GetString(m_item_id), m_count);
                break;
        }
        
    }

    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        // Asks for the mail list before the popup is destroyed.
        WebManager.Instance.Request_Mail_List_Recv(false);
        Destroy(transform.gameObject);
    }
    #endregion
}
