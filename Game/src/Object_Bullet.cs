/*
 * Animates one pooled bullet through three kinds of life. First come staged moves between the
 * launcher slots in Object_Starter.bullet_pos. Next is a fired flight that reflects off the side
 * walls and attaches to, or detonates against, balls in Object_Ball_List. Last is a spray mode
 * that launches leftover bullets upward to burst into score. SetState resets the timer and does
 * each state's entry work; Update advances the timer and drives the current state, often moving on
 * to the next one. Bullets leave play through Hide followed by Root.PushBullet.
 */
using System.Collections.Generic;
using UnityEngine;

public class Object_Bullet : MonoBehaviour
{
	public enum STATE
	{
		INIT,
		HIDE,

		APPEAR_START_DELAY,
		APPEAR_START_0,
		APPEAR_START_1,
		APPEAR_WAIT,

		PREPARE_START_DELAY,
		PREPARE_START_0,
		PREPARE_START_1,
		PREPARE_WAIT,

		REPLACE_TO_0,
		REPLACE_TO_1,

		FLY_WAIT,
		FLYING,

		SPRAY_WAIT,
		SPRAY_FLY,
		SPRAY_EXPLODE,
	}

	public UISprite sprite;

	private STATE m_state;
	private float m_elapsedTime;
	/// <summary>
	/// The flight direction is taken from the launcher at Shoot; only its x component is flipped on
	/// wall hits.
	/// </summary>
	private Vector3 m_dir = Vector3.up;
	private Vector3 m_pos = Vector3.zero;
	/// <summary>
	/// Position at the previous frame; together with m_pos it forms the swept segment used for wall
	/// interpolation and collision queries.
	/// </summary>
	private Vector3 m_past_pos = Vector3.zero;
	private const float init_acc = -2000.0f;

	// プールできるように
	public STATE State { get { return m_state; } }
	public Raldevex.E_CELL color { get; set; }
	public Vector3 Dir { get { return m_dir; } }

	// スプレーの状態用
	private int m_score;
	private float m_drop_wait;
	private float m_drop_vx;
	private float m_drop_vy;

	// 当たり判定で使う
	private Object_Ball[] m_collision_list = new Object_Ball[32];

	/*
	 * 初期色を反映させる
	 * PopBullets()で描画前にBulletのcolorを設定するので
	 * 後で色を変えたい場合は、このメソッドで色を変える
	 */
	public void InitColor(Raldevex.E_CELL _clr)
	{
		color = _clr;
		Util.SetColor(sprite, _clr);
		// Resizes the sprite to the atlas frame's native size when the color lookup found a frame.
		if (sprite.GetAtlasSprite() != null)
		{
			sprite.width = sprite.GetAtlasSprite().width;
			sprite.height = sprite.GetAtlasSprite().height;
		}
	}

	/// <summary>
	/// Switching to SPRAY_EXPLODE awards m_score at once. If the bullet is already in that state,
	/// SetState returns early, so the new score is stored but not awarded.
	/// </summary>
	public void Explode(int _score)
	{
		m_score = _score;
		SetState(STATE.SPRAY_EXPLODE);
	}

	public void Hide()
	{
		SetState(STATE.HIDE);
	}

	// 発射
	public bool Shoot()
	{
		// Snapshots the launcher's direction and position, so later aiming does not affect a
		// bullet in flight.
		m_dir = Object_Starter.Instance.Dir;
		m_pos = Object_Starter.Instance.transform.localPosition;
		m_past_pos = m_pos;
		SetState(STATE.FLY_WAIT);
		return true;
	}

	public void Spray(Raldevex.E_CELL _color, float wait, int score)
	{
		color = _color;
		m_drop_wait = wait;
		m_score = score;
		// Sets a random sideways speed of 0 to 500 and an upward speed of 1300 to 1600 per second.
		m_drop_vx = Random.Range(0.0f, 500.0f);
		m_drop_vy = Random.Range(1300.0f, 1600.0f);
		SetState(STATE.SPRAY_WAIT);
	}

