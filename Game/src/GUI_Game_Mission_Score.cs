/*
 * Show resets score_show to 0, sets the description for SCORE or DROP missions, and draws the
 * panel. UpdateData redraws the text and slider from score_show. OnEnable and OnDisable keep the
 * static Instance on the live component.
 */
using UnityEngine;
using Raldevex;

/// <summary>
/// Score-mission panel. It shows score_show against the target for SCORE, and against
/// collect_count_1 for DROP.
/// </summary>
public class GUI_Game_Mission_Score : MonoBehaviour
{
    private static GUI_Game_Mission_Score ms_Instance = null;
    public static GUI_Game_Mission_Score Instance { get { return ms_Instance; } }

    public GameObject root;
    public UILabel desc;
    public UILabel score;
    public UISlider progress;

    /// <summary>
    /// Holds the value shown on the panel. It is not read from Information, and Show resets it to
    /// 0.
    /// </summary>
    public int score_show { get ; set; }

    void OnEnable()
    {
        Util.UpdateFonts(this);
        ms_Instance = this;
    }
    void OnDisable()
    {
        ms_Instance = null;
    }
    public void Show()
    {
        score_show = 0;
        root.SetActive(true);

        switch (Object_Ball_List.Instance.game.info.bundle_group)
        {
            case E_GROUP.SCORE:
                desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_SCORE);
                break;
            case E_GROUP.DROP:
                desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_DROP);
                break;
        }
        UpdateData();
    }
    public void Hide()
    {
        root.SetActive(false);
    }
    public void UpdateData()
    {
        // Groups other than SCORE and DROP leave the panel unchanged.
        switch(Object_Ball_List.Instance.game.info.bundle_group)
        {
            case E_GROUP.SCORE:
                int score_limit = Object_Ball_List.Instance.game.info.score_limit;
                score.text = string.Format("{0}/{1}", score_show, score_limit);
                // A limit of 0 or less is never used as a divisor. The bar is full once any score
                // exists and empty otherwise.
                if(score_limit <= 0)
                {
                    if(score_show > 0)
                    {
                        progress.value = 1.0f;
                    }
                    else
                    {
                        progress.value = 0.0f;
                    }
                }
                else
                {
                    // Gives, for example, 450 of 1000 as 0.45. This branch is not capped, so 1200
                    // of 1000 passes 1.2 to the slider.
                    progress.value = (float)score_show / (float)score_limit;
                }
                break;
            case E_GROUP.DROP:
                int count = Object_Ball_List.Instance.game.info.collect_count_1;
                score.text = string.Format("{0}/{1}", score_show, count);
                // The value is capped at 1. A count of 0 with a positive score gives infinity,
                // which the cap reduces to 1; a score of 0 gives 0, even with a count of 0.
                progress.value = Mathf.Min(1.0f, score_show == 0 ? 0.0f : (float)score_show / (float)count);
                break;
        }
    }
}
