/*
 * Shows the invite list as a pool of GUI_Map_Invite_Item rows under root_item, sized from
 * user_outgame_cnt. OnEnable registers the static instance, installs the frame, collects the rows
 * and sets the clip region before calling Show. OnShow then requests profile images and refreshes
 * the labels, the tier covers and each row. Every frame, Update hands the scroll offset to each
 * row's Reposition, which picks the user that row shows. OnDisable releases per-row profile
 * textures, uninstalls the frame and clears the instance.
 */
using UnityEngine;
using Raldevex;

/// <summary>
/// Messenger invite list with four reward tiers at 10, 20, 30 and 40 invites.
/// </summary>
public class GUI_Map_Invite_Frame : GUIBase
{
    public UILabel title;
    public UILabel invite_title;
    public UILabel invite_count;
    public UILabel[] invite_times;
    public UILabel button_text;
    public UISprite[] covers;
    public Transform root_item;
    public UIPanel contents_size;

    /// <summary>
    /// Filled from root_item's children in OnEnable; Update, UpdatePicture and UpdateData all loop
    /// over it.
    /// </summary>
    GUI_Map_Invite_Item[] m_items;

    private static GUI_Map_Invite_Frame ms_Instance = null;
    public static GUI_Map_Invite_Frame Instance { get { return ms_Instance; } }
    public static bool is_show { get { return ms_Instance != null; } }

    protected override void OnShowing() { }
    protected override void OnShow()
    {
        // Profile images are requested when the frame shows. Items pick them up through
        // UpdatePicture.
        WebManager.Instance.DownloadProfileImages_Out();
        UpdateData();
    }
    protected override void OnHiding() { }
    protected override void OnHide() { }
    protected override void OnMouseEnter() { }
    protected override void OnMouseLeave() { }
    protected override bool OnClicking(float x, float y)
    {
        return true;
    }
    protected override void OnClickMove(float x, float y) { }
    protected override void OnClick(bool success) { }

    void InitItemList(int _item_count, float _item_height)
    {
        float top = contents_size.baseClipRegion.y + 0.5f * contents_size.baseClipRegion.w;
        // Unlike the friend list, there is no minimum height here, so zero users gives a
        // zero-height clip region.
        float flat_size = _item_height * _item_count;
        float new_top = top - 0.5f * flat_size;

        // The new center sits half the height below the old top edge. For example, with the top at
        // 0 and 4 users, the size is 440 and the center is -220, so the region spans 0 down to
        // -440.
        contents_size.baseClipRegion = new Vector4(0, new_top, 600, flat_size);
    }

    void OnEnable()
    {
        Util.UpdateFonts(this);

        ms_Instance = this;

        //카톡초대
        title.text = Util.GetString(E_MESSAGE.UI_INVITE_TITLE);

        Install(600f, 800f, Util.GetManualHeight());

        m_items = root_item.GetComponentsInChildren<GUI_Map_Invite_Item>();
        InitItemList(Information.Instance.user_outgame_cnt, GUI_Map_Invite_Item.item_height);

        Show();
    }
    void OnDisable()
    {
        foreach (var item in m_items)
        {
            if (Root.Instance.default_profile_icon != item.icon.mainTexture)
                DestroyImmediate(item.icon.mainTexture, true);
            // The reference is cleared on every row afterwards, including rows that held the
            // default icon.
            item.icon.mainTexture = null;
        }

        UnInstall();

        ms_Instance = null;
    }

    void Update()
    {
        // The local y of root_item is the scroll offset; each row turns it into a page and a user
        // index.
        var delta = root_item.transform.localPosition.y;
        foreach (var item in m_items)
        {
            item.Reposition(delta);
        }
    }

    //button func
    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        // Detaching removes the frame from the UI panel right away, before the deferred Destroy
        // runs.
        transform.parent = null;
        Destroy(gameObject);
    }

    public void Back()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
        // Going back builds a new friend frame under the same UI panel, then destroys this one.
        var tr = (Transform)Instantiate(SceneMap.Instance.prefab_GUI_Map_Friend);
        tr.parent = SceneMap.Instance.Panel_UI_0;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        Destroy(gameObject);
    }

    public void UpdatePicture()
    {
        foreach (var item in m_items)
        {
            item.UpdatePicture();
        }
    }

    public void UpdateData()
    {
        // Shows the raw invite total, while the tier labels below get 10, 20, 30 and 40 as their
        // N.
        invite_count.text = Information.Instance.invite_value.ToString();
        invite_title.text = Util.GetString(E_MESSAGE.UI_INVITE_INVITATION);
        invite_times[0].text = Util.GetString(E_MESSAGE.ADDITIONAL_INVITE_PERSONS_N, 10);
        invite_times[1].text = Util.GetString(E_MESSAGE.ADDITIONAL_INVITE_PERSONS_N, 20);
        invite_times[2].text = Util.GetString(E_MESSAGE.ADDITIONAL_INVITE_PERSONS_N, 30);
        invite_times[3].text = Util.GetString(E_MESSAGE.ADDITIONAL_INVITE_PERSONS_N, 40);
        button_text.text = Util.GetString(E_MESSAGE.UI_FRIEND_TITLE);

        // A tier's cover stays on only once invite_value has reached that tier. For example, 25
        // invites hide covers 2 and 3 and show covers 0 and 1.
        foreach (var item in covers)
            item.enabled = true;

        if (Information.Instance.invite_value < 10)
            covers[0].enabled = false;
        if (Information.Instance.invite_value < 20)
            covers[1].enabled = false;
        if (Information.Instance.invite_value < 30)
            covers[2].enabled = false;
        if (Information.Instance.invite_value < 40)
            covers[3].enabled = false;

        // Rows refresh their invite cooldown state after the labels and covers are set.
        foreach (var item in m_items)
        {
            item.UpdateData();
        }
    }
}
