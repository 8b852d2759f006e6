using UnityEngine;
using Raldevex;

/// <summary>
/// Mission-complete banner. Its text is chosen by mission group, and only COLLECT_LIMIT and
/// COLLECT_PET_1 set a description.
/// </summary>
public class GUI_Game_Mission_Clear : MonoBehaviour
{
    private static GUI_Game_Mission_Clear ms_Instance = null;
    public static GUI_Game_Mission_Clear Instance { get { return ms_Instance; } }

    public GameObject root;
    public UILabel desc;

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
        root.SetActive(true);

        // Other groups keep whatever text the label already had.
        switch (Object_Ball_List.Instance.game.info.bundle_group)
        {
            case E_GROUP.COLLECT_LIMIT:
                desc.text = Util.GetString(E_MESSAGE.DS_TEXT_LEVELPLAY_LABLE_IN_COLLECT_BOX);
                break;

            case E_GROUP.COLLECT_PET_1:
                desc.text = Util.GetString(E_MESSAGE.DS_TEXT_LOCALNOTI_LEVELPLAY_BOSS_HP);
                break;
        }
    }
    public void Hide()
    {
        root.SetActive(false);
    }
}
