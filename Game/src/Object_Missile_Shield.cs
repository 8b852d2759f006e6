/*
 * A shield projectile waits for its delay, then flies for 0.8 s along a quadratic Bezier curve
 * from the shield item button to a target ball. On arrival it calls SetShiled on that ball,
 * removes its trail effect and plays an explosion, and destroys itself 2 s later. The static count
 * tracks how many of these objects are currently enabled.
 */
using UnityEngine;

public class Object_Missile_Shield : MonoBehaviour
{
	/// <summary>
	/// Incremented in OnEnable and decremented in OnDisable, so it counts the enabled projectiles
	/// across all instances.
	/// </summary>
	public static int count = 0;

	private enum STATE
	{
		INIT,
		WAIT,
		FLY,
		EXPLODING
	}
	
	/// <summary>
	/// In INIT, Update only advances the timer; nothing happens until Play switches to WAIT.
	/// </summary>
	private STATE		m_state = STATE.INIT;
	private float		m_elapsedTime = 0.0f;
	private float		m_wait_time = 0.0f;

	Object_Ball			m_target;
	Vector3[]			m_pos = new Vector3[3];
	
	public ParticleSystem effect;
	public ParticleSystem explode;

	void OnEnable()
	{
		count ++;
	}

	void OnDisable()
	{
		count --;
	}

	// Update is called once per frame
	void Update()
	{
		m_elapsedTime += Time.deltaTime;
		
		switch (m_state)
		{
		case STATE.WAIT:
			if (m_elapsedTime > m_wait_time)
			{
				SoundMgr.PlaySound(SOUND.BGS_BULLET, "ball_spray");		// sound

				m_state = STATE.FLY;
				m_elapsedTime = 0.0f;
				effect.Play();
			}
			break;

		case STATE.FLY:
			{
				float phase = Mathf.Min(1.0f, m_elapsedTime / 0.8f);
				
				float tx = (1-phase)*(1-phase) * m_pos[0].x + 2*phase*(1-phase) * m_pos[1].x + phase*phase * m_pos[2].x;
				float ty = (1-phase)*(1-phase) * m_pos[0].y + 2*phase*(1-phase) * m_pos[1].y + phase*phase * m_pos[2].y;
				transform.localPosition = Util.ToEffectPos(new Vector3(tx, ty, 0.0f));
				
				if (phase >= 1.0f)
				{
					m_target.SetShiled();
					m_state = STATE.EXPLODING;
					m_elapsedTime = 0.0f;

					// Only the trail child is destroyed here; the explode particles keep playing
					// until the whole object is destroyed in EXPLODING.
					Destroy(effect.gameObject);
					explode.Play();
				}
			}
			break;

		case STATE.EXPLODING:
			if (m_elapsedTime > 2.0f)
			{
				Destroy(gameObject);
			}
			break;
			
		default:
			break;
		}
	}
	

	public void Play(Object_Ball _target, float _wait_time)
	{
		m_state = STATE.WAIT;
		m_elapsedTime = 0.0f;
		m_target = _target;
		m_wait_time = _wait_time;

		// If no bottom button carries the SHIELD item, m_pos[0] keeps its previous value, which
		// starts as zero.
		foreach (GUI_Game_Bottom_Button button in GUI_Game_Bottom_Frame.Instance.buttons)
		{
			if (button.item_id == Raldevex.E_ITEM.SHIELD)
			{
				m_pos[0] = button.transform.localPosition;
				break;
			}
		}
		
		// The control point lies 400 to 440 units left of the button, so the path bows sideways
		// before reaching the ball.
		m_pos[1] = m_pos[0] + new Vector3(Random.Range(-440, -400), Random.Range(-50, 50), 0.0f);
		m_pos[2] = _target.pos;

		transform.localPosition = m_pos[0];
	}
}
