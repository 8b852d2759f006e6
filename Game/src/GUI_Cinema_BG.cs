/*
 * Plays one captioned background panel of the cinema sequence and then hands off to the next.
 * OnEnable fits the start and end positions to the screen shape and starts at FADE_IN. Update then
 * runs a timed state machine: fade in over 0.5 s, hold 1.5 s, slide from start to end over 3 s,
 * hold 2 s, then fade out over 0.5 s. At the end, or on a second tap, the object destroys itself.
 * It then either instantiates prefab_next under the cinema scene's BG panel, or fades the loading
 * screen in and moves the root to INTRO_LOAD.
 */
using Raldevex;
using UnityEngine;

public class GUI_Cinema_BG : MonoBehaviour
{
    /// <summary>
    /// Selects which pair of caption messages SetText_0 and SetText_1 show; any value other than 0,
    /// 1 or 2 gives ERR_UNKNOWN.
    /// </summary>
    public int index;
    public UIPanel root;
    public UILabel desc;
    public Transform prefab_next;

    enum STATE
    {
        INIT,
        WAIT,
        FADE_IN,
        MOVE_0,
        MOVE_1,
        MOVE_2,
        FADE_OUT,
        END,
    }

    STATE m_state;
    float m_elapsedTime;
    float m_waitTime;
    Vector3 m_pos_from;
    Vector3 m_pos_dest;
    /// <summary>
    /// Message currently shown in desc; both SetText methods compare against it, so the label is
    /// only rewritten when the message actually changes, even though SetText_1 is called on every
    /// frame late in MOVE_1.
    /// </summary>
    E_MESSAGE m_msg;


    static GUI_Cinema_BG ms_Instance = null;
    public static GUI_Cinema_BG Instance { get { return ms_Instance; } }

    void OnEnable()
    {
        Util.UpdateFonts(this);

        ms_Instance = this;
        root.alpha = 0.0f;

        // Aspect ratio; the picture is laid out for a 960-high screen, so width is the visible
        // width in those units. Example: 1080x1920 gives aspect 0.5625 and width 540.
        float aspect = (float)Screen.width / (float)Screen.height;
        float width = (float)Screen.width * 960.0f / (float)Screen.height;
        // At or wider than 2:3, the start is shifted by half the width difference; for 1440x1920,
        // width is 720, so from x = -40 and dest x = -600. Narrower screens slide from 0 to -640.
        if (aspect >= 0.6666667f)
        {
            m_pos_from = new Vector3(0.5f * (640.0f - width), 0, 0);
            m_pos_dest = new Vector3(-640.0f - (0.5f * (640.0f - width)), 0, 0);
        }
        else
        {
            m_pos_from = Vector3.zero;
            m_pos_dest = new Vector3(-640.0f, 0, 0);
        }
        root.transform.localPosition = m_pos_from;

        Play(0.5f);
    }

    void OnDisable()
    {
        // Clear only if still ours: a chained panel is instantiated in the same frame this one is
        // destroyed, so its OnEnable has already replaced ms_Instance by the time this deferred
        // OnDisable runs.
        if (ms_Instance == this) ms_Instance = null;
    }

	void Update()
    {
        float normal_t = 0;
        bool touch = false;

        // Mobile counts any touch that began this frame; other platforms use the left mouse button
        // press.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:

                for (int i = 0; i < Input.touchCount; ++i)
                {
                    Touch touchEvent = Input.GetTouch(i);
                    switch (touchEvent.phase)
                    {
                        case TouchPhase.Began:
                            touch = true;
                            break;
                    }
                }

                break;
            default:

                touch = Input.GetMouseButtonDown(0);
                break;
        }

        if (touch)
        {
            // Taps are handled before the timed switch below, so a tap that jumps to MOVE_2 is
            // also checked by MOVE_2's timer in the same frame.
            switch (m_state)
            {
                // A second tap, while the final pose is held, ends the panel now in the same way
                // FADE_OUT does, without the fade.
                case STATE.MOVE_2:
                    m_state = STATE.END;
                    m_elapsedTime = 0;

                    // Destroy is deferred to the end of the frame, so the hand-off below still
                    // runs.
                    Destroy(gameObject);

                    if (prefab_next != null)
                    {
                        Transform next = Instantiate(prefab_next) as Transform;
                        next.parent = SceneCinema.Instance.Panel_BG;
                        next.localScale = Vector3.one;
                    }
                    else
                    {
                        GUI_Common_Loading.Instance.FadeIn();
                        Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
                    }
                    break;
                default:
                    // Any other state, including the fades, snaps to the final pose: end position,
                    // full alpha and second caption. MOVE_2 then restarts its 2 s hold.
                    m_state = STATE.MOVE_2;
                    m_elapsedTime = 0;
                    root.transform.localPosition = m_pos_dest;
                    root.alpha = 1.0f;
                    SetText_1();
                    break;
            }
        }

