/*
 * Displays the failure result screen. OnEnable picks a boss or normal background. Start plays the
 * failure sound, fills in the titles and the failure description, and, if saved stage data exists,
 * shows the best score and creates a ranking frame as a child. OnDisable destroys that frame. Both
 * buttons move Root to GAME_CLEAR and differ only in the map_action they set.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Failure_Frame : MonoBehaviour
{
    private static GUI_Game_Failure_Frame ms_Instance = null;
    public static GUI_Game_Failure_Frame Instance { get { return ms_Instance; } }

    public Transform prefab_GUI_Common_Ranking_Frame;
    public UILabel[] title;
    public UILabel title_best_score;
    public UILabel title_fail;
    public UILabel title_rewards;
    public UILabel best_score;
    public UILabel desc;
    public UILabel retry_text;
    public GameObject bg_boss;
    public GameObject bg_normal;

    /// <summary>
    /// Holds the ranking frame created in Start so that OnDisable can destroy it. It stays null
    /// when no saved stage data was found.
    /// </summary>
    Transform m_rank_frame;

    void OnEnable()
    {
        Util.UpdateFonts(this);
        ms_Instance = this;

        if (Object_Ball_List.Instance.game.info.boss_enable)
        {
            bg_boss.SetActive(true);
            bg_normal.SetActive(false);
        }
        else
        {
            bg_boss.SetActive(false);
            bg_normal.SetActive(true);
        }
        title_fail.text = Util.GetString(E_MESSAGE.ADDITIONAL_MISSION_FAIL);
    }
    void OnDisable()
    {
        if (m_rank_frame != null)
        {
            Destroy(m_rank_frame.gameObject);
        }
        ms_Instance = null;
    }
    void Start()
    {
        SoundMgr.PlaySound(SOUND.BGS_BULLET, "result_fail");

        int episode = Information.Instance.playing_episode;
        int stage = Information.Instance.playing_stage;

        // Every label in title gets the same text. Stage 0 uses the ranking title, a boss game
        // gives "<episode>-BOSS", and any other game gives "<episode>-<stage>", for example
        // "<episode>-4" for stage 4.
        foreach (UILabel label in title)
        {
            if (Information.Instance.playing_stage == 0)
            {
                label.text = Util.GetString(E_MESSAGE.UI_RANK_TITLE);
            }
            else if (Object_Ball_List.Instance.game.info.boss_enable)
            {
                label.text = string.Format("{0}-{1}",
                    Util.GetString(E_MESSAGE.EPISODE_N, episode),
                    "BOSS");
            }
            else
            {
                label.text = string.Format("{0}-{1}",
                    Util.GetString(E_MESSAGE.EPISODE_N, episode),
                    stage);
            }
        }
        title_best_score.text = Util.GetString(E_MESSAGE.UI_GAME_RESULT_BEST_SCORE);
        title_rewards.text = Util.GetString(E_MESSAGE.UI_GAME_RESULT_REWARDS);

        retry_text.text = Util.GetString(E_MESSAGE.UI_GAME_RETRY);

        // Bee and skull trap failures take precedence and get the trap message whatever the
        // mission type is. Any other reason falls back to the boss message, then to the message
        // for the mission group.
        switch (SceneGame.Instance.reason)
        {
            case GAME_RESULT.FAIL_TRAP_BEE:
            case GAME_RESULT.FAIL_TRAP_SKULL: desc.text = Util.GetString(E_MESSAGE.UI_MISSION_FAIL_TRAP); break;
            default:
                if(Object_Ball_List.Instance.game.info.boss_enable)
                {
                    desc.text = Util.GetString(E_MESSAGE.UI_MISSION_FAIL_BOSS);
                }
                else
                {
                    switch (Object_Ball_List.Instance.game.info.bundle_group)
                    {
                        case E_GROUP.ALL_CLEAR: desc.text = Util.GetString(E_MESSAGE.UI_MISSION_FAIL_CLEAR); break;
                        case E_GROUP.COLLECT: desc.text = Util.GetString(E_MESSAGE.UI_MISSION_FAIL_COLLECT); break;
                        case E_GROUP.DROP: desc.text = Util.GetString(E_MESSAGE.UI_MISSION_FAIL_DROP); break;
                        case E_GROUP.RESCUE: desc.text = Util.GetString(E_MESSAGE.UI_MISSION_FAIL_RESCUE); break;
                        // SCORE intentionally shares the default message.
                        case E_GROUP.SCORE:
                        default: desc.text = Util.GetString(E_MESSAGE.UI_MISSION_FAIL_SCORE); break;
                    }
                }
                break;
        }

        DocSaveStageData data;
        // When there is no saved data, the best score label is hidden and no ranking frame is
        // created, so m_rank_frame stays null.
        if (Information.Instance.LoadStageData(episode, stage, out data))
        {
            // N0 formats with the current culture's group separators, for example 12345 as
            // "12,345" under an English culture.
            best_score.text = string.Format("{0:N0}", data.score);

            Transform trans = (Transform)Instantiate(prefab_GUI_Common_Ranking_Frame);
            GUI_Common_Ranking_Frame frame = trans.GetComponent<GUI_Common_Ranking_Frame>();
            // The frame is moved to this object's layer so the same UI camera draws it. After
            // parenting, its local position and scale are reset so it sits at this frame's origin
            // at its own size.
            Util.ChangeLayersRecursively(trans, gameObject.layer);
            trans.parent = transform;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            frame.InitData(data.rank_info);

            m_rank_frame = trans;
        }
        else
        {
            best_score.enabled = false;
        }
    }
    public void OnClick_Close()
    {
        // Ignored while Root is not idle, so repeated taps cannot start a second state change.
        if (false == Root.is_idle)
        {
            return;
        }
        SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

        Destroy(gameObject);

        // Clearing map_action means the map takes no follow-up action, while Retry asks for
        // SHOW_UI or WEEK_EVENT.
        Information.Instance.map_action = MAP_ACTION.NONE;
        GUI_Common_Loading.Instance.FadeIn();
        Root.Instance.SetState(ROOT_STATE.GAME_CLEAR, 0.5f);
    }
    public void OnClick_Retry()
    {
        if (Root.is_idle == false)
        {
            return;
        }
        SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

        Destroy(gameObject);

        // Stages above 0 reopen the stage UI and stage 0 returns to the week event.
        if (Information.Instance.playing_stage > 0)
        {
            Information.Instance.map_action = MAP_ACTION.SHOW_UI;
        }
        else
        {
            Information.Instance.map_action = MAP_ACTION.WEEK_EVENT;
        }

        GUI_Common_Loading.Instance.FadeIn();
        Root.Instance.SetState(ROOT_STATE.GAME_CLEAR, 0.5f);
    }
}
