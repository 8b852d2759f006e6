/*
 * Full-screen loading overlay with fade timing. FadeIn and FadeOut activate the object and run one
 * Update at once, so alpha is set before the next render. Update ramps alpha over 0.5 s and then
 * calls Show, which holds it opaque, or Hide, which deactivates the object. is_show reports true
 * while the overlay is fading in or shown.
 */
using UnityEngine;

public class GUI_Common_Loading : MonoBehaviour
{
    enum STATE
    {
        FADE_IN,
        FADE_OUT,
        SHOW,
        HIDE,
    }

    public UIPanel root;

    float m_elapsedTime;
    STATE m_state = STATE.HIDE;


    static GUI_Common_Loading ms_Instance = null;
    public static GUI_Common_Loading Instance { get { return ms_Instance; } }
    public bool is_show
    {
        get
        {
            switch (m_state)
            {
                case STATE.FADE_IN:
                case STATE.SHOW:
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Registers itself even when the HIDE state deactivates it right away; with no OnDisable
    /// clearing it, Instance stays reachable while hidden, so FadeIn can be called later.
    /// </summary>
    void OnEnable()
    {
        ms_Instance = this;

        switch (m_state)
        {
            case STATE.HIDE:
                Hide();
                break;
        }
    }

    void Update ()
    {
	    switch (m_state)
        {
            case STATE.FADE_IN:
                {
                    // For example, at 0.25 s into a fade in, alpha is 0.5.
                    float normal_t = Mathf.Min(1, m_elapsedTime / 0.5f);
                    root.alpha = normal_t;

                    if (normal_t >= 1)
                        Show();
                }
                break;
            case STATE.FADE_OUT:
                {
                    float normal_t = Mathf.Min(1, m_elapsedTime / 0.5f);
                    root.alpha = 1 - normal_t;

                    if (normal_t >= 1)
                        Hide();
                }
                break;
        }

        // Only the fades advance the clock; Show and Hide reset it to 0.
        switch (m_state)
        {
            case STATE.FADE_IN:
            case STATE.FADE_OUT:
                m_elapsedTime += Time.deltaTime;
                break;
        }
	}

    public void Show()
    {
        m_state = STATE.SHOW;
        m_elapsedTime = 0;
        root.alpha = 1;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        m_state = STATE.HIDE;
        m_elapsedTime = 0;
        gameObject.SetActive(false);
    }

    public void FadeIn()
    {
        m_state = STATE.FADE_IN;
        m_elapsedTime = 0;
        gameObject.SetActive(true);
        Update();
    }

    public void FadeOut()
    {
        m_state = STATE.FADE_OUT;
        m_elapsedTime = 0;
        gameObject.SetActive(true);
        Update();
    }
}
