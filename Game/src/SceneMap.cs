/*
 * Hosts the map scene's UI. OnEnable publishes the component as Instance, makes sure a Root exists
 * and initialises it with ui_root, and for EXPORT.GAME lays an empty map background under
 * Panel_BG. The Show_ methods each instantiate a prefab, parent it to Panel_UI_0 or Panel_UI_1 and
 * reset its local transform; several of them refuse when a frame of that kind already exists.
 * Load_Prepare_Frame chooses between cached stage ranks and a web request. Show_Event walks the
 * event list shared in Information, opening at most one event per call.
 */
using UnityEngine;
using System;
using LitJson;

using Raldevex;

public class SceneMap : MonoBehaviour
{
    public enum EXPORT
    {
        NONE,
        GAME,
    }

    /// <summary>
    /// Only EXPORT.GAME has an effect: OnEnable then adds the empty map background, while NONE adds
    /// nothing.
    /// </summary>
    public EXPORT export_map_info;
    public bool export_management;
    public string export_message;

    static SceneMap ms_Instance = null;
    static public SceneMap Instance
    {
         get { return ms_Instance; }
    }

    public UIRoot ui_root;
	public Transform Panel_BG;
	public Transform Panel_UI_0;
	public Transform Panel_UI_1;

    public Transform prefab_Root;
    public Transform prefab_effect_episode_clear;
    public Transform prefab_effect_stage_clear;

    public Transform prefab_GUI_Map_BG_empty;
    public Transform prefab_GUI_Map_Island;
    public Transform prefab_GUI_Map_Tile;

    public Transform prefab_GUI_Map_Attend_Frame;
    public Transform prefab_GUI_Map_Banana;
    public Transform prefab_GUI_Map_Config_Frame;
    public Transform prefab_GUI_Map_Credit_Frame;
    public Transform prefab_GUI_Map_Ending_Frame;
    public Transform prefab_GUI_Map_Event_Coupon;
    public Transform prefab_GUI_Map_Event_Frame;
    /// <summary>
    /// Show_Event reads slots up to index 6, so this array needs at least seven entries.
    /// </summary>
    public Transform[] prefab_GUI_Map_Event_Full;
    public Transform prefab_GUI_Map_Friend;
    public Transform prefab_GUI_Map_Invite_Frame;
    public Transform prefab_GUI_Map_Invite_Send;
    public Transform prefab_GUI_Map_ItemInfo_Frame;
    public Transform prefab_GUI_Map_Mail;
    public Transform prefab_GUI_Map_Mail_Ask_Receive_All;
    public Transform prefab_GUI_Map_Mail_Reward;
    public Transform prefab_GUI_Map_Prepare;
    public Transform prefab_GUI_Map_Unregister_Frame;
    public Transform prefab_GUI_Map_Weekly_Info_Frame;
    public Transform prefab_GUI_Map_Weekly_Last_Frame;
    public Transform prefab_GUI_Map_Weekly_Rank_Frame;

    void OnEnable()
    {
        ms_Instance = this;

        // Root.Instance.Init runs straight after this, so it relies on the instantiated
        // prefab_Root having set Root.Instance.
        if (Root.Instance == null)
        {
            Instantiate(prefab_Root);
        }
        Root.Instance.Init(ui_root);

        switch (export_map_info)
        {
            case EXPORT.GAME:
            {
                Transform background = Instantiate(prefab_GUI_Map_BG_empty) as Transform;
                background.parent = Panel_BG;
                background.localPosition = Vector3.zero;
                background.localScale = Vector3.one;
                break;
            }
        }
    }

    /// <summary>
    /// Clearing the static makes Instance read null while the map scene is disabled.
    /// </summary>
    void OnDisable()
    {
        ms_Instance = null;
    }

    /// <summary>
    /// Returns true only when the prepare frame was opened from cached rank data. It returns false
    /// when a prepare frame already exists or when a rank request was sent instead; in that case
    /// this method does not open the frame.
    /// </summary>
    public bool Load_Prepare_Frame()
    {
        if (null != GUI_Map_Prepare_Frame.Instance) {
            return false;
        }

        bool request_rank = false;

        int episode_id = Information.Instance.selected_episode;
        int stage_id = Information.Instance.selected_stage;
        string info_rank = string.Empty;
        DocSaveStageData stage;

        // Any exception while loading the saved stage or converting rank_update_time falls back to
        // requesting fresh ranks.
        try {
            if (Information.Instance.LoadStageData(episode_id, stage_id, out stage)) {
                DateTime prev = Convert.ToDateTime(stage.rank_update_time);
                TimeSpan diff = (DateTime.Now - prev);
                // With refresh_stage_time at 300, a stored time 600 seconds old gives 600 > 300
                // and requests new ranks, while one 120 seconds old keeps the cache.
                if (diff.TotalSeconds > Config.refresh_stage_time) {
                    request_rank = true;
                } else {
                    info_rank = stage.rank_info;
                }
            } else {
                // Having no saved data for this episode and stage also forces a request.
                request_rank = true;
            }
        } catch (System.Exception e) {
            Debug.Log(e.Message);
            request_rank = true;
        }

        if (request_rank) {
            WebManager.Instance.Request_Records_Stage(episode_id, stage_id);
        } else {
            Show_Prepare_Frame();
        }

        return (! request_rank);
    }

