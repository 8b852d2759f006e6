/*
 * Runs the in-game settings panel, with toggles for background music and sound effects plus
 * continue, quit and retry buttons. Each toggle handler stores a config value through
 * Information.Instance and then calls UpdateData. UpdateData relabels every text and switches
 * SoundMgr output from the stored values, so the stored config decides the audio state. OnEnable
 * publishes the static Instance and raises Information.common_ui_count, and OnDisable undoes both.
 * GUI_Game_Replace ignores presses while that count is above zero.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Config_Frame : MonoBehaviour
{
    private static GUI_Game_Config_Frame ms_Instance = null;
    public static GUI_Game_Config_Frame Instance { get { return ms_Instance; } }

    public UILabel text_continue;
    public UILabel text_quit;
    public UILabel text_retry;
    public UILabel text_title;
    public UILabel title_bgm;
    public UILabel title_snd;

    public UILabel[] text_bgm;
    public UILabel[] text_snd;
    public Transform[] button_bgm;
    public Transform[] button_snd;

    /// <summary>
    /// Stores 1 for the music setting. UpdateData reads any non-zero value as off, so this shows
    /// button_bgm[1] and calls EnableBGM(false).
    /// </summary>
    public void Click_BGM_ON_2_OFF()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Information.Instance.SetConfigValue(Raldevex.E_MESSAGE.UI_CONFIG_TITLE_BGM, 1);

        UpdateData();
    }
    /// <summary>
    /// Stores 0, which UpdateData reads as on.
    /// </summary>
    public void Click_BGM_OFF_2_ON()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Information.Instance.SetConfigValue(Raldevex.E_MESSAGE.UI_CONFIG_TITLE_BGM, 0);

        UpdateData();
    }
    /// <summary>
    /// Same 0/1 scheme as the music handlers, applied to the sound-effects setting.
    /// </summary>
    public void Click_SND_ON_2_OFF()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Information.Instance.SetConfigValue(Raldevex.E_MESSAGE.UI_CONFIG_TITLE_SOUND, 1);

        UpdateData();
    }
    public void Click_SND_OFF_2_ON()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Information.Instance.SetConfigValue(Raldevex.E_MESSAGE.UI_CONFIG_TITLE_SOUND, 0);

        UpdateData();
    }
    public void Click_Close()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Destroy(gameObject);
    }
    public void Click_Continue()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Destroy(gameObject);
    }
    public void Click_Quit()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        // Unity destroys the object at the end of the frame, so the code after this call still
        // runs.
        Destroy(gameObject);

        // If the scene is already ending, End_Quit is skipped and the button only closes the
        // panel.
        if (false == SceneGame.Instance.is_ending)
        {
            SceneGame.Instance.End_Quit();
        }
    }
    public void Click_Retry()
    {
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
        
        Destroy(gameObject);

        if (false == SceneGame.Instance.is_ending)
        {
            // Sets where the map goes once the game ends: stage 0 returns to WEEK_EVENT and any
            // other stage to SHOW_UI. It then leaves through the same End_Quit path as Quit.
            // GUI_Game_Failure_Frame.OnClick_Retry makes the same split.
            if (0 == Information.Instance.playing_stage)
            {
                Information.Instance.map_action = MAP_ACTION.WEEK_EVENT;
            }
            else
            {
                Information.Instance.map_action = MAP_ACTION.SHOW_UI;
            }
            SceneGame.Instance.End_Quit();
        }
    }
    void OnEnable()
    {
        Util.UpdateFonts(this);
        // Balanced by the decrement in OnDisable, whether the panel is destroyed or only
        // deactivated.
        Information.common_ui_count++;
        ms_Instance = this;
        // The panel reflects the stored settings as soon as it appears, and reapplies them to
        // SoundMgr.
        UpdateData();
    }
    void OnDisable()
    {
        ms_Instance = null;
        Information.common_ui_count--;
    }
    /// <summary>
    /// Rewrites all labels and then, for each setting, shows one of its two buttons. A stored 0
    /// shows index 0 and enables output; any other value shows index 1 and disables it.
    /// </summary>
    void UpdateData()
    {
        text_continue.text = Util.GetString(E_MESSAGE.UI_GAME_CONTINUE);
        text_quit.text = Util.GetString(E_MESSAGE.UI_GAME_QUIT);
        text_retry.text = Util.GetString(E_MESSAGE.UI_GAME_RETRY);
        text_title.text = Util.GetString(E_MESSAGE.UI_GAME_CONFIG_TITLE);

        title_bgm.text = Util.GetString(E_MESSAGE.UI_CONFIG_TITLE_BGM);
        title_snd.text = Util.GetString(E_MESSAGE.UI_CONFIG_TITLE_SOUND);

        text_bgm[0].text= Util.GetString(E_MESSAGE.UI_CONFIG_BUTTON_ON);
        text_bgm[1].text = Util.GetString(E_MESSAGE.UI_CONFIG_BUTTON_OFF);

        text_snd[0].text = Util.GetString(E_MESSAGE.UI_CONFIG_BUTTON_ON);
        text_snd[1].text = Util.GetString(E_MESSAGE.UI_CONFIG_BUTTON_OFF);

        // The sound setting is applied before the music setting. The two are independent, so their
        // order does not change the result.
        if (0 == Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_SOUND))
        {
            button_snd[0].gameObject.SetActive(true);
            button_snd[1].gameObject.SetActive(false);
            SoundMgr.Instance.EnableSound(true);
        }
        else
        {
            button_snd[0].gameObject.SetActive(false);
            button_snd[1].gameObject.SetActive(true);
            SoundMgr.Instance.EnableSound(false);
        }

        if (0 == Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_BGM))
        {
            button_bgm[0].gameObject.SetActive(true);
            button_bgm[1].gameObject.SetActive(false);
            SoundMgr.Instance.EnableBGM(true);
        }
        else
        {
            button_bgm[0].gameObject.SetActive(false);
            button_bgm[1].gameObject.SetActive(true);
            SoundMgr.Instance.EnableBGM(false);
        }
    }
}
