/*
 * One reusable row in the scrolling event list. Reposition maps the scroll offset to a page and an
 * event from GUI_Map_Event_Frame.events. Show swaps in that event's banner, and Touching sends a
 * tap on the row to the screen for its event type.
 */
using UnityEngine;
using Raldevex;
using System;

public class GUI_Map_Event_Item : MonoBehaviour
{
    public int index;
    public BoxCollider2D colid;
    public GameObject root;
    public UI2DSprite image;
    public UILabel used;

    public const int page_item_count = 5;
    public const float page_height = 1050f;
    public const float page_height_min = 660f;
    public const float top_item_height = 220f;
    public const float item_height = 210f;
    /// <summary>
    /// The event type currently shown. Show compares against it so the same banner is not loaded
    /// again.
    /// </summary>
    private E_EVENT m_evt_type;

    public void Show(InfoEvent _evt)
    {
        Util.UpdateFonts(this);

        root.SetActive(true);

        if (m_evt_type != _evt.event_id)
        {
            m_evt_type = _evt.event_id;
            used.enabled = false;

            Texture2D texture;
            Sprite sprite;

            string image_name = Util.ToEventImageName(m_evt_type, true);

            string path = string.Format("{0}{1}{2}", Application.persistentDataPath, "/import/event_banner/", image_name);
            texture = Information.Instance.LoadImage(path, 600, 200);
            sprite = Sprite.Create(texture, new Rect(0f, 0f, 600f, 200f), Vector2.zero);

            // Both the previous banner's texture and its sprite are destroyed before the new
            // sprite is assigned.
            if (image.sprite2D != null)
            {
                DestroyImmediate(image.sprite2D.texture, true);
                DestroyImmediate(image.sprite2D, true);
            }
            image.sprite2D = sprite;
        }
    }

    public void Hide()
    {
        root.SetActive(false);
    }

    public bool Touching(Vector2 point)
    {
        // Taps are ignored while a full event page is open or while the row is hidden.
        if (GUI_Map_Event_Full.Instance != null)
            return false;
        if (!root.active)
            return false;

        if (colid.OverlapPoint(point))
        {
            switch (m_evt_type)
            {
                case E_EVENT.COUPON_JCG:
                case E_EVENT.COUPON_YTOP10:
                case E_EVENT.COUPON_HUNGRY:
                    {
                        SceneMap.Instance.Show_Event_Coupon();
                    }
                    break;
                case E_EVENT.LINK_YTOP10:
                    {
                        MobileManager.Instance.webview_show("http://event.example/html/event3_sub.html");
                    }
                    break;
                default:
                    {
                        SceneMap.Instance.Show_Event(m_evt_type, false);
                    }
                    break;
            }

            // True means the point fell inside this row's collider and was handled.
            return true;
        }
        return false;
    }

    public void Reposition(float _delta)
    {
        float pos = item_height * index - _delta - top_item_height;
        int page = 0;
        // A row that has scrolled more than 430 units above its base wraps down one page at a
        // time. Example: index 0 with _delta 500 gives pos -720, which is below -430. Page becomes
        // 1 and pos becomes 330, so the row shows event 5 and sits at y 220 - 1050 = -830.
        while (pos < -page_height_min + 230f)
        {
            ++page;
            pos = item_height * index - _delta + page * page_height - top_item_height;
        }

        if (page < 0)
        {
            Hide();
            return;
        }

        // Row index plus page gives the event slot. Slots past the
        // end of the list hide the row.
        int evt_index = page_item_count * page + index;
        if (evt_index >= GUI_Map_Event_Frame.Instance.events.Count)
        {
            Hide();
            return;
        }

        var evt = GUI_Map_Event_Frame.Instance.events[evt_index];
        Show(evt);

        transform.localPosition = new Vector3(0f, top_item_height - index * item_height - page * page_height, 0f);
    }
}