	public void SetState(STATE to)
	{
		// Re-entering the current state does nothing: the timer is not reset and the entry actions
		// do not repeat.
		if (m_state == to)
		{
			return;
		}
		m_elapsedTime = 0.0f;
		m_state = to;

		switch (to)
		{
		case STATE.HIDE:
			sprite.enabled = false;
			break;

		case STATE.APPEAR_START_DELAY:
			sprite.enabled = false;
			break ;
		case STATE.APPEAR_START_0:
			sprite.enabled = true;
			transform.localPosition = Object_Starter.Instance.bullet_pos[0];
			break;
		case STATE.APPEAR_START_1:
			sprite.enabled = true;
			transform.localPosition = Object_Starter.Instance.bullet_pos[0];
			break ;
		case STATE.APPEAR_WAIT:
			sprite.enabled = true;
			transform.localPosition = Object_Starter.Instance.bullet_pos[1];
			break;

		case STATE.PREPARE_START_DELAY:
			break ;
		case STATE.PREPARE_START_0:
			sprite.enabled = true;
			transform.localPosition = Object_Starter.Instance.bullet_pos[1];
			break;
		case STATE.PREPARE_START_1:
			sprite.enabled = true;
			transform.localPosition = Object_Starter.Instance.bullet_pos[1];
			break;
		case STATE.PREPARE_WAIT:
			sprite.enabled = true;
			transform.localPosition = Object_Starter.Instance.bullet_pos[3];
			break;

		case STATE.FLYING:
			sprite.enabled = true;
			break;

		case STATE.SPRAY_WAIT:
			// Spray bullets start from the bottom frame's spray point; the sprite is not enabled
			// here.
			transform.localPosition = GUI_Game_Bottom_Frame.Instance.spray_pos.localPosition;
			break ;
		case STATE.SPRAY_FLY:
			break ;
		case STATE.SPRAY_EXPLODE:
			sprite.enabled = false;
			// Awards the score, spawns a floating score number and plays a bubble-pop effect at
			// the burst point, once per entry into this state.
			SceneGame.Instance.Score(transform.localPosition, m_score);

			Root.Instance.CreateScore(transform.localPosition, m_score);
			SceneGame.Instance.UpdateScoreUI();

			// パーティクル再生
			Root.Instance.PopBubblePop().Play(transform.localPosition);
			break;
		}
	}


	void LateUpdate()
	{
		// Each frame, the sprite child is moved to the preview offset whenever a SceneGame exists.
		if (SceneGame.Instance != null)
		{
			sprite.transform.localPosition = SceneGame.Instance.preview.localPosition;
		}
	}

