/*
 * In-game bottom bar. Show assigns the stage's items to the item buttons and shows the coin frame
 * only if a coin is on the board. UpdateData refreshes bullets left, coins, every button and the
 * low-bullet warning. The Play methods spawn floating effects, and Hide deactivates the bar and
 * every button.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Bottom_Frame : MonoBehaviour {
	public GUI_Game_Bottom_Button[]		buttons;
	public Transform[] button_pos;
	public GameObject	coin_frame;
	public UILabel		remain;
	public UILabel		coin_value;
	public Transform   root;
	public Transform   spray_pos;
	public ParticleSystem  effect_warning;
	public ParticleSystem  effect_coin;

	public Transform		prefab_effect_coin_plus_10;
	public Transform		prefab_effect_bubble_minus;
	public Transform		prefab_effect_bubble_plus;

	int		m_index_bubble;
	int		m_index_coin;

	private static GUI_Game_Bottom_Frame	ms_Instance = null;
	public static GUI_Game_Bottom_Frame		Instance { get { return ms_Instance; } }

	void OnEnable () {
		Util.UpdateFonts(this);
		ms_Instance	= this;
		// The bar stays hidden from enabling until Show is called.
		root.gameObject.SetActive(false);
		Util.InitEffectPos(effect_warning.transform, effect_warning.transform.localPosition);
		Util.InitEffectPos(effect_coin.transform, effect_coin.transform.localPosition);
	}
	void OnDisable () {
		ms_Instance	= null;
	}

	public void	Show() {
		root.gameObject.SetActive(true);

		DocBundleInfo	info	= Object_Ball_List.Instance.game.info;
		// Only items before the first NONE are counted; any item after a NONE is ignored. buttons
		// must have at most four entries, the length of item_ids.
		E_ITEM[]	item_ids			= new E_ITEM[] { info.item_1, info.item_2, info.item_3 , info.item_4};
		int		i	= 0;
		int		null_count	= 0;
		for (i = 0; i < buttons.Length; ++i) {
			if (item_ids[i] == E_ITEM.NONE) {
				break;
			}
			++null_count;
		}
		// 뒤에서부터 표시
		null_count	= buttons.Length - null_count;
		// null_count now holds the number of empty slots and is used as an offset, e.g. 4 buttons
		// with 2 items fill buttons[2] and buttons[3]; the earlier buttons are left as they were.
		for (i = 0; i < buttons.Length; ++i) {
			if (item_ids[i] == E_ITEM.NONE) {
				break;
			}
			buttons[null_count+i].item_id	= item_ids[i];
			buttons[null_count+i].Show();
		}

		{
			// 보드판에 동전이 하나라도 있는지 확인
			int	total	= 0;
			foreach (Object_Ball ball in Object_Ball_List.Instance.Balls.Values) {
				if (Util.IsBubbleCoin(ball.color)) {
					++total;
				}
			}
			if (total > 0) coin_frame.SetActive(true);
			else coin_frame.SetActive(false);
		}
	}

	public void Hide () {
		root.gameObject.SetActive(false);

		foreach (GUI_Game_Bottom_Button button in buttons) {
			button.Hide();
		}
	}


	public void	PlayBubbleMinus() {
		Transform	effect	= (Transform)Instantiate(prefab_effect_bubble_minus);
		effect.parent	= transform;
		effect.localPosition	= effect_warning.transform.localPosition + new Vector3(0, m_index_bubble*10, 0);
		// Pre-increment then modulo cycles the index through 0..4, so up to five effects stack 10
		// units apart before the offset repeats; minus and plus bubbles share this counter.
		m_index_bubble	= ++m_index_bubble % 5;
	}
	public void	PlayBubblePlus() {
		Transform	effect	= (Transform)Instantiate(prefab_effect_bubble_plus);
		effect.parent	= transform;
		effect.localPosition	= effect_warning.transform.localPosition + new Vector3(0, m_index_bubble*10, 0);
		m_index_bubble	= ++m_index_bubble % 5;
	}
	public void PlayCoinEffect() {
		// Clear before Play restarts the coin burst even if one is still running.
		effect_coin.Clear();
		effect_coin.Play();
		Transform	effect	= (Transform)Instantiate(prefab_effect_coin_plus_10);
		effect.parent	= transform;
		effect.localPosition	= effect_coin.transform.localPosition + new Vector3(0, m_index_coin*10, 0);
		m_index_coin	= ++m_index_coin % 5;
	}

	public void		UpdateData() {
		remain.text		= Information.Instance.game_bullet_remain.ToString();
		if (Information.Instance.game_coin == 0) {
			coin_value.enabled	= false;
		} else {
			coin_value.enabled	= true;
			coin_value.text	= Information.Instance.game_coin.ToString();
		}
		foreach (GUI_Game_Bottom_Button button in buttons) {
			button.UpdateData();
		}
		// Above 10 bullets the warning stops; at 10 or fewer it is started only when not already
		// playing, so repeated updates do not restart it.
		if (Information.Instance.game_bullet_remain > 10) {
			if (effect_warning.isPlaying) {
				effect_warning.Stop();
			}
		} else {
			if (true == effect_warning.isPlaying) {}
			// -_- 아이폰에서 종종 이펙트 나타나는 버그
			else effect_warning.Play();
		}
	}
}
