/*
 * Runs a GUIBase button that calls Object_Ball_List.Exchange on a successful click. A press moves
 * the sprite down 10 units and the release moves it back. Start installs a 180 by 140 hit area
 * using the UI root's manualHeight, and OnDisable uninstalls it.
 */
using UnityEngine;

public class GUI_Game_Replace : GUIBase
{
    private static GUI_Game_Replace ms_Instance = null;
    public static GUI_Game_Replace Instance { get { return ms_Instance; } }

    public UISprite sprite;

    protected override void OnShowing()
    {
    }
    protected override void OnShow()
    {
        sprite.enabled = true;
    }
    protected override void OnHiding()
    {
    }
    protected override void OnHide()
    {
        sprite.enabled = false;
    }
    protected override void OnMouseEnter()
    {
    }
    protected override void OnMouseLeave()
    {
    }
    protected override bool OnClicking(float x, float y)
    {
        // Presses are refused while any panel counted in common_ui_count is open, such as the
        // config or more-turn dialogs.
        if(Information.common_ui_count > 0)
        {
            return false;
        }
        sprite.transform.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
        return true;
    }
    protected override void OnClickMove(float x, float y)
    {
    }
    protected override void OnClick(bool success)
    {
        // The sprite is reset whether the click succeeded or not. Only a successful click
        // exchanges the balls.
        sprite.transform.localPosition = Vector3.zero;
        if (success)
        {
            Object_Ball_List.Instance.Exchange();
        }
    }
    void Start()
    {
        ms_Instance = this;
        Install(180.0f, 140.0f, SceneGame.Instance.ui_root.manualHeight);
    }
    void OnDisable()
    {
        UnInstall();
        ms_Instance = null;
    }
}
