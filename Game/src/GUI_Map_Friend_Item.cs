/*
 * One reusable friend row showing a user's name, profile picture and a gift button with a one-day
 * cooldown. Reposition, called by the friend frame each frame, picks the user from
 * user_ingame_by_index. Show reloads the name and picture only when the user changes. UpdateData
 * reads the sent-mail list to choose between the enabled and disabled button roots, and Update
 * counts down the remaining time while the button is disabled.
 */
using UnityEngine;
using Raldevex;
using System;

public class GUI_Map_Friend_Item : MonoBehaviour
{
    public int index;
    public GameObject root;
    public GameObject root_disable;
    public GameObject root_enable;
    public UITexture icon;
    public UILabel nickname;
    public UILabel remain_time;
    public UILabel button_text;

    public const int page_item_count = 10;
    public const float page_height = 1100f;
    public const float page_height_min = 660f;
    public const float top_item_height = 270f;
    public const float item_height = 110f;
    private string m_sns_id;
    private string m_sns_name;
    private bool m_enabled;
    private DateTime m_next_time;
    /// <summary>
    /// The material is created in Awake for the icon and destroyed in OnDestroy.
    /// </summary>
    private Material m_material;

    void Awake()
    {
        Util.UpdateFonts(this);

        Shader myShader = Shader.Find("Unlit/Transparent Colored");
        if (myShader != null)
        {
            Material newMat = new Material(myShader);
            icon.material = newMat;
            m_material = newMat;
        }
        button_text.text = Util.GetString(E_MESSAGE.UI_FRIEND_GIFT);
    }

    void OnDestroy()
    {
        Destroy(m_material);
    }

    void Update()
    {
        if (!m_enabled)
        {
            // Once the cooldown has passed, UpdateData re-evaluates and can re-enable the button.
            if (m_next_time < DateTime.Now)
                UpdateData();

            TimeSpan rest = m_next_time - DateTime.Now;
            // Only the largest nonzero unit is shown: 1 day 5 hours reads "1 Days", and 40 minutes
            // 10 seconds reads "40 Minutes".
            if (rest.Days > 0)
            {
                remain_time.text = string.Format("{0} {1}", rest.Days, "Days");
            }
            else if (rest.Hours > 0)
            {
                remain_time.text = string.Format("{0} {1}", rest.Hours, "Hours");
            }
            else if (rest.Minutes > 0)
            {
                remain_time.text = string.Format("{0} {1}", rest.Minutes, "Minutes");
            }
            else
            {
                remain_time.text = string.Format("{0} {1}", rest.Seconds, "Seconds");
            }
        }

    }

    public void Show(DocUserData data)
    {
        root.SetActive(true);
        if (m_sns_id != data.sns_id)
        {
            m_sns_id = data.sns_id;
            m_sns_name = data.nickname;

            nickname.text = data.nickname;

            Texture texture = Information.Instance.LoadProfileImage(data.sns_id);
            // The old icon texture is destroyed unless it is the shared default profile icon.
            if (Root.Instance.default_profile_icon != icon.mainTexture)
                DestroyImmediate(icon.mainTexture, true);
            if (texture == null)
            {
                icon.enabled = false;
            }
            else
            {
                icon.enabled = true;
                icon.mainTexture = texture;
            }

            UpdateData();
        }
    }
    public void Hide()
    {
        root.SetActive(false);
    }

    public void Gift()
    {
        // Taps are ignored while any counted popup is open, such as a full event page or an invite
        // confirmation.
        if (Information.common_ui_count > 0)
            return;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
        Root.Instance.Show_Prize_Send(m_sns_id, m_sns_name);
    }

    public void UpdateData()
    {
        m_enabled = true;

        foreach (var item in Information.Instance.mail_send)
        {
            if (item.receiver_id == m_sns_id)
            {
                // A gift to this user blocks another for one day after its send time. The first
                // send still inside that window disables the row and sets the countdown target.
                m_next_time = item.send_time + TimeSpan.FromDays(1);
                if (DateTime.Now < m_next_time)
                {
                    m_enabled = false;
                    break;
                }
            }
        }

        if (m_enabled)
        {
            root_enable.SetActive(true);
            root_disable.SetActive(false);
        }
        else
        {
            root_enable.SetActive(false);
            root_disable.SetActive(true);
        }
    }

    public void Reposition(float _delta)
    {
        float pos = item_height * index - _delta - top_item_height;
        int page = 0;
        // The threshold is -660 + 220 + 60 = -380. Example: index 0 with _delta 200 gives pos
        // -470, so page becomes 1 and pos becomes 630. The row then shows user 10 and moves to y
        // 270 - 1100 = -830.
        while (pos < -page_height_min + item_height * 2 + 60f)
        {
            ++page;
            pos = item_height * index - _delta + page * page_height - top_item_height;
        }

        if (page < 0)
        {
            Hide();
            return;
        }

        int user_index = page_item_count * page + index;
        DocUserData user;
        // A missing index leaves user null, and the row is hidden.
        Information.Instance.user_ingame_by_index.TryGetValue(user_index, out user);

        if (user == null)
        {
            Hide();
            return;
        }

        Show(user);

        transform.localPosition = new Vector3(0f, top_item_height - index * item_height - page * page_height, 0f);
    }
}
