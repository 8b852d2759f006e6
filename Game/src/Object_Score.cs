/*
 * A score popup shows a number and plays its animation. OnStop passes the object back to Root
 * through PushScore.
 */
using UnityEngine;

public class Object_Score : MonoBehaviour
{
	public Animation anim;
	public UILabel label;
	
	private enum STATE
	{
		HIDE,
		PLAY,
	}

	private STATE m_state = STATE.HIDE;
	
	public void Play(int _score)
	{
		m_state = STATE.PLAY;
		gameObject.SetActive(true);
		label.text = _score.ToString();
		anim.Play("anim_object_score");
	}
	
	public void Hide()
	{
		m_state = STATE.HIDE;
		gameObject.SetActive(false);
	}
		
	public void OnStop()
	{
		Root.Instance.PushScore(this);	
	}
	
	
}