	// update
	void Update()
	{
		m_elapsedTime += Time.deltaTime;

		switch (m_state)
		{
		case STATE.HIDE:
			break;

		case STATE.APPEAR_START_DELAY:
			// The delay checks compare against 0, so each delay state lasts exactly one frame.
			if (m_elapsedTime >= 0.0f)
			{
				SetState(STATE.APPEAR_START_0);
			}
			break;
		case STATE.APPEAR_START_0:
			if (m_elapsedTime >= Config.bullet_time_appear_1)
			{
				SetState(STATE.APPEAR_START_1);
			}
			break;
		case STATE.APPEAR_START_1:
			float time_appear = Config.bullet_time_appear_2;
			if (m_elapsedTime < time_appear)
			{
				// Slides linearly from slot 0 to slot 1; when time runs out, APPEAR_WAIT snaps the
				// bullet to slot 1 exactly.
				float t_appear = m_elapsedTime / time_appear;
				transform.localPosition = Vector3.Lerp(Object_Starter.Instance.bullet_pos[0], Object_Starter.Instance.bullet_pos[1], t_appear);
			}
			else
			{
				SetState(STATE.APPEAR_WAIT);
			}
			break;

		case STATE.PREPARE_START_DELAY:
			if (m_elapsedTime >= 0.0f)
			{
				SetState(STATE.PREPARE_START_0);
			}
			break;
		case STATE.PREPARE_START_0:
			if (m_elapsedTime >= Config.bullet_time_prepare_1)
			{
				SetState(STATE.PREPARE_START_1);
			}
			break;
		case STATE.PREPARE_START_1:
			float time_prepare = Config.bullet_time_prepare_2;
			if (m_elapsedTime < time_prepare)
			{
				float t_prepare = m_elapsedTime / time_prepare;
				Vector3 s_prepare = Object_Starter.Instance.bullet_pos[1];
				Vector3 c_prepare = Object_Starter.Instance.bullet_pos[2];
				Vector3 e_prepare = Object_Starter.Instance.bullet_pos[3];
				// Follows a quadratic Bezier from slot 1, through control slot 2, to slot 3. At t
				// = 0.5 the point is 0.25·s + 0.5·c + 0.25·e.
				float x_prepare = (1.0f - t_prepare) * (1.0f - t_prepare) * s_prepare.x + 2.0f * t_prepare * (1.0f - t_prepare) * c_prepare.x + t_prepare * t_prepare * e_prepare.x;
				float y_prepare = (1.0f - t_prepare) * (1.0f - t_prepare) * s_prepare.y + 2.0f * t_prepare * (1.0f - t_prepare) * c_prepare.y + t_prepare * t_prepare * e_prepare.y;
				transform.localPosition = new Vector3(x_prepare, y_prepare, 0.0f);
			}
			else
			{
				SetState(STATE.PREPARE_WAIT);
			}
			break ;

		// REPLACE_TO_0 runs the same curve backward, from slot 3 to slot 1, and settles in
		// APPEAR_WAIT. REPLACE_TO_1 runs from slot 1 to slot 3 and settles in PREPARE_WAIT.
		case STATE.REPLACE_TO_0:
			float time_to0 = Config.bullet_time_replace;
			if (m_elapsedTime < time_to0)
			{
				float t_to0 = m_elapsedTime / time_to0;
				Vector3 s_to0 = Object_Starter.Instance.bullet_pos[3];
				Vector3 c_to0 = Object_Starter.Instance.bullet_pos[2];
				Vector3 e_to0 = Object_Starter.Instance.bullet_pos[1];
				float x_to0 = (1.0f - t_to0) * (1.0f - t_to0) * s_to0.x + 2.0f * t_to0 * (1.0f - t_to0) * c_to0.x + t_to0 * t_to0 * e_to0.x;
				float y_to0 = (1.0f - t_to0) * (1.0f - t_to0) * s_to0.y + 2.0f * t_to0 * (1.0f - t_to0) * c_to0.y + t_to0 * t_to0 * e_to0.y;
				transform.localPosition = new Vector3(x_to0, y_to0, 0.0f);
			}
			else
			{
				SetState(STATE.APPEAR_WAIT);
			}
			break;
		case STATE.REPLACE_TO_1:
			float time_to1 = Config.bullet_time_replace;
			if (m_elapsedTime < time_to1)
			{
				float t_to1 = m_elapsedTime / time_to1;
				Vector3 s_to1 = Object_Starter.Instance.bullet_pos[1];
				Vector3 c_to1 = Object_Starter.Instance.bullet_pos[2];
				Vector3 e_to1 = Object_Starter.Instance.bullet_pos[3];
				float x_to1 = (1.0f - t_to1) * (1.0f - t_to1) * s_to1.x + 2.0f * t_to1 * (1.0f - t_to1) * c_to1.x + t_to1 * t_to1 * e_to1.x;
				float y_to1 = (1.0f - t_to1) * (1.0f - t_to1) * s_to1.y + 2.0f * t_to1 * (1.0f - t_to1) * c_to1.y + t_to1 * t_to1 * e_to1.y;
				transform.localPosition = new Vector3(x_to1, y_to1, 0.0f);
			}
			else
			{
				SetState(STATE.PREPARE_WAIT);
			}
			break ;

		case STATE.FLY_WAIT:
			if (m_elapsedTime > Config.bullet_time_shoot_delay)
			{
				SetState(STATE.FLYING);
			}
			break;

		case STATE.FLYING:
			m_past_pos = m_pos;
			// Moves at Config.ball_speed_2 along m_dir, scaled by frame time.
			m_pos += Config.ball_speed_2 * m_dir * Time.deltaTime;

			const float wall_x = Config.half_width;
			if (m_pos.x < -wall_x)
			{
				// On crossing a wall, k is the fraction of this frame's step taken before the
				// crossing; y is interpolated by k and x is pinned to the wall. Example: with the
				// wall at W, a previous x of W-10 and a new x of W+30 give k = 0.25, so y is a
				// quarter of the way along the step.
				float k = Mathf.Abs((-wall_x - m_past_pos.x) / (m_pos.x - m_past_pos.x));
				m_dir.x = -m_dir.x;
				m_pos.x = -wall_x;
				m_pos.y = (1.0f - k) * m_past_pos.y + k * m_pos.y;
			}
			else if (m_pos.x > wall_x)
			{
				float k = Mathf.Abs((wall_x - m_past_pos.x) / (m_pos.x - m_past_pos.x));
				m_dir.x = -m_dir.x;
				m_pos.x = wall_x;
				m_pos.y = (1.0f - k) * m_past_pos.y + k * m_pos.y;
			}

			transform.localPosition = m_pos;

			Object_Ball target = null;
			bool explode = false;
			// Collisions are tested along the swept segment from the previous position to the
			// current one, using radius Config.ball_collision.
			Object_Ball_List.Instance.FindCollision(m_past_pos, m_pos, Config.ball_collision, m_collision_list);
			foreach (var it in m_collision_list)
			{
				if (it == null)
				{
					break ;
				}
				// Each bomb touched bursts and is removed from the ball map by key. The board-wide
				// checks below run once, after all of them.
				if (it.color == Raldevex.E_CELL.BOMB)
				{
					explode = true;
					it.Explode();
					Object_Ball_List.Instance.Balls.Remove(it.key);
				}
			}
			if (explode)
			{
				SoundMgr.PlaySound(SOUND.BGS_BULLET, "ball_explode");
				Object_Ball_List.Instance.CheckHanging();
				Object_Ball_List.Instance.UpdateColorCount();
				SceneGame.Instance.UpdateBullets(false);
			}

			int candidate_row;
			int candidate_col;
			Object_Ball collision = null;
			// The same hit list decides whether the bullet attaches: candidate_row and
			// candidate_col give the chosen grid cell, and collision is the ball struck, if any.
			var collision_type = Object_Ball_List.Instance.FindAttachPos(m_collision_list, m_past_pos, m_pos, out collision, out candidate_row, out candidate_col);
			switch (collision_type)
			{
			case COLLISION.ATTACH:
				// On a successful attach, the bullet is retired and the new ball bounces relative
				// to the struck ball, or relative to its own cell when no ball was reported. A
				// null target only logs, and the bullet stays in FLYING.
				target = Object_Ball_List.Instance.Attach(color, candidate_row, candidate_col);
				if (target != null)
				{
					Hide();
					Root.Instance.PushBullet(this);
					if (collision != null)
					{
						Object_Ball_List.Instance.Bounce(target, collision.row, collision.col);
					}
					else
						{
						Object_Ball_List.Instance.Bounce(target, candidate_row, candidate_col);
					}
				}
				else
				{
					Debug.Log(string.Format("attach failed 1: ({0},{1})", candidate_row, candidate_col));
				}
				break;
			// The bullet is retired and the ball list is told to wait 0.5 s for the explosion.
			case COLLISION.EXPLODE:
				Hide();
				Root.Instance.PushBullet(this);
				Object_Ball_List.Instance.WaitExplosion(0.5f);
				break;
			}

			// 効果音
			if (target != null)
				{
				SoundMgr.PlaySound(SOUND.BGS_1, "ball_attach");
				}
			break;
		case STATE.SPRAY_WAIT:
			// Each spray bullet launches only after its own m_drop_wait has passed.
			if (m_elapsedTime > m_drop_wait)
			{
				SoundMgr.PlaySound(SOUND.BGS_BULLET, "ball_spray");

                // 残装弾数を減らす
                Information.Instance.game_bullet_remain--;
                GUI_Game_Bottom_Frame.Instance.UpdateData();

                // 画面復帰
                InitColor(color);
				SetState(STATE.SPRAY_FLY);
                
            }
			break ;
		case STATE.SPRAY_FLY:
			float dx = m_drop_vx * Time.deltaTime;
			float dy = m_drop_vy * Time.deltaTime;
			// The horizontal bounce forces the velocity toward the inside whenever the next step
			// would cross a side; the position itself is not clamped.
			if (transform.localPosition.x + dx < -Config.half_width)
			{
				m_drop_vx = Mathf.Abs(m_drop_vx);
			}
			else if (transform.localPosition.x + dx > Config.half_width)
			{
				m_drop_vx = -Mathf.Abs(m_drop_vx);
			}
			transform.localPosition += new Vector3(dx, dy, 0.0f);
			// Gravity is -2000 per second squared, with fall speed capped at 800. The burst
			// happens at the apex, when vy first turns negative. Example: a launch at 1500 peaks
			// after 0.75 s.
			m_drop_vy = Mathf.Max(-800.0f, m_drop_vy + init_acc * Time.deltaTime);
			if (m_drop_vy < 0.0f)
			{
				// spray_count drops by one at each spray bullet's burst.
				SceneGame.Instance.spray_count--;
				SetState(STATE.SPRAY_EXPLODE);
			}
			break;
		case STATE.SPRAY_EXPLODE:
			// Half a second after bursting, the hidden bullet returns to the pool.
			if (m_elapsedTime > 0.5f)
			{
				Hide();
				Root.Instance.PushBullet(this);
			}
			break ;
		}
	}
}
