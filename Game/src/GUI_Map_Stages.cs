/*
 * Drives the stage panel of one map episode in three ways: opening it with an animation, showing
 * it already open, or moving the player's icon to the next stage. Each entry point parents
 * GUI_Map_Stage_UserIcon under a stage's icon_pos and copies the star count and title from the
 * matching GUI_Map_Island. OnOpened ends every sequence. It clears busy and, for the current
 * episode, plays a highlight effect on the current stage and restores the cached stage and title
 * positions. Those positions are cached on enable and indexed by stage number minus one.
 */
using UnityEngine;

public class GUI_Map_Stages : MonoBehaviour {

    public Animation root;
	public GUI_Map_Stage[] stages;
	public GameObject title;
	public UILabel[] title_text;
	public GameObject stars;
	public UILabel stars_text;
	public ParticleSystem[] effects;

	int m_episode;
	Vector3 m_pos_title;
	/// <summary>
	/// Both arrays are indexed by number_stage - 1, so stage numbers must lie between 1 and 9, or
	/// OnEnable throws.
	/// </summary>
	Vector3[] m_pos_stage = new Vector3[9];
	Vector3[] m_pos_show = new Vector3[9];


	static GUI_Map_Stages ms_Instance = null;
	public static GUI_Map_Stages Instance { get { return ms_Instance; } }
	public bool busy { get; set; }

	void OnEnable() {
		ms_Instance = this;

		stages = root.GetComponentsInChildren<GUI_Map_Stage>();

		m_pos_title = title.transform.localPosition;

		foreach (GUI_Map_Stage stage in stages) {
            m_pos_stage[stage.number_stage - 1] = stage.transform.localPosition;
            // This is the offset from the stage to the effect-space position of the same point, so
            // a particle effect parented to the stage and placed here appears at that effect
            // position.
            m_pos_show[stage.number_stage - 1] = Util.ToEffectPos(stage.transform.localPosition) - stage.transform.localPosition;
		}

		title.SetActive(false);
		stars.SetActive(false);
		busy = false;
	}
	void OnDisable() {
		ms_Instance = null;
	}

	public void Hide() {

		// user icon
		GUI_Map_Stage_UserIcon.Instance.Hide();

		// stages
		foreach (GUI_Map_Stage stage in stages) {
			stage.Hide();
		}

		root.Stop();
		title.SetActive(false);
		stars.SetActive(false);

		// Stop halts emission and Clear also removes particles already emitted; both effects must
		// be assigned.
		effects[0].Stop();
		effects[1].Stop();
		effects[0].Clear();
		effects[1].Clear();
	}

    public void AnimateOpen(int _episode) {
		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
		// AnimateOpen does not clear busy itself; it stays set until OnOpened is called.
		busy = true;

		m_episode = _episode;
		// Only the episode the player is currently on gets the user icon; other episodes show
		// their stages without it.
		if (_episode == Information.Instance.current_episode) {
			foreach (GUI_Map_Stage stage in stages) {
				if (stage.number_stage == Information.Instance.current_stage) {
					GUI_Map_Stage_UserIcon.Instance.transform.parent = stage.icon_pos;
					GUI_Map_Stage_UserIcon.Instance.transform.localPosition = Vector3.zero;
					GUI_Map_Stage_UserIcon.Instance.Show();
					break;
				}
			}
		}

        foreach (GUI_Map_Stage stage in stages) {
            stage.Show(_episode);
        }

		root.Play("anim_map_stage_open");
		title.SetActive(true);
		stars.SetActive(true);

		GUI_Map_Island episode = GUI_Map_BG.Instance.GetEpisode(_episode);
		if (episode != null) {
			stars_text.text = episode.star_count.text;
			foreach (UILabel label in title_text) {
				label.text = episode.title [0].text;
			}
		}
	}

	public Vector3 GetStagePos(int _stage) {
		foreach (GUI_Map_Stage stage in stages) {
			if (stage.number_stage == _stage) {
				return stage.transform.localPosition;
			}
		}

		// An unknown stage number falls back to the origin.
		return Vector3.zero;
	}

	Vector3 _GetIconPos(int _stage) {
		foreach (GUI_Map_Stage stage in stages) {
			if (stage.number_stage == _stage) {
				return stage.transform.localPosition + stage.icon_pos.localPosition;
			}
		}

		return Vector3.zero;
	}

	public void AnimateNextStage(int _episode, int _stage) {
		m_episode = _episode;
		foreach (GUI_Map_Stage stage in stages) {
			if (stage.number_stage == _stage) {
				GUI_Map_Stage_UserIcon.Instance.transform.parent = stage.icon_pos;
				GUI_Map_Stage_UserIcon.Instance.transform.localPosition = Vector3.zero;
				break;
			}
		}

		// This is the offset from the previous stage's icon to this one. For example, icons at
		// (100,0) for stage 2 and (100,200) for stage 3 give (0,-200), the starting offset under
		// the new parent. For stage 1, _GetIconPos(0) returns zero.
		Vector3 pos_from = _GetIconPos(_stage - 1) - _GetIconPos(_stage);
		GUI_Map_Stage_UserIcon.Instance.Animate(pos_from, _stage);

		title.SetActive(true);
		stars.SetActive(true);

		GUI_Map_Island episode = GUI_Map_BG.Instance.GetEpisode(_episode);
		if (episode != null) {
			stars_text.text = episode.star_count.text;
			foreach (UILabel label in title_text) {
				label.text = episode.title [0].text;
			}
		}
	}

	public void ShowOpened(int _episode) {
		m_episode = _episode;

		if (_episode == Information.Instance.current_episode) {
			foreach (GUI_Map_Stage stage in stages) {
				if (stage.number_stage == Information.Instance.current_stage) {
					GUI_Map_Stage_UserIcon.Instance.transform.parent = stage.icon_pos;
					GUI_Map_Stage_UserIcon.Instance.transform.localPosition = Vector3.zero;
					GUI_Map_Stage_UserIcon.Instance.Show();
					break;
				}
			}
		}

        foreach (GUI_Map_Stage stage in stages) {
            stage.Show(_episode);
        }

		title.SetActive(true);
		stars.SetActive(true);

		GUI_Map_Island episode = GUI_Map_BG.Instance.GetEpisode(_episode);
		if (episode != null) {
			stars_text.text = episode.star_count.text;
			foreach (UILabel label in title_text) {
				label.text = episode.title [0].text;
			}
		}

		// No animation runs here, so OnOpened is called directly to finish the sequence and clear
		// busy.
		OnOpened();
	}

	public void OnOpened() {
		busy = false;
		if (Information.Instance.current_episode == m_episode) {
			title.transform.localPosition = m_pos_title;

			foreach (GUI_Map_Stage stage in stages) {
				if (stage.number_stage == Information.Instance.current_stage) {
					// Stage 9 gets the second effect and every other current stage gets the first;
					// reparenting under the stage makes the cached offset from OnEnable apply.
					if (Information.Instance.current_stage == 9) {
						effects [1].transform.parent = stage.transform;
						effects [1].transform.localPosition = m_pos_show[stage.number_stage - 1];
						effects [1].Play();
					} else {
						effects [0].transform.parent = stage.transform;
						effects [0].transform.localPosition = m_pos_show[stage.number_stage - 1];
						effects [0].Play();
					}

				}
                // Every stage, not just the current one, is reset to the position cached on
                // enable.
                stage.transform.localPosition = m_pos_stage[stage.number_stage - 1];
			}
		}
	}


}
