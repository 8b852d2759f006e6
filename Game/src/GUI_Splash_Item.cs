/*
 * One splash image: Play starts a 0.4 s fade in, a 0.5 s hold and a 0.4 s fade out, timed from
 * frame deltas. At the end the item hides itself and calls frame.Next.
 */
using UnityEngine;

public class GUI_Splash_Item : MonoBehaviour
{
	public GUI_Splash_Frame frame;
	public UIPanel root;

	enum STATE
	{
		HIDE,
		FADE_IN,
		FADE_WAIT,
		FADE_OUT,
	}

	STATE m_state;
	float m_elapsedTime;

	void Init()
	{
		// Scales up only on screens taller than 3:2. A 1080x2340 screen gives 2.1667 / 1.5 ≈ 1.44,
		// while a 3:2 or wider screen keeps the current scale.
		float fRatio = (float)Screen.height / (float)Screen.width;
		float fWidthRatio = fRatio / 1.5f;

		if (fWidthRatio > 1f)
		{
			root.transform.localScale = new Vector3(fWidthRatio, fWidthRatio, 1f);
		}
	}

	void Update()
	{
		m_elapsedTime += Time.deltaTime;

		switch (m_state)
		{
			case STATE.FADE_IN:
				{
					float fT = Mathf.Min(1f, m_elapsedTime / 0.4f);
					root.alpha = fT;
					if (fT >= 1f)
					{
						m_state = STATE.FADE_WAIT;
						m_elapsedTime = 0f;
					}
				}
				break;

			case STATE.FADE_WAIT:
				{
					float fT = Mathf.Min(1f, m_elapsedTime / 0.5f);
					if (fT >= 1f)
					{
						m_state = STATE.FADE_OUT;
						m_elapsedTime = 0f;
					}
				}
			break;

			case STATE.FADE_OUT:
				{
					float fT = Mathf.Min(1f, m_elapsedTime / 0.4f);
					root.alpha = 1f - fT;
					if (fT >= 1f)
					{
						Hide();
						frame.Next();
					}
				}
			break;
		}
	}

	public void Play()
	{
		m_state = STATE.FADE_IN;
		m_elapsedTime = 0f;
		root.enabled = true;
		Init();
	}

	public void Hide()
	{
		m_state = STATE.HIDE;
		m_elapsedTime = 0f;
		root.alpha = 0f;
	}
}
