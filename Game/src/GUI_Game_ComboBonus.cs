/*
 * Floating combo score popup: Play clamps x to ±230, shows "+score", plays the animation and adds
 * the score, and EndAnim hands the object back to Root.PushCombo.
 */
using UnityEngine;

public class GUI_Game_ComboBonus : MonoBehaviour {
	public Animation	anim;
	public GameObject	root;
	public UILabel		number;

	void OnEnable() {
		Hide();
	}

	public void	Play(int _combo, int _score, Vector3 _pos) {
		float	x	= _pos.x;
		x	= Mathf.Max(-230, x);
		x	= Mathf.Min(230, x);
		transform.localPosition	= new Vector3(x, _pos.y, 0);
		root.gameObject.SetActive(true);

		number.text	= string.Format("+{0}", _score);
		anim.Play();

		SceneGame.Instance.Score(_pos, _score);
	}
	public void Hide () {
		root.gameObject.SetActive(false);
	}

	public void	EndAnim() {
		Root.Instance.PushCombo(this);
	}
}
