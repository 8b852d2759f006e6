/*
 * A missile block flies from just below the top frame to a target ball slot. When it lands it
 * attaches its color to the ball list at that row and column, then destroys itself.
 */
using UnityEngine;
using Raldevex;

public class Object_Missile_Block : MonoBehaviour
{
	public UISprite		sprite;
	private float			m_elapsedTime = 0.0f;
	
	private E_CELL			m_color;
	private int				m_row;
	private int				m_col;
	private Vector3[]		m_pos = new Vector3[3];
	private float			m_timeout = 1.0f;

	
	public void Play(E_CELL _color, int _row, int _col)
	{
		Vector3 pos = Object_Ball_List.Instance.GetBallPos(_row, _col);
		
		// EMPTY is used as "any color" and resolved here to a random ball color.
		if (_color == E_CELL.EMPTY)
		{
			m_color = Object_Ball_List.Instance.GetRandomColor();
		}
		else
		{
			m_color = _color;
		}
		m_row = _row;
		m_col = _col;

		m_elapsedTime = 0.0f;
		m_pos[0] = new Vector3(0.0f, GUI_Game_Top_Frame.Instance.transform.localPosition.y - 30.0f, 0.0f);
		// The curve's control point is 600 units below the target and shifted up to 300 units
		// sideways, so each block arcs differently.
		m_pos[1] = pos + new Vector3(Random.Range(-300, 300), -600.0f, 0.0f);
		m_pos[2] = pos;

		// The flight time falls between 0.7 and 1.2 seconds, which staggers the landings of blocks
		// launched together.
		m_timeout = 1.2f + Random.Range(-0.5f, 0.0f);

		transform.localPosition = m_pos[0];

		Util.SetColor(sprite, m_color);
	}
	
	void Update()
	{
		m_elapsedTime += Time.deltaTime;
		
		// Waits 0.1 s, then runs a quadratic Bezier over the flight limit from the top frame through a
		// random control point below the target to the ball slot.
		float phase = Mathf.Min(1.0f, Mathf.Max(0.0f, m_elapsedTime - 0.1f) / m_timeout);
		
		float tx = (1-phase)*(1-phase) * m_pos[0].x + 2*phase*(1-phase) * m_pos[1].x + phase*phase * m_pos[2].x;
		float ty = (1-phase)*(1-phase) * m_pos[0].y + 2*phase*(1-phase) * m_pos[1].y + phase*phase * m_pos[2].y;
		transform.localPosition = new Vector3(tx, ty, 0.0f);
		
		// Attach happens only once phase reaches 1, so the grid changes when the block arrives,
		// not when it is launched.
		if (phase >= 1.0f)
		{
			SoundMgr.PlaySound(SOUND.BGS_NPC, "ball_attach");		// sound
			Object_Ball_List.Instance.Attach(m_color, m_row, m_col);
			Destroy(gameObject);
		}
	}
}
