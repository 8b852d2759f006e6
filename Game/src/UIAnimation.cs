/*
 * Steps a UISprite through numbered frames named prefix_NNN. Play stores a frame list and enters
 * PLAY. Update then picks the frame in proportion to elapsed time over time, and at the end either
 * stops or restarts the clock. Sample shows one frame and stops.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour {
	public enum STATE{
		STOP,
		PLAY,
	};

	public UISprite sprite;
	public string prefix;
	public bool repeat = false;
	public float time = 0.5f;
	STATE m_State = STATE.STOP;
	public STATE State{get{return m_State;}}
	float m_ElapsedTime = 0f;
	int[] m_anims = new int[16];
	int m_count = 0;

	void Update(){
		m_ElapsedTime += Time.deltaTime;

		switch(m_State){
			case STATE.PLAY:
				// With 4 frames and time 0.5, at 0.3 s the index is (4*0.3)/0.5 = 2, clamped to
				// 0..count-1.
				int index = time >= 0 ? (int)((m_count * m_ElapsedTime) / time) : 0;
				index = Mathf.Max(0, index);
				index = Mathf.Min(m_count-1, index);
				_Sample (m_anims[index]);
			if( m_ElapsedTime >= time ){
				if( !repeat ) SetState(STATE.STOP);
				else m_ElapsedTime = 0;
			}
				break;
		}
	}

	public void Play(params int[] param){
		m_ElapsedTime = 0f;
		if (sprite != null) {
			sprite.enabled = true;
		}
		// m_anims holds at most 16 frames.
		m_count = param.Length;
		for(int i=0; i<m_count; ++i)
			m_anims[i] = param [i];
		Sample (m_anims[0]);
		SetState (STATE.PLAY);
	}

	public void Sample(int frame){
		m_ElapsedTime = 0f;
		if (sprite != null) {
			sprite.enabled = true;
		}
		_Sample (frame);
		SetState (STATE.STOP);
	}

	public void Hide(){
		sprite.enabled = false;
		SetState (STATE.STOP);
	}

	void SetState(STATE state)
	{
		if (state == m_State)
			return;
		m_State = state;
		// The clock resets only on a real state change.
		m_ElapsedTime = 0f;
	}

	void _Sample(int frame){
		// D03 zero-pads the frame, so prefix "anim" with frame 7 gives "anim_007".
		sprite.spriteName = string.Format ("{0}_{1:D03}", prefix, frame);
	}
}
