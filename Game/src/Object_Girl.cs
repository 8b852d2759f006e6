/*
 * Drives the girl character's bone animation as a state machine much like the boy's. Public calls
 * choose a clip and a state, and Update returns to Idle when a one-shot clip ends or chains the
 * failure clip. Clips switch to "LB" variants when ten or fewer bullets remain, checked at the
 * moment each clip starts.
 */
using UnityEngine;

public class Object_Girl : MonoBehaviour
{
	private enum STATE
	{
		IDLE,
		CHANGE,
		SHOOT_WAIT,
		SHOOTING,
		VICTORY,
		SURPRISE,
		FAIL_0,
		FAIL_1,
	}
	public SmoothMoves.BoneAnimation anim;

	private float m_elapsedTime = 0.0f;
	private STATE m_state = STATE.IDLE;

	/*
	 * シングルトンにする事で
	 * 各GUIから呼び出すことが可能になる
	 */
	private static Object_Girl ms_Instance = null;
	public static Object_Girl Instance 
	{
		get { return ms_Instance; }
	}

	void OnEnable()
	{
		ms_Instance = this;
	}

	void OnDisable()
	{
		ms_Instance = null;
	}



	public void Idle()
	{
		m_state = STATE.IDLE;
		m_elapsedTime = 0.0f;
		anim.Stop();

		// ball_big_remain
		bool big_ball = Information.Instance.game_bullet_remain <= 10;
		if (big_ball)
		{
			anim.Play("LB Default");
		}
		else
		{
			anim.Play("Default");
		}
	}

	public void Change()
	{
		m_state = STATE.CHANGE;
		m_elapsedTime = 0.0f;
		anim.Stop();

		// ball_big_remain
		bool big_ball = Information.Instance.game_bullet_remain <= 10;
		if (big_ball)
		{
			anim.Play("LB Change Girl");
		}
		else
		{
			anim.Play("Change Girl");
		}
	}

	public void Shoot()
	{
		// Shoot only arms SHOOT_WAIT; the throw clip starts on the next Update, because the
		// zero-second wait passes at once.
		m_state = STATE.SHOOT_WAIT;
		m_elapsedTime = 0.0f;
	}

	public void Victory()
	{
		m_state = STATE.VICTORY;
		m_elapsedTime = 0.0f;
		anim.Play("Success");
	}

	public void Fail()
	{
		m_state = STATE.FAIL_0;
		m_elapsedTime = 0.0f;
		anim.Play("Surprise");
	}

	public void Surprise()
	{
		m_state = STATE.SURPRISE;
		m_elapsedTime = 0.0f;
		anim.Play("Surprise");
	}


	void LateUpdate()
	{
		anim.transform.localPosition = SceneGame.Instance.preview.localPosition;
	}

	// update
	void Update()
	{
		switch (m_state)
		{
		case STATE.IDLE:
			break;
		default:
			m_elapsedTime += Time.deltaTime;
			break;
		}

		switch (m_state)
		{
		case STATE.SHOOT_WAIT:
			if (m_elapsedTime >= 0.0f)
			{
				m_state = STATE.SHOOTING;
				m_elapsedTime = 0.0f;
				anim.Stop();

				// ball_big_remain
				bool big_ball = Information.Instance.game_bullet_remain <= 10;
				if (big_ball)
				{
					anim.Play("LB Throw");
				}
				else
				{
					anim.Play("Throw");
				}
			}
			break;
		case STATE.CHANGE:
		case STATE.SHOOTING:
		case STATE.SURPRISE:
			if (!anim.isPlaying)
			{
				Idle();
			}
			break;
		case STATE.FAIL_0:
			// Surprise plays first. When it stops, the state becomes FAIL_1 with the Fail clip,
			// and Update has no exit from FAIL_1.
			if (!anim.isPlaying)
			{
				m_state = STATE.FAIL_1;
				m_elapsedTime = 0.0f;
				anim.Play("Fail");
			}
			break;
		default:
			break;
		}
	}
}
