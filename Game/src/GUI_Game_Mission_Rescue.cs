/*
 * Runs the rescue mission panel, using the same three-slot layout as the collect panel. Its
 * numbers come directly from Information.Instance.game_collect_remain instead of a local count.
 * UpdateData draws nothing until Show has set m_is_show.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Mission_Rescue : MonoBehaviour
{
    private static GUI_Game_Mission_Rescue ms_Instance = null;
    public static GUI_Game_Mission_Rescue Instance { get { return ms_Instance; } }

    public GameObject root;
    public UILabel desc;
    public UISprite[] icons;
    public UISprite[] marks;
    public UILabel[] numbers;
    
    bool m_is_show = false;

    void OnEnable()
    {
        Util.UpdateFonts(this);
        ms_Instance = this;
        // Marks are only ever turned on by UpdateData, so they are cleared here on each enable.
        marks[0].enabled = false;
        marks[1].enabled = false;
        marks[2].enabled = false;
        desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_RESCUE);
    }
    void OnDisable()
    {
        ms_Instance = null;
    }
    public void Show()
    {
        m_is_show = true;
        root.SetActive(true);
        desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_RESCUE);
        UpdateData();
    }
    public void Hide()
    {
        root.SetActive(false);
    }
    public void UpdateData()
    {
        if (m_is_show)
        {
            // One color uses centre slot 1, and two colors use slots 0 and 2. With remaining
            // counts of 3 and 0, slot 0 shows "3", while slot 2 gets its mark and an empty number.
            switch (Information.Instance.game_collect_type_count)
            {
                case 1:
                    icons[0].enabled = false;
                    Util.SetColor(icons[1], Information.Instance.game_collect_color[0]);
                    icons[2].enabled = false;
                    // In the one-color case the number is still shown next to the mark, so a count
                    // of 0 shows the mark and "0".
                    if (Information.Instance.game_collect_remain[0] <= 0)
                    {
                        marks[1].enabled = true;
                    }
                    numbers[0].text = string.Empty;
                    numbers[1].text = Information.Instance.game_collect_remain[0].ToString();
                    numbers[2].text = string.Empty;
                    break;
                case 2:
                    Util.SetColor(icons[0], Information.Instance.game_collect_color[0]);
                    icons[1].enabled = false;
                    Util.SetColor(icons[2], Information.Instance.game_collect_color[1]);
                    if (Information.Instance.game_collect_remain[0] <= 0)
                    {
                        marks[0].enabled = true;
                    }
                    if (Information.Instance.game_collect_remain[1] <= 0)
                    {
                        marks[2].enabled = true;
                    }
                    if (Information.Instance.game_collect_remain[0] > 0)
                    {
                        numbers[0].text = Information.Instance.game_collect_remain[0].ToString();
                    }
                    else
                    {
                        numbers[0].text = string.Empty;
                    }
                    numbers[1].text = string.Empty;
                    if (Information.Instance.game_collect_remain[1] > 0)
                    {
                        numbers[2].text = Information.Instance.game_collect_remain[1].ToString();
                    }
                    else
                    {
                        numbers[2].text = string.Empty;
                    }
                    break;
            }
        }
    }
}
