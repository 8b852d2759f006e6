/*
 * Drives the boy character's bone animation as a small state machine. Public calls such as Aim,
 * Shoot, Change, Idle, Victory, Fail and Surpise pick a clip and set the state. Update advances
 * the timer and, when a one-shot clip ends, returns to Idle or chains the failure clip. Each clip
 * choice has an "LB" variant, used when ten or fewer bullets remain. The static Instance is set
 * while the component is enabled and cleared when it is disabled.
 */
using UnityEngine;

public class Object_Boy : MonoBehaviour
{
	private enum STATE
	{
		IDLE,
		AIM_C,
		AIM_L,
		AIM_R,
		CHANGE,
		SHOOT,
		VICTORY,
		SURPRISE,
		FAIL_0,
		FAIL_1,
	}
	public SmoothMoves.BoneAnimation anim;

	private float m_elapsedTime = 0.0f;
	/// <summary>
	/// Defaults to IDLE, the first enum value.
	/// </summary>
	private STATE m_state;

	/*
	 * シングルトンにする事で
	 * 各GUIから呼び出すことが可能になる
	 */
	private static Object_Boy ms_Instance = null;
	public static Object_Boy Instance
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


	void LateUpdate()
	{
		// After Update, each frame copies the scene preview's local position onto the animation
		// transform.
		anim.transform.localPosition = SceneGame.Instance.preview.localPosition;
	}


	// update
	void Update()
	{
		// The timer does not advance while idle.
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
		case STATE.CHANGE:
		case STATE.SHOOT:
		case STATE.SURPRISE:
			// These one-shot states end when their clip stops, returning to the default pose
			// through Idle.
			if (!anim.isPlaying)
			{
				Idle();
			}
			break;
		// Failure plays Surprise first, then Failed once that clip finishes; FAIL_1 has no exit in
		// Update.
		case STATE.FAIL_0:
			if (!anim.isPlaying)
			{
				m_state = STATE.FAIL_1;
				m_elapsedTime = 0.0f;
				anim.Play("Failed");
			}
			break;
		default:
			break;
		}
	}

	public void Aim()
	{
		// Aiming is ignored while a throw is in progress, so the throw clip is not replaced.
		switch (m_state)
		{
		case STATE.SHOOT:
			return;
		default:
			break;
		}

		// ball_big_remain
		bool big_ball = Information.Instance.game_bullet_remain <= 10;

		// 正規化した現在方向を画像配置先の計算に使う
		Vector3 dir = Object_Starter.Instance.Dir;
		// Direction buckets: x below -0.5 is left, x above 0.5 is right, and anything else is
		// center. A clip restarts only when the bucket changes, so repeated Aim calls with a
		// steady direction leave the running clip alone.
		if (dir.x < -0.5f)
		{
			if (m_state != STATE.AIM_L)
			{
				m_state = STATE.AIM_L;
				m_elapsedTime = 0.0f;
				if (big_ball)
				{
					anim.Play("LB Ready L");
				}
				else
				{
					anim.Play("Ready L");
				}
			}
		}
		else if (dir.x > 0.5f)
		{
			if (m_state != STATE.AIM_R)
			{
				m_state = STATE.AIM_R;
				m_elapsedTime = 0.0f;
				if (big_ball)
				{
					anim.Play("LB Ready R");
				}
				else
				{
					anim.Play("Ready R");
				}
			}
		}
		else
		{
			if (m_state != STATE.AIM_C)
			{
				m_state = STATE.AIM_C;
				m_elapsedTime = 0.0f;
				if (big_ball)
				{
					anim.Play("LB Ready C");
				}
				else
				{
					anim.Play("Ready C");
				}
			}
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
			anim.Play("LB Change Boy");
		}
		else
		{
			anim.Play("Change Boy");
		}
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

	public void Shoot()
	{
		// A second Shoot during a throw is ignored. The state returns to IDLE only when the throw
		// clip ends in Update.
		if (m_state == STATE.SHOOT)
		{
			return;
		}
		m_state = STATE.SHOOT;
		m_elapsedTime = 0.0f;

		// ball_big_remain
		bool big_ball = Information.Instance.game_bullet_remain <= 10;

		// 正規化した現在方向を画像配置先の計算に使う
		Vector3 dir = Object_Starter.Instance.Dir;
		if (dir.x < -0.5f)
		{
			anim.Stop();
			if (big_ball)
			{
				anim.Play("LB Throw L");
			}
			else
			{
				anim.Play("Throw L");
			}
		}
		else if (dir.x > 0.5f)
		{
			anim.Stop();
			if (big_ball)
			{
				anim.Play("LB Throw R");
			}
			else
			{
				anim.Play("Throw R");
			}
		}
		else
		{
			anim.Stop();
			if (big_ball)
			{
				anim.Play("LB Throw C");
			}
			else
			{
				anim.Play("Throw C");
			}
		}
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

	public void Surpise()
	{
		m_state = STATE.SURPRISE;
		m_elapsedTime = 0.0f;
		anim.Play("Surprise");
	}
}
