/*
 * Show activates the banner root and sets its text from the current mission group, and Hide only
 * deactivates the root. OnEnable and OnDisable keep the static Instance pointing at the live
 * component.
 */
using UnityEngine;
using Raldevex;

/// <summary>
/// Mission-complete banner. Its text is chosen by mission group, and only ALL_CLEAR and
/// DROP set a description.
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

        // Any other group leaves desc unchanged, either the prefab's text or the text from an
        // earlier Show.
        switch (Object_Ball_List.Instance.game.info.bundle_group)
        {
            case E_GROUP.ALL_CLEAR:
                desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_CLEAR);
                break;

            case E_GROUP.DROP:
                desc.text = Util.GetString(E_MESSAGE.UI_MISSION_DESC_DROP);
                break;
        }
    }
    public void Hide()
    {
        root.SetActive(false);
    }
}
