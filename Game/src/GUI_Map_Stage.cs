/*
 * Displays one stage marker inside an episode. Show picks the normal or locked look from the
 * player's current episode and stage, then adds a friend icon for other users who are on exactly
 * this stage. Touching reports taps only while the marker is shown and plays the button sound on a
 * hit.
 */
using UnityEngine;
using Soomla;
using Raldevex;

public class GUI_Map_Stage : MonoBehaviour
{
	public BoxCollider2D colid;
	public Transform icon_pos;
	public Transform icon_friend;
	public UITexture texture_friend;
	public Transform cleared;
	public Transform locked;
	public Transform normal;
	public UISprite[] stars;
	public UILabel friend_count;
	public int number_episode;
	public int number_stage;
	private bool m_show;

	public void Show(int _episode)
	{
		m_show = true;
		number_episode = _episode;

		// 별 표시
		if (number_episode < Information.Instance.current_episode)
			_ShowNormal();
		else if (number_episode == Information.Instance.current_episode)
		{
			// In the current episode, stages up to and including current_stage are open; at stage
			// 4, stages 1 to 4 look normal and stage 5 onward looks locked.
			if (number_stage <= Information.Instance.current_stage)
				_ShowNormal();
			else
				_ShowLocked();
		}
		else
			_ShowLocked();

		// This runs after _ShowNormal or _ShowLocked because both of them turn icon_friend off.
		int count = 0;
		
		foreach (DocUserData user_data in Information.Instance.user_ingame_by_id.Values)
		{
			if (user_data == null)
				continue;

			if (string.Equals(user_data.sns_id, Information.Instance.save_info.sns_id))
				continue;
			
			if (user_data.current_episode != number_episode)
				continue;
			
			if (user_data.current_stage != number_stage)
				continue;
			
			// Only the first matching friend's picture is loaded; later matches only raise the
			// count.
			if (count == 0)
				texture_friend.mainTexture = Information.Instance.LoadProfileImage(user_data.sns_id);
			
			count ++;
		}
		
		if (count > 0)
		{
			icon_friend.gameObject.SetActive(true);
			if (count == 1)
				friend_count.text = string.Empty;
			else
				friend_count.text = count.ToString();
		}
		else
		{
			icon_friend.gameObject.SetActive(false);
		}
	}

	void _ShowNormal()
	{
		icon_friend.gameObject.SetActive(false);
		
		// Stage 9 shows the cleared marker in place of the normal one; cleared may be unassigned
		// on a stage, hence the null checks.
		if (number_stage == 9)
		{
			if (cleared != null)
				cleared.gameObject.SetActive(true);
			normal.gameObject.SetActive(false);
		}
		else
		{
			if (cleared != null)
				cleared.gameObject.SetActive(false);
			normal.gameObject.SetActive(true);
		}
		
		locked.gameObject.SetActive(false);
		
		DocSaveStageData doc_save_stage;
		int shows = 0;

		// The stage being played now shows no stars, even if saved data exists for it.
		if (Information.Instance.current_episode == number_episode &&
			Information.Instance.current_stage == number_stage)
		{
			shows = 0;
		}
		else if (Information.Instance.LoadStageData(number_episode, number_stage, out doc_save_stage))
		{
			shows = doc_save_stage.stars;
		}
		else
		{
			shows = 0;
		}
		
		for(int i = 0; i < shows; ++i)
		{
			stars[i].enabled = true;
		}
		// Switches off the remaining stars so a redraw never leaves stale ones lit.
		for (int i = shows; i < stars.Length; ++i)
		{
			stars[i].enabled = false;
		}
	}

	void _ShowLocked()
	{
		icon_friend.gameObject.SetActive(false);
		
		if (cleared != null)
			cleared.gameObject.SetActive(false);
		normal.gameObject.SetActive(false);
		locked.gameObject.SetActive(true);
		
		for (int i = 0; i < stars.Length; ++i)
		{
			stars[i].enabled = false;
		}
	}

	public void Hide()
	{
		m_show = false;

		icon_friend.gameObject.SetActive(false);
		
		if (cleared != null)
			cleared.gameObject.SetActive(false);
		normal.gameObject.SetActive(false);
		locked.gameObject.SetActive(false);
		
		for (int i = 0; i < stars.Length; ++i)
		{
			stars[i].enabled = false;
		}
	}

	public bool Touching(Vector2 point)
	{
		if (!m_show)
			return false;
		if (colid.OverlapPoint(point))
		{
			SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
			return true;
		}
		return false;
	}
}