    public void Show_Ending()
    {
        SoundMgr.PlaySound(SOUND.BGS_1, "result_success");

        Transform frame = Instantiate(Instance.prefab_GUI_Map_Ending_Frame) as Transform;
        frame.parent = Instance.Panel_UI_1;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;
    }

    public void Show_Event_Coupon()
    {
        // Skipped entirely while Information.common_ui_count is above zero; for example, a count
        // of 1 means no coupon frame opens.
        if (Information.common_ui_count > 0) {
            return;
        }

        Transform frame = Instantiate(prefab_GUI_Map_Event_Coupon) as Transform;
        frame.parent = Instance.Panel_UI_1;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;
    }

    public void Show_Event_Frame()
    {
        // Allows only one event frame at a time: the method returns while
        // GUI_Map_Event_Frame.Instance is set.
        if (null != GUI_Map_Event_Frame.Instance) {
            return;
        }

        Transform frame = Instantiate(prefab_GUI_Map_Event_Frame) as Transform;
        frame.parent = Instance.Panel_UI_0;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;
    }

    /// <summary>
    /// Load_Prepare_Frame calls this only when no GUI_Map_Prepare_Frame instance exists and the
    /// cached ranks are still fresh.
    /// </summary>
    public void Show_Prepare_Frame()
    {
        Transform frame = Instantiate(prefab_GUI_Map_Prepare) as Transform;
        // Setting Transform.parent keeps the world transform, so the local position and scale are
        // reset afterwards to put the frame at the panel origin at unit scale.
        frame.parent = Panel_UI_0;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;
    }

    public void Show_Invite_Frame()
    {
        Transform frame = Instantiate(prefab_GUI_Map_Invite_Frame) as Transform;
        frame.parent = Instance.Panel_UI_0;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;
    }

    public void Show_Invite_Send(string _target_id, string _target_name)
    {
        // Does nothing while a GUI_Map_Invite_Send instance exists, so a second call is dropped
        // rather than queued.
        if (null == GUI_Map_Invite_Send.Instance)
        {
            Transform frame = Instantiate(prefab_GUI_Map_Invite_Send) as Transform;
            // The component is searched for on the prefab root and its children, and Init runs
            // before the frame is reparented.
            GUI_Map_Invite_Send invite_send = frame.GetComponentInChildren<GUI_Map_Invite_Send>();
            invite_send.Init(_target_id, _target_name);
            frame.parent = Panel_UI_1;
            frame.localPosition = Vector3.zero;
            frame.localScale = Vector3.one;
        }
    }

    public void Show_Ask_Receive_All()
    {
        // The guard checks GUI_Map_Prize_Send.Instance: while that instance exists, no ask frame
        // opens.
        if (null == GUI_Map_Prize_Send.Instance) {
            Transform frame = Instantiate(prefab_GUI_Map_Mail_Ask_Receive_All) as Transform;
            frame.parent = Panel_UI_1;
            frame.localPosition = Vector3.zero;
            frame.localScale = Vector3.one;
        }
    }

    public void Show_Attend_Reward(E_ITEM _item_id, int _count)
    {
        Transform frame = Instantiate(prefab_GUI_Map_Attend_Frame) as Transform;
        // Init receives the reward item and count before the frame is parented to Panel_UI_0.
        GUI_Map_Attend_Frame attend_frame = frame.GetComponentInChildren<GUI_Map_Attend_Frame>();
        attend_frame.Init(_item_id, _count);
        frame.parent = Panel_UI_0;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;
    }

    /// <summary>
    /// Opens the rank frame whenever none exists, whatever _update is. _update only decides whether
    /// the cached rank lists are dropped and fetched again.
    /// </summary>
    public void Show_Weekly_Rank(bool _update)
    {
        if (null != GUI_Map_Weekly_Rank_Frame.Instance) {
            return;
        }

        Transform frame = Instantiate(prefab_GUI_Map_Weekly_Rank_Frame) as Transform;
        frame.parent = Panel_UI_0;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;

        // 계속 갱신하지 않아도 되도록 시간을 잰다
        if (_update) {
            TimeSpan pass = (DateTime.Now - Root.Instance.last_weekly_update_time);
            // With refresh_weekly_time at 60, a last update 30 seconds ago returns here and keeps
            // the current lists, while one 90 seconds ago falls through.
            if (pass < TimeSpan.FromSeconds(Config.refresh_weekly_time)) {
                return;
            }

            // Resets the selected week to -1 and empties both the current and past id and rank
            // lists, then requests page 1 with Config.page_size entries.
            Information.Instance.selected_week_number = -1;
            Information.Instance.rank_cur_list_id.Clear();
            Information.Instance.rank_cur_list_rank.Clear();
            Information.Instance.rank_past_list_id.Clear();
            Information.Instance.rank_past_list_rank.Clear();
            WebManager.Instance.Request_Weekly_Rank(1, Config.page_size, true, false);
        }
    }

