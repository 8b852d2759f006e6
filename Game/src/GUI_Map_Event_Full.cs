/*
 * Shows one event's full-page picture as a popup, where the player can mark the event as not to be
 * shown or follow its link. OnEnable registers the single live instance, raises the shared
 * Information.common_ui_count that list rows check before reacting to taps, and loads the page
 * image. OnDisable reverses both and releases the image. OnCheck and OnClose end the popup, then
 * either ask SceneMap for the next event page or return to the event list, depending on show_next.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldevex;
using System;

public class GUI_Map_Event_Full : MonoBehaviour
{
    public E_EVENT event_type;
    public UISprite check_mark;
    public UILabel button_text;
    public UILabel checkbox_text;
    public UI2DSprite image;

    private static GUI_Map_Event_Full ms_Instance = null;
    public static GUI_Map_Event_Full Instance { get { return ms_Instance; } }
    /// <summary>
    /// When true, closing moves on to the next event page instead of back to the event list.
    /// </summary>
    public bool show_next { get; set; }

    void OnEnable()
    {
        Util.UpdateFonts(this);

        ms_Instance = this;
        Information.common_ui_count++;

        // The link label may be unassigned in the prefab, so it is filled only when present.
        if (button_text != null)
            button_text.text = Util.GetString(E_MESSAGE.UI_EVENT_GO_TO_LINK);
        checkbox_text.text = Util.GetString(E_MESSAGE.UI_EVENT_DO_NOT_SHOW);

        // The tick mirrors whether this event type is already in the saved hidden set.
        check_mark.enabled = Information.Instance.event_hidden.Contains(event_type);

        Texture2D texture;
        Sprite sprite;

        string image_name = Util.ToEventImageName(event_type, false);

        // Page images are read from the imported files under persistent data at 600 by 900, the
        // same size as the sprite rectangle below.
        string path = string.Format("{0}{1}{2}", Application.persistentDataPath, "/import/event_page/", image_name);
        texture = Information.Instance.LoadImage(path, 600, 900);
        sprite = Sprite.Create(texture, new Rect(0f, 0f, 600f, 900f), Vector2.zero);

        // The previous sprite is destroyed before it is replaced, so repeated enables do not pile
        // up sprites.
        if (image.sprite2D != null)
            DestroyImmediate(image.sprite2D, true);
        image.sprite2D = sprite;
    }

    void OnDisable()
    {
        if (image.sprite2D != null)
            DestroyImmediate(image.sprite2D, true);

        // Unloads assets that are no longer referenced, which releases the page texture once its
        // sprite is gone.
        Resources.UnloadUnusedAssets();

        // The web-link cases in OnLink set mail_updated, so the mail list is fetched again when
        // this popup goes away.
        if (Information.Instance.mail_updated)
            WebManager.Instance.Request_Mail_List_Recv(false);

        Information.common_ui_count--;
        ms_Instance = null;
    }

    public void OnCheck()
    {
        check_mark.enabled = !check_mark.enabled;
        if (check_mark.enabled)
        {
            Information.Instance.event_hidden.Add(event_type);
        }
        else
        {
            Information.Instance.event_hidden.Remove(event_type);
        }

        // The hidden set is saved right away, before the popup closes.
        Information.Instance.SaveLocalData();

        OnClose();
    }

    public void OnClose()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

        transform.parent = null;
        Destroy(gameObject);

        if (show_next)
        {
            // A false result from Show_Event means no page is left to show, so the event flag is
            // cleared.
            if (!SceneMap.Instance.Show_Event())
                Information.Instance.event_visible = false;
        }
        else
        {
            SceneMap.Instance.Show_Event_Frame();
        }
    }

    public void OnLink()
    {
        Information.Instance.event_visible = false;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

        switch (event_type)
        {
            case E_EVENT.INVITE:
                {
                    Information.Instance.mail_updated = true;
                    MobileManager.Instance.webview_show("http://event.example/event/event7.php?uidx=" + Information.Instance.save_info.uidx);
                }
                break;
            case E_EVENT.EPISODE:
                {
                    Information.Instance.mail_updated = true;
                    MobileManager.Instance.webview_show("http://event.example/event/event3.html");
                }
                break;
            case E_EVENT.ONE_PLUS_ONE:
                {
                    // These cases close the event list and this popup before opening the other
                    // screen, so the popups do not stay stacked.
                    if (GUI_Map_Event_Frame.Instance != null)
                        GUI_Map_Event_Frame.Instance.Close();
                    Destroy(gameObject);
                    SceneMap.Instance.Show_Invite_Frame();
                }
                break;
            case E_EVENT.REVIEW:
                {
                    Information.Instance.mail_updated = true;
                    if (Util.is_mobile)
                        WebManager.Instance.Request_Event_Review();
                }
                break;
            case E_EVENT.FIRST_PURCHASE:
                {
                    if (GUI_Map_Event_Frame.Instance != null)
                        GUI_Map_Event_Frame.Instance.Close();
                    Destroy(gameObject);
                    Root.Instance.ShowCoinShop(CLOSE_ACTION.NONE);
                }
                break;
            default:
                {
                    Destroy(gameObject);
                }
                break;
        }
    }
}
