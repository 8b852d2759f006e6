/*
 * Shows the player's profile picture on the stage map and slides it from one stage to the next.
 * Callers use Animate, Show or Hide, and Update then runs a small state machine. In the move
 * phase, root slides from the given offset to its parent's origin over one second, then plays a
 * sound and spawns a clear effect at the target stage. Two seconds later the open phase returns to
 * SHOW and calls back into GUI_Map_Stages and SceneMap. The static Instance is set only while the
 * component is enabled.
 */
using UnityEngine;

public class GUI_Map_Stage_UserIcon : MonoBehaviour {

    enum STATE {
        HIDE,
        SHOW,
        ANIMATE_MOVE,
        ANIMATE_OPEN,
    }
    STATE m_state;

    public Transform root;
    public UITexture icon;

    float m_elapsedTime;
    Vector3 m_pos_from = Vector3.zero;
    int m_stage = 1;

    static GUI_Map_Stage_UserIcon ms_Instance = null;
    public static GUI_Map_Stage_UserIcon Instance { get { return ms_Instance; } }

    /// <summary>
    /// True only during the two animation phases, and the timer advances only then, so SHOW and
    /// HIDE leave m_elapsedTime untouched.
    /// </summary>
    public bool busy {
        get {
            switch (m_state) {
            case STATE.ANIMATE_MOVE:
            case STATE.ANIMATE_OPEN:
                return true;
            default:
                return false;
            }
        }
    }

    void OnEnable() {
        ms_Instance = this;

        UpdateData();
        // The texture is refreshed on every enable, but the icon stays hidden until a caller uses
        // Show or Animate.
        root.gameObject.SetActive(false);
    }
    void OnDisable() {
        ms_Instance = null;
    }

    public void UpdateData() {
        if (Information.Instance != null) {
            icon.mainTexture = Information.Instance.LoadProfileImage(Information.Instance.save_info.sns_id);
        }
    }

    /// <summary>
    /// _pos_from is an offset in the parent's local space and the move lerps it to zero, so the
    /// caller parents the icon at the destination first.
    /// </summary>
    public void Animate(Vector3 _pos_from, int _stage) {
        m_state = STATE.ANIMATE_MOVE;
        m_elapsedTime = 0f;
        m_stage = _stage;

        root.gameObject.SetActive(true);
        m_pos_from = _pos_from;
        root.localPosition = m_pos_from;
    }

    public void Show() {
        m_state = STATE.SHOW;
        m_elapsedTime = 0f;
        root.gameObject.SetActive(true);
    }

    public void Hide() {
        m_state = STATE.HIDE;
        root.gameObject.SetActive(false);
    }

    const float kAniTime_Move = 1.0f;
    const float kAniTime_Open = 2.0f;

    void Update() {

        if (busy) {
            m_elapsedTime += Time.deltaTime;
        }

        switch (m_state) {
        case STATE.ANIMATE_MOVE:
            // With a one-second move, 0.5 s elapsed gives t = 0.5, which is halfway; Min pins t at
            // 1 so a long frame still lands exactly on the origin and triggers the switch below.
            float t = Mathf.Min(1f, m_elapsedTime / kAniTime_Move);
            root.localPosition = Vector3.Lerp(m_pos_from, Vector3.zero, t);
            if (t >= 1f) {
                SoundMgr.PlaySound(SOUND.UI, "ui_stage_open");

                m_state = STATE.ANIMATE_OPEN;
                m_elapsedTime = 0f;

                Transform effect = (Transform)Instantiate(SceneMap.Instance.prefab_effect_stage_clear);
                effect.parent = GUI_Map_Stages.Instance.transform;
                effect.localPosition = Vector3.zero;

                Vector3 pos = GUI_Map_Stages.Instance.GetStagePos(m_stage);
                Util.InitEffectPos(effect, pos);
            }
            break;
        case STATE.ANIMATE_OPEN:
            // Leaving this phase calls OnOpened, which clears GUI_Map_Stages.busy, and then asks
            // SceneMap to load the prepare frame.
            if (m_elapsedTime >= kAniTime_Open) {
                m_state = STATE.SHOW;
                m_elapsedTime = 0f;

                // call UI
                GUI_Map_Stages.Instance.OnOpened();

                SceneMap.Instance.Load_Prepare_Frame();
            }
            break;
        }

    }
}
