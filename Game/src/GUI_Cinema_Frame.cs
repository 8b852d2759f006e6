/*
 * Fades the cinema frame panel in and then starts the background sequence. The panel is made
 * transparent on enable and stays idle in INIT until Play is called. FADE_IN raises alpha over 1
 * s, then switches to the inert PLAY state and instantiates the first GUI_Cinema_BG from the
 * cinema scene's prefab under its BG panel.
 */
using UnityEngine;

public class GUI_Cinema_Frame : MonoBehaviour
{
    enum STATE
    {
        INIT,
        FADE_IN,
        PLAY,
    }

    public UIPanel root;

    STATE m_state = STATE.INIT;
    float m_elapsedTime;


    static GUI_Cinema_Frame ms_Instance = null;
    public static GUI_Cinema_Frame Instance { get { return ms_Instance; } }

    void OnEnable()
    {
        ms_Instance = this;
        root.alpha = 0.0f;
    }

    void OnDisable()
    {
        ms_Instance = null;
    }

    void Update ()
    {
	    switch (m_state)
        {
            case STATE.FADE_IN:
                {
                    // Time is added before the ratio here, so even the first frame shows a little
                    // alpha.
                    m_elapsedTime += Time.deltaTime;
                    float normal_t = Mathf.Min(1, m_elapsedTime / 1.0f);
                    root.alpha = normal_t;
                    if (normal_t >= 1.0f)
                    {
                        m_state = STATE.PLAY;
                        m_elapsedTime = 0;

                        Transform frame = Instantiate(SceneCinema.Instance.prefab_GUI_Cinema_BG) as Transform;
                        frame.parent = SceneCinema.Instance.Panel_BG;
                        frame.localScale = Vector3.one;
                    }
                }
                break;
            case STATE.PLAY:
                {
                }
                break;
        }
	}

    public void Play()
    {
        m_state = STATE.FADE_IN;
        m_elapsedTime = 0;
    }
}
