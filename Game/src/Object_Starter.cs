/*
 * Controls the ball launcher. At Start it computes the bullet positions from the child bullet_way
 * transforms. Show_Guide draws the aiming guide as a row of dots, 30 units apart, along the aim
 * direction. The dots end near the first ball hit, at the top limit, or at the dot count limit,
 * and bounce off the side walls by recursing with a mirrored x direction.
 */
using UnityEngine;
using Raldevex;


public class Object_Starter : MonoBehaviour
{
	public GameObject		root;
	
	public Transform		guide_line1;
	private UISprite[]		m_guide_sprite1;

	public Transform[]		bullet_way;
	private Vector3[]			m_bullet_pos;
	public Vector3[]			bullet_pos
	{
		get { return m_bullet_pos; }
	}

	private static Object_Starter ms_Instance = null;
	public static Object_Starter Instance
	{
		get { return ms_Instance; }
	}
	
	private enum STATE
	{
		HIDE,
		WAIT,
		SHOOT,
	}
	
	/// <summary>
	/// Buffer filled by FindCollision; the scan loop stops at the first null entry.
	/// </summary>
	private Object_Ball[] m_collision_list = new Object_Ball[100];


	private Vector3		m_dir = Vector3.zero;
	public Vector3 Dir { get { return m_dir; } }

	void Start()
	{
		ms_Instance = this;
		
		Transform[] bullet_ways = bullet_way;
		m_bullet_pos = new Vector3[bullet_ways.Length];
		for (int i = 0; i < bullet_ways.Length; i++)
		{
			// Stored in the launcher's parent space: the launcher position plus each way point's
			// local offset.
			m_bullet_pos[i] = transform.localPosition + bullet_ways[i].localPosition;
		}
		
		// Must run before Hide, because Hide_Guide walks m_guide_sprite1.
		m_guide_sprite1 = guide_line1.GetComponentsInChildren<UISprite>();
		Hide();
	}

	public void Show()
	{
		root.SetActive(true);
		Hide_Guide();
	}
	public void Hide()
	{
		root.SetActive(false);
		Hide_Guide();
	}
	
	public bool Show_Guide(E_CELL color, Vector3 _dir)
	{
		// Returns false and leaves the guide unchanged while the ball list does not allow
		// shooting.
		if (Object_Ball_List.Instance.can_shoot == false) 
		{
			return false;
		}

		foreach (UISprite sprite in m_guide_sprite1)
		{
			Util.SetColor(sprite, color, false, true);
		}
		
		// A zero direction defaults to straight up.
		if (_dir == Vector3.zero)
		{
			m_dir = Vector3.up;
		}
		else
		{
			m_dir = _dir;
			m_dir.Normalize();
		}
		
		// A margin of 2 places the first dot 60 units from the launcher. The returned index is the
		// number of dots drawn across all bounces.
		int idx = _Show_Guide(transform.localPosition, m_dir, 0, 2.0f);

		for (int i = idx; i < m_guide_sprite1.Length; i++)
		{
			m_guide_sprite1[i].enabled = false;
		}
		
		return true;
	}



	private int _Show_Guide(Vector3 _pos_from, Vector3 _dir, int _sprite_index, float _margin)
	{
		Vector3 crsPos = _pos_from;
		float min_dist = float.MaxValue;
		bool no_ball_hit = true;
		// Tests balls along an 800-unit segment. The nearest hit ball that is not EMPTY becomes
		// the end point crsPos.
		Object_Ball_List.Instance.FindCollision(_pos_from, _pos_from + _dir * 800f, Config.ball_collision, m_collision_list);
		foreach (Object_Ball ball in m_collision_list)
		{
			if (ball == null) break;
			
			if (ball.color == E_CELL.EMPTY) continue;

			if (min_dist > (ball.pos - _pos_from).sqrMagnitude)
			{
				no_ball_hit = false;
				crsPos = ball.pos;
				min_dist = (ball.pos - _pos_from).sqrMagnitude;
			}
		}
		
		// With a ball hit, crsPos stays at that ball. Otherwise it becomes the point where the aim
		// line meets the side wall at ±Config.half_width that the x direction points toward.
		if (no_ball_hit == false)
		{
		}
		else if (_dir.x > 0)
		{
			float a, b, c;
			float a2 = 1;
			float b2 = 0;
			float c2 = -Config.half_width;
			Util.GetLineComponent(_pos_from, _pos_from + _dir, out a, out b, out c);
			float crsX, crsY;
			Util.GetCrossPoint(a, b, c, a2, b2, c2, out crsX, out crsY);
			crsPos.x = crsX;
			crsPos.y = crsY;
		}
		else
		{
			float a, b, c;
			float a2 = 1;
			float b2 = 0;
			float c2 = Config.half_width;
			Util.GetLineComponent(_pos_from, _pos_from + _dir, out a, out b, out c);
			float crsX, crsY;
			Util.GetCrossPoint(a, b, c, a2, b2, c2, out crsX, out crsY);
			crsPos.x = crsX;
			crsPos.y = crsY;
		}

		
		// Without the use_guide setting, the guide is capped at 7 dots in total.
		int count = Information.Instance.use_guide == true ? m_guide_sprite1.Length : 7;
		int i;
		bool success = false;
		for (i = 0; i + _sprite_index < count; i++)
		{
			// Dots are spaced 30 units apart, starting (i + margin) steps from the start point.
			Vector3 curPos = _pos_from + (i + _margin) * 30.0f * _dir;
			if (success)
			{
				break;
			}
			
			if (curPos.x < -Config.half_width || curPos.x > Config.half_width)
			{
				break;
			}
			
			// Stops once a dot would be 27.5 units or more above the ball list root.
			if (curPos.y - Object_Ball_List.Instance.root.localPosition.y >= 27.5f)
			{
				break;
			}

			if (no_ball_hit)
			{
				if (curPos.x < -Config.half_width)
				{
					break;
				}
				if (curPos.x > Config.half_width)
				{
					break;
				}
			}
			else  
			{
				// The first dot within 64 units of the hit ball is still drawn, and the loop then
				// ends on the next pass.
				if ((curPos - crsPos).sqrMagnitude < 64.0f * 64.0f)
				{
					success = true;
				}
			}

			m_guide_sprite1[i + _sprite_index].enabled = true;
			m_guide_sprite1[i + _sprite_index].transform.localPosition = curPos - transform.localPosition;
		}
		
		int ret = i + _sprite_index;

		// Bounce step, which needs at least two dots drawn in this segment. The wall point becomes
		// the new start and x is mirrored. The margin carries over the leftover part of a step: if
		// the x step is 15 and the wall is 6 beyond the last drawn dot, m = 1 − 6/15 = 0.6.
		if (success == false && no_ball_hit == true && i + _sprite_index < count && i > 1)
		{
			float dx = _pos_from.x + (i - 1 + _margin) * 30.0f * _dir.x;
			float dy = crsPos.x - dx;
			float pixel = 30.0f * _dir.x;

			_dir.x = -_dir.x;
			float m = Mathf.Max(0.0f, 1.0f - (dy) / pixel);
			ret = _Show_Guide(crsPos, _dir, i+_sprite_index, m);
		}

		return ret;
	}

	public void Hide_Guide()
	{
		for (int i = 0; i < m_guide_sprite1.Length; i++)
		{
			m_guide_sprite1[i].enabled = false;
		}
	}
}