    public void Show_Weekly_Info()
    {
        Transform frame = Instantiate(prefab_GUI_Map_Weekly_Info_Frame) as Transform;
        frame.parent = Panel_UI_0;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;
    }

    /// <summary>
    /// Returns the GUI_Map_Weekly_Last_Frame component found on the frame or its children, or null
    /// if the prefab has none.
    /// </summary>
    public GUI_Map_Weekly_Last_Frame Show_Weekly_Last()
    {
        Transform frame = Instantiate(prefab_GUI_Map_Weekly_Last_Frame) as Transform;
        GUI_Map_Weekly_Last_Frame last_frame = frame.GetComponentInChildren<GUI_Map_Weekly_Last_Frame>();
        frame.parent = Panel_UI_0;
        frame.localPosition = Vector3.zero;
        frame.localScale = Vector3.one;

        return last_frame;
    }

    /// <summary>
    /// Returns true once an event frame is opened. Otherwise it sends Request_Event_Login and
    /// returns false. On iPhone, an APPLE_REVIEW entry returns false before anything else,
    /// including the login request.
    /// </summary>
    public bool Show_Event()
    {
        // 해시 쉴드 이벤트 제거
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            // On iPhone, the presence of APPLE_REVIEW in the list cancels all event popups for
            // this call.
            foreach (InfoEvent item in Information.Instance.event_list) {
                if (E_EVENT.APPLE_REVIEW == item.event_id) {
                    return false;
                }
            }
        }

        // 새로 설치한 경우 이벤트 프로그램 뷰로 보낸다
        if (Information.Instance.first_installed) {
            // The flag is cleared before the platform switch, so on platforms other than Android
            // the first-install step ends without showing anything.
            Information.Instance.first_installed = false;
            switch (Application.platform) {
                case RuntimePlatform.Android:
                    {
                        string url = string.Format("http://event.example/rd_get.php?uid={0}", Information.Instance.save_info.sns_id);
                        MobileManager.Instance.webview_show_2(url);
                        break;
                    }
            }
        }

        if (Information.Instance.event_visible) {
            // event_index lives in Information and is advanced before the skip checks, so each
            // call resumes after the last entry examined; for example, with three events and index
            // 1, entries 1 and 2 are checked and the index ends at 3.
            while (Information.Instance.event_list.Count > Information.Instance.event_index) {
                InfoEvent temp = Information.Instance.event_list[Information.Instance.event_index];
                ++Information.Instance.event_index;

                // 이미 완료했거나 다시는 보지 않기를 누른 이벤트라면 스킵
                if (Information.Instance.event_complete.Contains(temp.event_id)) {
                    continue;
                }
                if (Information.Instance.event_hidden.Contains(temp.event_id)) {
                    continue;
                }

                // An event type with no mapping returns false here, and the loop moves on to the
                // next entry.
                if (Show_Event(temp.event_id, true)) {
                    return true;
                }
            }
        }
        
        // Reached when events are not visible or the list is used up; after an event has been
        // shown, no login request is made.
        WebManager.Instance.Request_Event_Login();
        return false;
    }

    /// <summary>
    /// Maps an event type to a slot in prefab_GUI_Map_Event_Full; the array must keep that order (0
    /// ONE_PLUS_ONE to 6 FACEBOOK_SCRAP). Unlisted types return false.
    /// </summary>
    public bool Show_Event(E_EVENT _event_type, bool _show_next)
    {
        int index = -1;
        switch (_event_type) {
            case E_EVENT.ONE_PLUS_ONE:   index = 0; break;
            case E_EVENT.EPISODE:      index = 1; break;
            case E_EVENT.INVITE:     index = 2; break;
            case E_EVENT.FACEBOOK_LIKE: index = 3; break;
            case E_EVENT.FIRST_PURCHASE:     index = 4; break;
            case E_EVENT.REVIEW:    index = 5; break;
            case E_EVENT.FACEBOOK_SCRAP:   index = 6; break;
            default: return false;
        }

        if (0 <= index) {
            Transform frame = Instantiate(Instance.prefab_GUI_Map_Event_Full[index]) as Transform;
            frame.parent = Instance.Panel_UI_1;
            frame.localScale = Vector3.one;

            // GetComponent looks only on the instantiated root, and show_next comes from the
            // caller, which passes true when called from Show_Event().
            GUI_Map_Event_Full event_full = frame.GetComponent<GUI_Map_Event_Full>();
            event_full.show_next = _show_next;
            return true;
        }

        return false;
    }

}
