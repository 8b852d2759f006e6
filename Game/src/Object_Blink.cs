/*
 * Flies a particle effect along a curved path from a start point to a randomly scattered spot near
 * a target, then applies a mission effect on arrival. DROP and SCORE add score, COLLECT records a
 * collected color, and BOSS removes one point of boss health. Play registers the instance in the
 * static ms_list and starts the effect. Update moves it each frame and, on arrival, plays a sound
 * and an explosion and hands itself to Root.PushBlink. Hide removes it from the list and stops and
 * clears the effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Object_Blink : MonoBehaviour
{
	public enum FUNCTION
	{
		BOSS,
		COLLECT,
		DROP,
		SCORE,
	}

	public ParticleSystem effect;

	private FUNCTION m_func = FUNCTION.BOSS;
	private float m_elapsedTime = 0.0f;
	private bool m_show = false;
	/// <summary>
	/// Control points of a quadratic Bezier curve: the start, a point offset (300, -300) from the
	/// start, and the scattered end point.
	/// </summary>
	private Vector3[] m_pos = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero };
	private float m_timeout = 1.0f;
	/// <summary>
	/// Static registry shared by all blinks; Play adds the instance and Hide removes it.
	/// </summary>
	public static List<Object_Blink> ms_list = new List<Object_Blink>();
	private Raldevex.E_CELL m_color = 0;
	private int m_point = 0;

	public void Play(FUNCTION _func, Vector3 _pos_from, Vector3 _pos_target, int _point, float _timeout) {
		Play(_func, _pos_from, _pos_target, _point, default(Raldevex.E_CELL), _timeout);
	}
	public void Play(FUNCTION _func, Vector3 _pos_from, Vector3 _pos_target, Raldevex.E_CELL _color, float _timeout) {
		Play(_func, _pos_from, _pos_target, 0, _color, _timeout);
	}
	/// <param name="_point">アニメーション終了時に与えるスコアポイント</param>
	public void Play(FUNCTION _func, Vector3 _pos_from, Vector3 _pos_target, int _point, Raldevex.E_CELL _color, float _timeout)
	{
		ms_list.Add(this);

		// パラメータ代入
		m_func = _func;
		m_point = _point;
		m_color = _color;
		// The flight lasts at least 0.5 s, so a requested timeout of 0.2 becomes 0.5.
		m_timeout = Mathf.Max(0.5f, _timeout);
		transform.localPosition = _pos_from;
		m_pos[0] = _pos_from;
		m_pos[1] = _pos_from + new Vector3(300.0f, -300.0f, 0.0f);
		// The landing point is scattered up to ±50 horizontally and ±40 vertically around the
		// target.
		m_pos[2] = _pos_target + new Vector3(Random.Range(-50.0f, 50.0f), Random.Range(-40.0f, 40.0f), 0.0f);
		m_show = true;
		m_elapsedTime = 0.0f;

		// effect再生
		effect.gameObject.SetActive(true);
		effect.Play();
	}

	public void Hide()
	{
		ms_list.Remove(this);

		// パラメータ初期化
		m_show = false;
		m_elapsedTime = 0.0f;

		// effect消去
		effect.Stop();
		effect.Clear();
		effect.gameObject.SetActive(false);
	}


	private void Update()
	{
		if (!m_show)
		{
			return;
		}

		// 経過時間取得
		m_elapsedTime += Time.deltaTime;

		// 移動
		float delay = 0.3f;
		// The curve parameter stays at 0 for the first 0.3 s, then rises linearly to 1 over
		// m_timeout. Example: with a timeout of 1.0 and 0.8 s elapsed, t = 0.5, so the position is
		// 0.25·p0 + 0.5·p1 + 0.25·p2.
		float t = Mathf.Min(1.0f, Mathf.Max(0.0f, m_elapsedTime - delay) / m_timeout);
		float px = (1.0f - t) * (1.0f - t) * m_pos[0].x + 2.0f * t * (1.0f - t) * m_pos[1].x + t * t * m_pos[2].x;
		float py = (1.0f - t) * (1.0f - t) * m_pos[0].y + 2.0f * t * (1.0f - t) * m_pos[1].y + t * t * m_pos[2].y;
		transform.localPosition = new Vector3(px, py, 0.0f);

		if (t >= 1.0f)
		{
			// 音再生
			SoundMgr.PlaySound(SOUND.BGS_3, "ball_explode_blink");

			// effect再生
			Root.Instance.PopExplosion().Play(transform.localPosition);

			// ポイント加算
			switch (m_func)
			{
			case FUNCTION.DROP:
			case FUNCTION.SCORE:
				// ポイント加算（画面表示を除いて）
				GUI_Game_Mission_Score.Instance.score_show += m_point;
				GUI_Game_Mission_Score.Instance.UpdateData();
				break;
			case FUNCTION.COLLECT:
				// 回収数更新
				GUI_Game_Mission_Collect.Instance.Collect(Util.ToNormalizedColor(m_color));
				GUI_Game_Mission_Collect.Instance.UpdateData();
				break;
			case FUNCTION.BOSS:
				// boss体力更新
				Information.Instance.game_boss_hp_show = Mathf.Max(0, Information.Instance.game_boss_hp_show - 1);
				GUI_Game_Mission_Boss.Instance.UpdateData();
				if (Information.Instance.game_boss_hp_show == 0)
				{
					Object_Halmang.Instance.Lose();
				}
				else
				{
					Object_Halmang.Instance.Damage();
				}
				break;
			default:
				break;
			}

			// プール
			Root.Instance.PushBlink(this);
		}
	}
}
