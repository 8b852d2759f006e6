/*
 * Runs the collect mission panel for one or two target colors in three slots. Collect lowers a
 * local remaining count for the matching color. UpdateData draws icons and done marks from
 * Information.Instance's game_collect_* values but takes its numbers from remain_count. UpdateData
 * draws nothing until Show has set m_is_show.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Mission_Collect : MonoBehaviour
{
    private static GUI_Game_Mission_Collect ms_Instance = null;
    public static GUI_Game_Mission_Collect Instance { get { return ms_Instance; } }

    public GameObject root;
    public UILabel desc;
    public UISprite[] icons;
    public UISprite[] marks;
    public UILabel[] numbers;

    /// <summary>
    /// Holds the color and the count left in slot i of remain_color and remain_count, which are
    /// paired by index.
    /// </summary>
    public E_CELL[] remain_color = new E_CELL[2];

    public int[] remain_count = new int[2];

    /// <summary>
    /// Set by Show and never cleared, so UpdateData still draws after Hide.
    /// </summary>
    bool m_is_show = false;

    void OnEnable()
    {
        Util.UpdateFonts(this);
        ms_Instance = this;
        // UpdateData only ever turns marks on, so a mark stays visible until the next OnEnable.
        marks[0].enabled = false;
        marks[1].enabled = false;
        marks[2].enabled = false;
    }
    void OnDisable()
    {
        ms_Instance = null;
    }
    public void Show()
    {
        m_is_show = true;
        root.SetActive(true);
        desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_COLLECT);
        UpdateData();
    }
    public void Hide()
    {
        root.SetActive(false);
    }
    public void Collect(E_CELL _color)
    {
        for(int idx=0; idx<remain_color.Length; idx++)
        {
            if(remain_color[idx] == _color)
            {
                // Every slot holding the color is lowered, with a floor of 0: a count of 1 becomes
                // 0, and a further Collect leaves it at 0.
                remain_count[idx] = Mathf.Max(0, remain_count[idx]-1);
            }
        }
    }
    public void UpdateData()
    {
        if(m_is_show)
        {
            // With one color, only the centre slot 1 is used. With two colors, slots 0 and 2 are
            // used. Any other type count draws nothing.
            switch (Information.Instance.game_collect_type_count)
            {
                case 1:
                    icons[0].enabled = false;
                    Util.SetColor(icons[1], Information.Instance.game_collect_color[0]);
                    icons[2].enabled = false;
                    // A mark appears once Information's remaining count for that color reaches 0.
                    // The number beside it still comes from remain_count.
                    if (Information.Instance.game_collect_remain[0] <= 0)
                    {
                        marks[1].enabled = true;
                    }
                    numbers[0].text = string.Empty;
                    numbers[1].text = remain_count[0].ToString();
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
                    // The number is blanked when Information's remaining count reaches 0, not when
                    // the local remain_count does.
                    if (Information.Instance.game_collect_remain[0] > 0)
                    {
                        numbers[0].text = remain_count[0].ToString();
                    }
                    else
                    {
                        numbers[0].text = string.Empty;
                    }
                    numbers[1].text = string.Empty;
                    if (Information.Instance.game_collect_remain[1] > 0)
                    {
                        numbers[2].text = remain_count[1].ToString();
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
