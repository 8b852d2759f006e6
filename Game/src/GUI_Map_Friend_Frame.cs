/*
 * A scrolling friend list window built on GUIBase. OnEnable collects the child rows, sizes the
 * clip panel to the in-game user count, then installs and shows the window. After that, Update
 * passes the content's vertical offset to every row each frame, so rows wrap and refill
 * themselves. OnDisable releases the rows' loaded profile textures, except the shared default
 * icon, before uninstalling.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Friend_Frame : GUIBase
{
    public Transform root_item;
    public UILabel title;
    public UILabel button_text;
    public UIPanel contents_size;
    public GameObject invite_button;

    public GUI_Map_Friend_Item[] m_items;

    private static GUI_Map_Friend_Frame ms_Instance = null;
    public static GUI_Map_Friend_Frame Instance { get { return ms_Instance; } }
    public static bool is_show { get { return ms_Instance != null; } }

    protected override void OnShowing()
    {
        // When an INVITE event is running, the invite button is hidden.
        foreach (InfoEvent evt in Information.Instance.event_list)
        {
            if (evt.event_id == E_EVENT.INVITE)
            {
                invite_button.SetActive(false);
                break;
            }
        }
    }
    protected override void OnShow() { }
    protected override void OnHiding() { }
    protected override void OnHide() { }
    protected override void OnMouseEnter() { }
    protected override void OnMouseLeave() { }
    /// <summary>
    /// Returning true accepts every click on the window.
    /// </summary>
    protected override bool OnClicking(float x, float y)
    {
        return true;
    }
    protected override void OnClickMove(float x, float y) { }
    protected override void OnClick(bool success) { }

    /// <summary>
    /// Sets the clip height to the larger of the minimum and count times row height, keeping the
    /// top edge fixed. Example: a region centred at 0 with height 660 has its top at 330. Ten rows
    /// of 110 give 1100, so the new centre is -220 and the top stays at 330.
    /// </summary>
    void InitItemList(int _item_count, float _item_height, float _min_contents_size)
    {
        float flat_size = Mathf.Max(_min_contents_size, _item_height * _item_count);
        float top = contents_size.baseClipRegion.y + 0.5f * contents_size.baseClipRegion.w;
        float new_top = top - 0.5f * flat_size;

        // The clip region keeps a fixed width of 600 and is centred horizontally at 0.
        contents_size.baseClipRegion = new Vector4(0, new_top, 600, flat_size);
    }

    void OnEnable()
    {
        Util.UpdateFonts(this);

        ms_Instance = this;

        m_items = root_item.GetComponentsInChildren<GUI_Map_Friend_Item>();

        title.text = Util.GetString(E_MESSAGE.UI_FRIEND_TITLE);
        button_text.text = Util.GetString(E_MESSAGE.UI_FRIEND_INVITE);

        Install(600f, 800f, Util.GetManualHeight());

        InitItemList(Information.Instance.user_ingame_cnt, GUI_Map_Friend_Item.item_height, GUI_Map_Friend_Item.page_height_min);

        Show();
    }
    void OnDisable()
    {
        foreach (var item in m_items)
        {
            if (Root.Instance.default_profile_icon != item.icon.mainTexture)
                DestroyImmediate(item.icon.mainTexture, true);
            item.icon.mainTexture = null;
        }

        UnInstall();

        ms_Instance = null;
    }

    void Update()
    {
        // The content's vertical position is the scroll offset that every row uses to pick its
        // page.
        var delta = root_item.transform.localPosition.y;
        foreach (var item in m_items)
        {
            item.Reposition(delta);
        }
    }

    /// <summary>
    /// Makes every row recheck its gift cooldown against the sent-mail list.
    /// </summary>
    public void UpdateData()
    {
        foreach (var item in m_items)
        {
            item.UpdateData();
        }
    }

    //button func
    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        transform.parent = null;
        Destroy(gameObject);
    }

    public void Invite()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
        SceneMap.Instance.Show_Invite_Frame();
        Destroy(gameObject);
    }
}
