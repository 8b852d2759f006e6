/*
 * Runs a pooled particle effect. Play positions and starts it, and Update returns it to Root's
 * explosion pool once more than a second has passed while shown. Hide stops and clears the
 * particles.
 */
using UnityEngine;

public class Object_Explosion : MonoBehaviour
{
	public ParticleSystem effect;

	private bool m_show;
	private float m_elapsedTime;

	public void Play(Vector3 _pos)
	{
		// パラメータ代入
		m_show = true;
		m_elapsedTime = 0.0f;

		Util.InitEffectPos(transform, _pos);

		// effect再生
		effect.Play();
	}

	public void Hide()
	{
		// パラメータ初期化
		m_show = false;

		// effect消去
		effect.Stop();
		effect.Clear();
	}

	void Update()
	{
		if (m_show)
		{
			// 1秒経ったら消す
			if (m_elapsedTime > 1.0f)
			{
				Root.Instance.PushExplosion(this);
			}

			// 経過計算
			m_elapsedTime += Time.deltaTime;
		}
	}
}
