/*
 * Button of a message popup, driven by GUIBase callbacks. Init installs it with one set of values
 * for index 0, and with another set plus the OK label for every other index. Pressing nudges root
 * down 2 units and release puts it back. A successful click closes the owning frame, index 0 as a
 * dismissal and any other index as OK.
 */
using UnityEngine;
using Raldevex;

public class GUI_Common_Message_Button : GUIBase
{
    public GUI_Common_Message_Frame frame;
    public int index;
    public Transform root;
    public UILabel txt;

    protected override void OnShowing()
    {
        Util.UpdateFonts(this);
    }

    protected override void OnShow()
    {
        // do nothing
    }

    protected override void OnHiding()
    {
        // do nothing
    }

    protected override void OnHide()
    {
        // do nothing
    }

    protected override void OnMouseEnter()
    {
        // do nothing
    }

    protected override void OnMouseLeave()
    {
        // do nothing
    }

    /// <summary>
    /// Only the visual press happens here; the action waits for OnClick.
    /// </summary>
    protected override bool OnClicking(float x, float y)
    {
        root.localPosition = new Vector3(0, -2, 0);

        return true;
    }

    protected override void OnClickMove(float x, float y)
    {
        // do nothing
    }

    protected override void OnClick(bool success)
    {
        root.localPosition = Vector3.zero;

        if (success)
        {
            switch (index)
            {
                case 0:
                    SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
                    frame.Close(false);
                    break;
                default:
                    SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
                    frame.Close(true);
                    break;
            }
        }
    }

    public void Init()
    {
        switch (index)
        {
            case 0:
                Install(90.0f, 90.0f, Util.GetManualHeight());
                break;
            default:
                Install(240.0f, 100.0f, Util.GetManualHeight());
                txt.text = Util.GetString(E_MESSAGE.UI_COMMON_OK);
                break;
        }
    }

    /// <summary>
    /// Pairs with Init, which the frame calls in its OnEnable, so each enable installs the button
    /// again.
    /// </summary>
    private void OnDisable()
    {
        UnInstall();
    }
}
