/*
 * Flies the banana sprite along a quadratic curve from its start to its destination over 1.5 s,
 * growing from scale 1 to the target scale. 0.1 s after landing it plays a sound, clears the map
 * action and game counters, and starts game loading. The done flag makes that part run once. Play
 * must run first to set the control points.
 */
using UnityEngine;

public class GUI_Map_Banana : MonoBehaviour
{
	public UISprite 		banana;

	private float			m_elapsedTime;
	private float			m_waitTime;
	private bool			m_is_done;

	private float			m_scale = 1f;
	private Vector3[]		m_pos = new Vector3[3];

	// Update is called once per frame
	void Update() {
		m_elapsedTime += Time.deltaTime;

		float per_time = m_elapsedTime/1.5f;
		if( per_time < 1f ) {
			// At per_time 0.5 the weights are 0.25, 0.5 and 0.25. A flight from (0,0) through
			// (300,100) to (100,0) is at (175,50) halfway.
			float new_x = (1f-per_time)*(1f-per_time)*m_pos[0].x + 2f*per_time*(1f-per_time)*m_pos[1].x + per_time*per_time*m_pos[2].x;
			float new_y = (1f-per_time)*(1f-per_time)*m_pos[0].y + 2f*per_time*(1f-per_time)*m_pos[1].y + per_time*per_time*m_pos[2].y;

			banana.transform.localPosition = new Vector3( new_x, new_y, 0f );
			banana.transform.localScale = (per_time*m_scale+(1f-per_time))*Vector3.one;
		}
		else {
			m_waitTime += Time.deltaTime;
			banana.transform.localPosition = m_pos[2];
			banana.transform.localScale = m_scale*Vector3.one;
			if( m_waitTime > 0.1f && !m_is_done ) {
				SoundMgr.PlaySound( SOUND.UI, "ui_use_banana" );
				m_is_done = true;
				
				Information.Instance.map_action = MAP_ACTION.NONE;
				Information.Instance.game_coin = 0;
				Information.Instance.game_score = 0;
				Information.Instance.game_stars = 0;
				
				GUI_Common_Loading.Instance.FadeIn();
				Root.Instance.SetState( ROOT_STATE.GAME_LOAD, 0.5f );
			}
		}
	}

	public void Play( Vector3 _from, Vector3 _dest, float _scale ) {
		banana.transform.localPosition = _from;
		m_pos[0] = _from;
		m_pos[1] = new Vector3( 300f, 100f, 0f );
		m_pos[2] = _dest;

		m_scale = _scale;
	}
}
