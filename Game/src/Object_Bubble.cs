/*
 * Moves a bubble on a ballistic arc with a randomized launch speed. The bubble is destroyed about
 * a second after it falls below a randomized height.
 */
using UnityEngine;

public class Object_Bubble : MonoBehaviour
{
	private enum STATE
	{
		INIT,
		FLY,
		EXPLODING,
	}
	private const float init_velo_x = -10.0f;
	private const float init_velo_y = 140.0f;
	private const float init_acc = -200.0f;

	public int score;
	public float velo_x;
	public float velo_y;
	public float explo_y;

	private STATE m_State;
	private float m_elapsedTime;

	// start
	void Start()
	{
		// The launch speed is randomized: x lies in [-30, 10] and y in [120, 160].
		velo_x = init_velo_x + Random.Range(-20.0f, 20.0f);
		velo_y = init_velo_y + Random.Range(-20.0f, 20.0f);
		explo_y = Random.Range(-20.0f, 10.0f);
		m_State = STATE.FLY;
		m_elapsedTime = 0.0f;
	}

	// update
	void Update()
	{
		switch (m_State)
		{
		case STATE.FLY:
			float dx = velo_x * Time.deltaTime;
			float dy = velo_y * Time.deltaTime;
			transform.localPosition += new Vector3(dx, dy, 0.0f);
			// Gravity is -200 per second squared, with fall speed capped at 280. Starting from
			// 140, the bubble peaks after 0.7 s.
			velo_y = Mathf.Max(-280.0f, velo_y + init_acc * Time.deltaTime);
			if (velo_y < 0)
			{
				if (transform.position.y < explo_y)
				{
					m_State = STATE.EXPLODING;
					m_elapsedTime = 0.0f;
				}
			}
			break;
		case STATE.EXPLODING:
			if (m_elapsedTime > 1.0f)
			{
				DestroyObject(gameObject);
			}
			break;
		}

		// 経過計算
		m_elapsedTime += Time.deltaTime;
	}

}
