/*
 * Loading overlay driven by a four-state machine. FadeIn raises the panel alpha from 0 to 1 over
 * 0.5 seconds and settles in SHOW, while FadeOut lowers it and ends in HIDE, which deactivates the
 * object. is_show counts a fade-in as shown and a fade-out as not shown.
 */
using UnityEngine;

public class GUI_Common_Web_Loading : MonoBehaviour {
	private enum STATE {
		FADE_IN,
		FADE_OUT,
		SHOW,
		HIDE,
	}
	public Animation anim;
	public UIPanel	root;

	STATE			m_state	= STATE.HIDE;
	float			m_elapsedTime	= 0;

	public bool		is_show { get {
			switch (m_state) {
			case STATE.SHOW:
			case STATE.FADE_IN:
				return		true;
			default:
				return		false;
			}
	} }

	private static GUI_Common_Web_Loading		ms_Instance = null;
	public static GUI_Common_Web_Loading		Instance { get { return ms_Instance; } }

	void OnEnable() {
		ms_Instance	= this;

		// Enabling the object while in HIDE turns it straight off again, so Show, FadeIn and
		// FadeOut set m_state before SetActive(true).
		switch(m_state){
		case STATE.HIDE:
			Hide();		
			break;
		default:
			break;
		}
	}
	void Update() {
		switch (m_state) {

		case STATE.FADE_IN:
			{
				float	alpha = Mathf.Min(1, m_elapsedTime/ 0.5f);
				root.alpha	= alpha;
				if (alpha >= 1) {
					Show();
				}
			}
			break;

		case STATE.FADE_OUT:
			{
				float	alpha = Mathf.Min(1, m_elapsedTime/ 0.5f);
				root.alpha	= 1-alpha;
				if (alpha >= 1) {
					Hide();
				}
			}
			break;

		default:
			break;
		}

		// Time is added after alpha is computed, so the first frame of a fade uses 0; after 0.25 s
		// alpha is 0.5.
		switch(m_state) {
		case STATE.FADE_IN:
		case STATE.FADE_OUT:
			m_elapsedTime += Time.deltaTime;
			break;
		default:
			break;
		}
	}

	public void	Show() {
		m_state	= STATE.SHOW;
		m_elapsedTime	= 0;
		root.alpha	= 1;

		gameObject.SetActive(true);
		anim.Play();

	}
	public void	Hide() {
		m_state	= STATE.HIDE;
		m_elapsedTime	= 0;

		gameObject.SetActive(false);
		anim.Stop();
	}
	public void	FadeIn() {
		m_state	= STATE.FADE_IN;
		m_elapsedTime	= 0;

		gameObject.SetActive(true);
		anim.Play();
		// Calling Update here sets alpha to 0 at once instead of on the next frame.
		Update();
	}
	public void	FadeOut() {
		m_state	= STATE.FADE_OUT;
		m_elapsedTime	= 0;

		gameObject.SetActive(true);
		Update();
	}
}
