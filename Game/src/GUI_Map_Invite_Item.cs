/*
 * One reusable row in the invite list for users outside the game, with a 31-day invite cooldown.
 * Reposition maps the scroll offset to a page and a user from user_outgame_by_index. Show loads
 * the name, picture and button label only when the user changes. UpdateData reads invite_send to
 * decide which of the two button sprites shows, and Update writes the remaining cooldown into the
 * button label, restoring it when time runs out.
 */
using UnityEngine;
using Raldevex;
using System;


public class GUI_Map_Invite_Item : MonoBehaviour
{
    public int index;
    public GameObject root;
    public UITexture icon;
    public UILabel nickname;
    public UILabel button_text;
    public UISprite[] button_sprites;

    public const int page_item_count = 6;
    public const float page_height = 660f;
    public const float top_item_height = 180f;
    public const float item_height = 110f;
    private string m_sns_id;
    private string m_sns_name;
    private bool m_enabled;
    /// <summary>
    /// Set by Show and cleared by Hide, so that UpdatePicture touches only visible rows.
    /// </summary>
    private bool m_show;
    private DateTime m_next_time;

    void Awake()
    {
        Util.UpdateFonts(this);

        Shader myShader = Shader.Find("Unlit/Transparent Colored");
        if (myShader != null)
        {
            Material newMat = new Material(myShader);
            icon.material = newMat;
        }
    }

    public void Show(DocUserData data)
    {
        m_show = true;
        root.SetActive(true);
        // The same user is already shown, so nothing is reloaded.
        if (m_sns_id == data.sns_id)
            return;

        m_sns_id = data.sns_id;
        m_sns_name = data.nickname;
        nickname.text = data.nickname;
        Texture texture = Information.Instance.LoadProfileImage(data.sns_id);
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

        button_text.text = Util.GetString(E_MESSAGE.UI_INVITE_BUTTON);

        UpdateData();
    }
    public void Hide()
    {
        m_show = false;
        root.SetActive(false);
    }

    public void Invite()
    {
        // Taps are ignored while any counted popup is open.
        if (Information.common_ui_count > 0)
            return;
        if (m_enabled == true)
        {
            DocUserData user;
            // A user not found in user_list_all gets no response and no sound. A blocked user gets
            // a message box instead of the send dialog.
            if (Information.Instance.user_list_all.TryGetValue(m_sns_id, out user))
            {
                if (user.blocked)
                {
                    SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
                    Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_MESSAGE_BLOCKED);
                }
                else
                {
                    SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
                    SceneMap.Instance.Show_Invite_Send(m_sns_id, m_sns_name);
                }
            }
        }
        else
        {
            // During the cooldown a tap only plays the close sound.
            SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
        }
    }

    public void UpdatePicture()
    {
        if (!m_show)
            return;

        // Only a row still showing the default icon asks for the profile image again.
        if (Root.Instance.default_profile_icon == icon.mainTexture)
        {
            icon.mainTexture = Information.Instance.LoadProfileImage(m_sns_id);
        }
    }

    public void UpdateData()
    {
        m_enabled = true;

        foreach (var item in Information.Instance.invite_send)
        {
            if (item.sns_id == m_sns_id)
            {
                // An invite to this user blocks another for 31 days after its send time. The first
                // invite still inside that window disables the row and sets the countdown target.
                m_next_time = item.send_time + TimeSpan.FromDays(31);
                if (DateTime.Now < m_next_time)
                {
                    m_enabled = false;
                    break;
                }
            }
        }

        if (m_enabled)
        {
            // Sprite 0 marks the cooldown state and sprite 1 the ready state.
            button_sprites[0].enabled = false;
            button_sprites[1].enabled = true;
        }
        else
        {
            button_sprites[0].enabled = true;
            button_sprites[1].enabled = false;
        }
    }

    public void Reposition(float _delta)
    {
        float pos = item_height * index - _delta - top_item_height;
        int page = 0;
        // Example: index 0 with _delta 200 gives pos -380, which is below -290. Page becomes 1 and
        // pos becomes 280, so the row shows user 6 and moves to y 180 - 660 = -480.
        while (pos < -290f)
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
        Information.Instance.user_outgame_by_index.TryGetValue(user_index, out user);

        if (user == null)
        {
            Hide();
            return;
        }

        Show(user);

        transform.localPosition = new Vector3(0f, top_item_height - index * item_height - page * page_height, 0f);
    }

    void Update()
    {
        if (!m_enabled)
        {
            if (m_next_time < DateTime.Now)
            {
                // When the cooldown ends, the label returns to the invite text. UpdateData may
                // still find another active invite and disable the row again.
                m_enabled = true;
                button_text.text = Util.GetString(E_MESSAGE.UI_INVITE_BUTTON);
                UpdateData();
            }
            else
            {
                TimeSpan remain_time = m_next_time - DateTime.Now;
                // Only the largest nonzero unit is shown, so 3 days 2 hours reads "3 Days".
                if (remain_time.Days > 0)
                {
                    button_text.text = string.Format("{0} {1}", remain_time.Days, "Days");
                }
                else if (remain_time.Hours > 0)
                {
                    button_text.text = string.Format("{0} {1}", remain_time.Hours, "Hours");
                }
                else if (remain_time.Minutes > 0)
                {
                    button_text.text = string.Format("{0} {1}", remain_time.Minutes, "Minutes");
                }
                else
                {
                    button_text.text = string.Format("{0} {1}", remain_time.Seconds, "Seconds");
                }
            }
        }
    }
}
