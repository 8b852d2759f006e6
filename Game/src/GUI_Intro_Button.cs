/*
 * Drives one intro-screen button built on GUIBase. Start sets the button's size from its index and
 * records its starting y, and Show2 can replace that y before showing; OnShowing then moves the
 * button to the stored y each time it appears. A click is refused while a shared UI counter is
 * positive, the intro scene is locked, the license panel exists or Root is not idle. An accepted
 * click locks the scene, presses the visual root down and acts by index. OnClick releases the
 * press.
 */
using UnityEngine;

/// <summary>
/// One intro button whose index picks its action: 0 signs in with Kakao, 1 quits, 2 starts as a
/// guest.
/// </summary>
public class GUI_Intro_Button : GUIBase
{
    public int index;
    public Transform root;
    public UILabel button_text;

    /// <summary>
    /// The y used by every OnShowing: the placed y captured in Start, or the value passed to Show2.
    /// </summary>
    float m_height;

    
    protected override void OnShowing()
    {
        root.gameObject.SetActive(true);
        // Only index 1 sets its label text here; the other indexes keep the text their label
        // already holds.
        switch (index)
        {
            case 1:
                button_text.text = Util.GetString(Raldevex.E_MESSAGE.UI_GAME_QUIT);
                break;
        }

        Vector3 pos = transform.localPosition;
        pos.y = m_height;
        transform.localPosition = pos;
        Reposition(pos);
    }
    protected override void OnShow()
    {

    }
    protected override void OnHiding()
    {
    }
    protected override void OnHide()
    {
        root.gameObject.SetActive(false);
    }

    protected override void OnMouseEnter()
    {

    }
    protected override void OnMouseLeave()
    {

    }

    protected override bool OnClicking(float x, float y)
    {
        // user cannot control anything
        if (Information.common_ui_count > 0) return false;
        // GUI_Intro_License.Instance is non-null only while that panel is enabled, so buttons stay
        // inert until the agreement panel closes.
        if (SceneIntro.Instance.locked || GUI_Intro_License.Instance != null || !Root.is_idle) return false;

        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        // Moves the child root down 6 units as a pressed look; OnClick sets it back to zero.
        root.localPosition = new Vector3(0f, -6f, 0f);
        // The lock is shared by all intro buttons, so from now on each of them returns false at
        // the check above until the lock is cleared elsewhere.
        SceneIntro.Instance.locked = true;

        switch (index)
        {
            case 0:
                GUI_Intro_BG.Instance.desc.text = Util.GetString(Raldevex.E_MESSAGE.MSG_WAIT_NEXT_VERSION);
                WebManager.Instance.Request_Version(Raldevex.E_SNS.KAKAO);
                break;
            case 1:
                GUI_Intro_BG.Instance.desc.text = Util.GetString(Raldevex.E_MESSAGE.UI_GAME_QUIT);
                Root.Instance.ShowMessageBox(Raldevex.E_MESSAGE.UI_ASK_EXIT);
                break;
            case 2:
                GUI_Intro_BG.Instance.desc.text = Util.GetString(Raldevex.E_MESSAGE.MSG_WAIT_NEXT_VERSION);
                WebManager.Instance.Request_Version(Raldevex.E_SNS.GUEST);
                break;
        }

        return true;
    }
    protected override void OnClickMove(float x, float y)
    {
    }
    protected override void OnClick(bool success)
    {
        root.localPosition = Vector3.zero;

        if (success && Root.is_idle)
        {
        }
    }

    void Start()
    {
        switch (index)
        {
            case 2:
                // Index 2 alone gets 120 instead of 80 as the second Install value.
                Install(460f, 120f, Util.GetManualHeight());
                break;
            default:
                Install(460f, 80f, Util.GetManualHeight());
                break;
        }
        
        // Read after Install, so a plain Show without Show2 puts the button back at this y.
        m_height = transform.localPosition.y;
    }
    void OnDisable()
    {
        // Pairs with the Install in Start.
        UnInstall();
    }

    public void Show2(float _height)
    {
        // Must be stored before Show, because OnShowing reads it.
        m_height = _height;
        Show();
    }
}