        switch (m_state)
        {
            case STATE.WAIT:
                {
                    if (m_elapsedTime >= m_waitTime)
                    {
                        m_state = STATE.FADE_IN;
                        m_elapsedTime = 0;
                    }
                }
                break;
            case STATE.FADE_IN:
                {
                    // Clamped, so the exact 1.0 test below is reached; at 0.25 s alpha is 0.5.
                    normal_t = Mathf.Min(m_elapsedTime / 0.5f, 1.0f);
                    root.alpha = normal_t;
                    if (normal_t == 1.0f)
                    {
                        m_state = STATE.MOVE_0;
                        m_elapsedTime = 0;
                    }
                }
                break;
            case STATE.MOVE_0:
                {
                    // wait 1.5sec
                    if (m_elapsedTime >= 1.5f)
                    {
                        m_state = STATE.MOVE_1;
                        m_elapsedTime = 0;
                    }
                }
                break;
            case STATE.MOVE_1:
                {
                    normal_t = Mathf.Min(m_elapsedTime / 3.0f, 1.0f);
                    root.transform.localPosition = Vector3.Lerp(m_pos_from, m_pos_dest, normal_t);
                    if (normal_t == 1.0f)
                    {
                        m_state = STATE.MOVE_2;
                        m_elapsedTime = 0;
                    }
                    else
                    {
                        // Past 80 % of the slide, which is after 2.4 s, the second caption
                        // replaces the first.
                        if (normal_t > 0.8f)
                            SetText_1();
                    }
                }
                break;
            case STATE.MOVE_2:
                {
                    if (m_elapsedTime >= 2.0f)
                    {
                        m_state = STATE.FADE_OUT;
                        m_elapsedTime = 0;
                    }
                }
                break;
            case STATE.FADE_OUT:
                {
                    normal_t = Mathf.Min(m_elapsedTime / 0.5f, 1.0f);
                    root.alpha = 1.0f - normal_t;
                    if (normal_t == 1.0f)
                    {
                        m_state = STATE.END;
                        m_elapsedTime = 0;

                        Destroy(gameObject);

                        if (prefab_next != null)
                        {
                            Transform next = Instantiate(prefab_next) as Transform;
                            next.parent = SceneCinema.Instance.Panel_BG;
                            next.localScale = Vector3.one;
                        }
                        else
                        {
                            GUI_Common_Loading.Instance.FadeIn();
                            Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
                        }
                    }
                }
                break;
        }

        // Time is added after the state checks, so every state sees an elapsed time of 0 on its
        // first frame.
        m_elapsedTime += Time.deltaTime;
    }

    /// <summary>
    /// Restarts at FADE_IN with the first caption; OnEnable calls it, so each new panel begins
    /// fading in as soon as it is enabled.
    /// </summary>
    public void Play(float _wait_time)
    {
        m_state = STATE.FADE_IN;
        m_elapsedTime = 0;
        m_waitTime = _wait_time;
        SetText_0();
    }

    void SetText_0()
    {
        E_MESSAGE msg = E_MESSAGE.ERR_UNKNOWN;

        switch (index)
        {
            case 0: msg = E_MESSAGE.UI_CINEMA_00; break;
            case 1: msg = E_MESSAGE.UI_CINEMA_10; break;
            case 2: msg = E_MESSAGE.UI_CINEMA_20; break;
        }

        if (m_msg != msg)
        {
            m_msg = msg;
            desc.text = Util.GetString(msg);
        }
    }

    void SetText_1()
    {
        E_MESSAGE msg = E_MESSAGE.ERR_UNKNOWN;

        switch (index)
        {
            case 0: msg = E_MESSAGE.UI_CINEMA_01; break;
            case 1: msg = E_MESSAGE.UI_CINEMA_11; break;
            case 2: msg = E_MESSAGE.UI_CINEMA_21; break;
        }

        if (m_msg != msg)
        {
            m_msg = msg;
            desc.text = Util.GetString(msg);
        }
    }
}
