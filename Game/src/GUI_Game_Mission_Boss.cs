/*
 * Runs the boss mission panel, whose slider shows the fraction of boss health left. Show activates
 * both the panel and the Object_Halmang object and then draws the slider.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Mission_Boss : MonoBehaviour
{
    private static GUI_Game_Mission_Boss ms_Instance = null;
    public static GUI_Game_Mission_Boss Instance { get { return ms_Instance; } }

    public GameObject root;
    public UILabel desc;
    public UISlider hp;

    void OnEnable()
    {
        Util.UpdateFonts(this);
        ms_Instance = this;

        desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_DROP);
    }
    void OnDisable()
    {
        ms_Instance = null;
    }
    public void Show()
    {
        root.SetActive(true);
        Object_Halmang.Instance.gameObject.SetActive(true);
        UpdateData();
    }
    public void Hide()
    {
        root.SetActive(false);
    }
    public void UpdateData()
    {
        // Divides the displayed health by the boss's total health, so 30 of 120 gives a slider
        // value of 0.25.
        hp.value = (float)Information.Instance.game_boss_hp_show / (float)Object_Ball_List.Instance.game.info.boss_hp;
    }
}
