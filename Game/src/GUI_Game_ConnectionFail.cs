/*
 * Shows a connection-failure dialog. Close fades in the loading screen and sends Root back to
 * INTRO_LOAD. Retry resends the game's result request through WebManager and then removes the
 * dialog.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_ConnectionFail : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel button_text;

    void OnEnable()
    {
        Util.UpdateFonts(this);

        title.text  = Util.GetString(E_MESSAGE.UI_CONNECTION_FAIL_TITLE);
        desc.text   = Util.GetString(E_MESSAGE.UI_CONNECTION_FAIL_DESC);
        button_text.text = Util.GetString(E_MESSAGE.UI_COMMON_BACK);
    }
    public void Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

        Destroy(gameObject);

        // Fades in the loading screen and then asks Root for INTRO_LOAD with a 0.5 argument.
        GUI_Common_Loading.Instance.FadeIn();
        Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
    }
    public void Retry()
    {
        // Taps are ignored until Root reports idle, so nothing is sent while a state change is
        // pending.
        if (Root.is_idle == false)
        {
            return;
        }
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        // Chooses the request by the last digit of the episode. Episode 13 gives 3 and sends
        // Request_Event_Episode. Episode 12 gives 2 and resends the score via Request_SaveResult
        // with the high-score flag, episode, stage, score and stars.
        switch (Information.Instance.playing_episode % 10)
        {
            case 3:
            case 6:
            case 9:
                WebManager.Instance.Request_Event_Episode(Information.Instance.playing_episode);
                break;

            default:
                WebManager.Instance.Request_SaveResult(
                    Information.Instance.game_is_high_score, 
                    Information.Instance.playing_episode,
                    Information.Instance.playing_stage,
                    Information.Instance.game_score,
                    Information.Instance.game_stars);
                break;
        }
        Destroy(gameObject);
    }
}
