/*
 * Moves the player's profile icon across the map between episodes and runs the unlock sequence.
 * AnimateOpen starts a two-second slide from the previous episode, and Update scrolls the map
 * background with it. At the last episode the slide ends in the ending scene. Otherwise it plays
 * the cloud fade and, 1.5 seconds later, unlocks the episode, zooms in and loads the prepare
 * frame.
 */
using UnityEngine;
using Soomla;

public class GUI_Map_Episode_UserIcon : MonoBehaviour
{
	enum STATE
	{
		HIDE,
		SHOW,
		ANIMATE_MOVE,
		ANIMATE_OPEN,
	}
	private STATE m_state;
	public Transform root;
    public UITexture icon;
	private Vector3 m_pos_from;
	private Vector3 m_pos_dest;
	private float m_elapsedTime;
	private int m_episode;

	private static GUI_Map_Episode_UserIcon ms_Instance = null;
	public static GUI_Map_Episode_UserIcon Instance { get { return ms_Instance; } }

	public bool busy
	{
		get
		{
			switch(m_state)
			{
			case STATE.ANIMATE_MOVE: return true;
			case STATE.ANIMATE_OPEN: return true;
			default: return false;
			}
		}
	}

	void OnEnable()
    {
		Util.UpdateFonts(this);

		ms_Instance = this;

        root.gameObject.SetActive(false);

		UpdateData();
    }

    void OnDisable()
    {
		ms_Instance = null;
    }

	public void UpdateData()
	{
		if (Information.Instance != null)
			icon.mainTexture = Information.Instance.LoadProfileImage(Information.Instance.save_info.sns_id);
	}

	public void AnimateOpen(int _episode)
	{
		SoundMgr.PlaySound(SOUND.UI, "ui_episode_move");

		m_pos_from = GUI_Map_BG.Instance.GetEpisodeIconPos(_episode - 1);
		m_pos_dest = GUI_Map_BG.Instance.GetEpisodeIconPos(_episode);
		root.gameObject.SetActive(true);
		// The next Update overwrites this position with the lerp, which starts from m_pos_from.
		transform.localPosition = m_pos_dest;
		m_episode = _episode;

		// The timer is not reset here; it keeps the value left by the last finished animation, and
		// both ending branches set that to 0.
		m_state = STATE.ANIMATE_MOVE;
	}

	public void Show(int _episode)
	{
		m_state = STATE.SHOW;
		m_episode = _episode;

		root.gameObject.SetActive(true);

		Vector3 pos = GUI_Map_BG.Instance.GetEpisodeIconPos(_episode);
		transform.localPosition = pos;
	}

	public void Show()
	{
		m_state = STATE.SHOW;

		root.gameObject.SetActive(true);
	}

	public void Hide(int _episode)
	{
		m_state = STATE.HIDE;
		m_episode = _episode;

		root.gameObject.SetActive(false);

		Vector3 pos = GUI_Map_BG.Instance.GetEpisodeIconPos(_episode);
		transform.localPosition = pos;
	}

	void Update()
	{
		if (busy)
			m_elapsedTime += Time.deltaTime;

		switch(m_state)
		{
		case STATE.ANIMATE_MOVE:
			{
				// The slide takes two seconds; after 1 second the ratio is 0.5, halfway between
				// the two episode icons.
				float ratio = Mathf.Min(1.0f, m_elapsedTime / 2.0f);
				transform.localPosition = Vector3.Lerp(m_pos_from, m_pos_dest, ratio);

				// Moves the map opposite to the icon, keeping the icon at a fixed offset of (-90,
				// -80).
				GUI_Map_BG.Instance.root.localPosition = -transform.localPosition + new Vector3(-90, -80, 0);

				if (ratio >= 1.0f)
				{
					// At or past max_episode the sequence ends with the ending instead of opening
					// another island.
					if (m_episode >= Information.Instance.map_info.max_episode)
					{
						m_state = STATE.SHOW;
						m_elapsedTime = 0;
						GUI_Map_BG.Instance.SetPos(m_episode);
						GUI_Map_Bottom_Frame.Instance.Show();
						SceneMap.Instance.Show_Ending();
					}
					else
					{
						SoundMgr.PlaySound(SOUND.UI, "ui_episode_open");
						m_state = STATE.ANIMATE_OPEN;
						m_elapsedTime = 0;

						foreach(GUI_Map_Island island in GUI_Map_BG.Instance.islands)
						{
							if (m_episode == island.episode_number)
							{
								island.clouds.gameObject.SetActive(true);
								island.clouds.Play("island_fade_out");
                                GUI_Map_BG.Instance.SetPos(m_episode);

								Transform tr = (Transform)Instantiate(SceneMap.Instance.prefab_effect_episode_clear);
								tr.parent = GUI_Map_BG.Instance.transform;
								tr.localPosition = Vector3.zero;
								break;
							}
						}
					}
				}
			}
			break;
		case STATE.ANIMATE_OPEN:
			{
				if (m_elapsedTime >= 1.5f)
				{
					m_state = STATE.SHOW;
					m_elapsedTime = 0;
					// The episode is unlocked only after the 1.5-second cloud window.
					Information.Instance.episode_locked[m_episode] = false;
					GUI_Map_BG.Instance.SetZoom(m_episode);
					SceneMap.Instance.Load_Prepare_Frame();
				}
			}
			break;
		default: break;
		}
	}
}
