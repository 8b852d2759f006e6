/*
 * Renders one episode island on the map in a far view, a close-up view or hidden. Init totals the
 * saved stars for stages 1 to 9 and, on the player's current episode, spawns a particle marker
 * once. Show_Far chooses cloud, star and title visibility from the lock state and shows the
 * furthest friend on this episode. Show_Close_Selected and Hide strip those overlays and stop the
 * marker.
 */
using UnityEngine;
using Soomla;
using Raldevex;

public class GUI_Map_Island : MonoBehaviour
{
	private enum STATE
	{
		HIDE,
		SHOW,
	}
	private STATE m_state = STATE.SHOW;
	public GameObject root;
	public CircleCollider2D colid;
	public int episode_number;
	public Animation clouds;
	public UILabel[] title;
	public GameObject friend_icon;
	public UITexture friend_texture;
	public UILabel friend_count;
	public Transform effect_current;
	public GameObject stars;
	public UILabel star_count;
	private UISprite[] m_sprites_0;
	private UI2DSprite[] m_sprites_1;
	private bool m_friend_icon_init;
	private DocUserData m_max_user;
	private ParticleSystem m_effect;
	private int m_star_count;
	private int m_friend_count;

	void OnEnable()
	{
		m_sprites_0 = transform.GetComponentsInChildren<UISprite>();
		m_sprites_1 = transform.GetComponentsInChildren<UI2DSprite>();
	}

	public void Init()
	{
		m_star_count = 0;
		if (Information.Instance != null)
		{
			for (int i = 1; i <= 9; ++i)
			{
				DocSaveStageData doc_save_stage;
				if (Information.Instance.LoadStageData(episode_number, i, out doc_save_stage))
					m_star_count += doc_save_stage.stars;
			}
		}

		// The denominator is fixed at 27 whatever the saved data holds.
		star_count.text = string.Format("{0} / 27", m_star_count);

		// The null check on m_effect means repeated Init calls spawn the marker only once.
		if (m_effect == null && episode_number == Information.Instance.current_episode && SceneMap.Instance.export_map_info == SceneMap.EXPORT.NONE)
		{
			Transform tr = (Transform)Instantiate(effect_current);
			tr.parent = transform;
			tr.localPosition = new Vector3(0, -80, 0);
			tr.localScale = Vector3.one;
			m_effect = tr.GetComponent<ParticleSystem>();
		}
	}

	public bool Touching(Vector2 point)
	{
		if (colid.OverlapPoint(point))
			return true;
		return false;
	}

	public void Show_Far()
	{
		m_state = STATE.SHOW;
		root.SetActive(true);
		UpdateText();
		if (m_effect != null)
		{
			// The marker stays still while the user icon is animating.
			if (!GUI_Map_Episode_UserIcon.Instance.busy)
				m_effect.Play();
		}

		// There are three looks. Unlocked shows stars and titles, locked below max_episode shows
		// animated clouds, and locked at or beyond max_episode shows neither.
		if (!Information.Instance.episode_locked[episode_number])
		{
			clouds.gameObject.SetActive(false);
			stars.SetActive(true);
			_ShowText(true);

			foreach(UILabel label in title)
			{
				label.enabled = true;
			}
		}
		else if (episode_number < Information.Instance.map_info.max_episode)
		{		
			clouds.gameObject.SetActive(true);			
			clouds.Play();
			stars.SetActive(false);
			_ShowText(false);

			foreach(UILabel label in title)
			{
				label.enabled = false;
			}
		}
		else
		{		
			clouds.gameObject.SetActive(false);			
			stars.SetActive(false);
			_ShowText(false);

			foreach(UILabel label in title)
			{
				label.enabled = false;
			}
		}

		// The scan runs until a friend is found; after that, later calls reuse the stored user and
		// count.
		if (!m_friend_icon_init)
		{
			foreach(DocUserData user_data in Information.Instance.user_ingame_by_id.Values)
			{
				if (user_data.sns_id == Information.Instance.save_info.sns_id)
					continue;
				
				if (user_data.current_episode != episode_number)
					continue;

				// Friends are ranked by episode*10 + stage, so stage 4 (34) beats stage 2 (32) in
				// episode 3; since every counted friend shares this episode, the stage decides.
				int value = user_data.current_episode * 10 + user_data.current_stage;

				++ m_friend_count;
				if (m_max_user == null)
					m_max_user = user_data;
				else if (value > m_max_user.current_episode * 10 + m_max_user.current_stage)
					m_max_user = user_data;
			}
		}

		if (m_max_user != null)
		{
			friend_icon.SetActive(true);

			// A single friend shows no number; two or more show the count.
			if (m_friend_count > 1)
				friend_count.text = m_friend_count.ToString();
			else
				friend_count.text = string.Empty;

			if (!m_friend_icon_init)
			{
				m_friend_icon_init = true;
				
				friend_texture.mainTexture = Information.Instance.LoadProfileImage(m_max_user.sns_id);
			}
		}
		else
		{
			friend_icon.SetActive(false);
		}
	}

	public void Show_Close_Selected()
	{
		m_state = STATE.SHOW;
		root.SetActive(true);
		friend_icon.SetActive(false);
		stars.SetActive(false);
		_ShowText(false);
		if (Information.Instance.episode_locked[episode_number])
		{		
			clouds.gameObject.SetActive(true);			
			clouds.Play();
		}

		if (m_effect != null)
		{
            // Stop followed by Clear removes already emitted particles at once.
            m_effect.Stop();
			m_effect.Clear();
		}
	}

	public void Hide()
	{
		// Root stays active here, unlike the other states; only stars, titles and the marker are
		// turned off.
		m_state = STATE.HIDE;
		stars.SetActive(false);
		_ShowText(false);
		foreach(UILabel label in title)
		{
			label.enabled = false;
		}

		if (m_effect != null)
		{
			m_effect.Stop();
			m_effect.Clear();
		}
	}

	public void UpdateText()
	{
		foreach (UILabel label in title)
		{
			label.text = Util.GetString(E_MESSAGE.EPISODE_N, new object[]{episode_number});
		}
	}

	void _ShowText(bool _value)
	{
		foreach (UILabel label in title)
		{
			label.enabled = _value;
		}
	}
}
