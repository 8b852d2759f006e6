/*
 * Bottom-bar button for one E_ITEM. Pressing it opens the purchase frame when none are owned, or
 * toggles or spends the item in the running game. The selected state is read from the Information
 * use_* flags and not stored here, and UpdateData redraws count, frame and glow effect from those
 * flags and the item counts. Bomb and rainbow swap the color of the next bullet and keep the
 * original in SceneGame.back_up_color.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Bottom_Button : GUIBase {
	public int index;

	public E_ITEM	item_id;
	public Transform	root;
	public UISprite		button;
	public UISprite		item;
	public UISprite[]	frames;
	public UILabel		number;

	private Transform		m_effect_button_on	= null;

	/// <summary>
	/// Items not listed, NONE included, are never selected.
	/// </summary>
	private bool	selected { get {
			switch (item_id) {
			case	E_ITEM.GUIDE:				return Information.Instance.use_guide;
			case	E_ITEM.BOMB:					return Information.Instance.use_bomb;
			case	E_ITEM.RAINBOW:				return Information.Instance.use_rainbow;
			case	E_ITEM.SHIELD:					return Information.Instance.use_shield;
			case	E_ITEM.TELESCOPE:					return Information.Instance.use_telescope;
			default:					return	false;
			}
	} }

	protected override void	OnShowing() {}
	protected override void OnShow ()
	{
		root.gameObject.SetActive(true);
		UpdateData();
	}

	protected override void OnHiding () {}
	protected override void OnHide ()
	{
		if (m_effect_button_on != null) {
			Object.Destroy(m_effect_button_on.gameObject);
			m_effect_button_on	= null;
		}

		root.gameObject.SetActive(false);
	}
	protected override void	OnMouseEnter()	{}
	protected override void OnMouseLeave ()	{}

	protected override bool OnClicking (float x, float y)
	{
		if (Information.common_ui_count > 0) {
			return false;
		}
		
		if (! SceneGame.Instance.is_playing) {
			return false;
		}

		// The sound is chosen before the count check, so it plays even when the press only opens
		// the purchase frame.
		if (! selected) {
			SoundMgr.PlaySound(SOUND.UI, "ui_button_item_enable");
		}  else {
			SoundMgr.PlaySound(SOUND.UI, "ui_button_item_disable");
		}
		int	count	= Information.Instance.GetItemCount(item_id);
		int			bonus_count	= 0;
		Information.Instance.bonus_item.TryGetValue(item_id, out bonus_count);
		// Owned and bonus counts are pooled; with both at 0 the press opens the purchase frame
		// (except for NONE) and changes no item state.
		if (count + bonus_count <= 0) {
			switch (item_id) {
			case E_ITEM.NONE:
				break;
			default:
				Root.Instance.ShowPurchaseFrame(item_id);
				break;
			}
			return true;
		}

		switch (item_id) {
		case	E_ITEM.GUIDE:
		{
			// Guide only switches on: a press while it is in use does nothing, otherwise it is
			// spent through OnUseItem.
			if (Information.Instance.use_guide) {
			} else {
				Information.Instance.OnUseItem(item_id);
				GUI_Game_Bottom_Frame.Instance.UpdateData();
			}
		}
		break;
		case	E_ITEM.BOMB:
		{
			// Bomb and rainbow exclude each other: the other one is switched off and the saved
			// color restored before back_up_color is taken again, so it keeps the bullet's own
			// color and not the other special cell. E.g. a red bullet with rainbow on, then bomb:
			// color back to red, back_up_color red, bullet becomes BOMB. Neither branch calls
			// OnUseItem.
			if (Information.Instance.use_rainbow) {
				Information.Instance.use_rainbow	= false;
				SceneGame.Instance.bullets[1].color	= SceneGame.Instance.back_up_color;
			}
			
			Information.Instance.use_bomb	= ! Information. Instance.use_bomb;
			if (Information.Instance.use_bomb) {
				SceneGame.Instance.back_up_color	= SceneGame.Instance.bullets[1].color;
				SceneGame.Instance.bullets[1].InitColor(E_CELL.BOMB);
			} else {
				SceneGame.Instance.bullets[1].InitColor(SceneGame.Instance.back_up_color);
			}
			GUI_Game_Bottom_Frame.Instance.UpdateData();
		}
		break;
		case	E_ITEM.RAINBOW:
		{
			if (Information.Instance.use_bomb) {
				Information.Instance.use_bomb	= false;
				SceneGame.Instance.bullets[1].color	= SceneGame.Instance.back_up_color;
			}
			
			Information.Instance.use_rainbow	= ! Information.Instance.use_rainbow;
			if (Information.Instance.use_rainbow) {
				SceneGame.Instance.back_up_color	= SceneGame.Instance.bullets[1].color;
				SceneGame.Instance.bullets[1].InitColor(E_CELL.RAINBOW);
			} else {
				SceneGame.Instance.bullets[1].InitColor(SceneGame.Instance.back_up_color);
			}
			GUI_Game_Bottom_Frame.Instance.UpdateData();
		}
		break;
		case	E_ITEM.SHIELD:
		{
			// The shield is spent only when none is in use, no shield missile exists and a
			// dangerous hanging ball lies inside the background collider; otherwise the press
			// changes nothing.
			if (! Information.Instance.use_shield
			    && Object_Missile_Shield.count == 0) {
				bool	found_danger_hanging_piece	= false;
				// 쉴드를 적어도 한 개는 터트려서 없어질 것 같으면 실행.
				foreach (Object_Ball ball in Object_Ball_List.Instance.Balls.Values) {
					if (ball.is_shield) continue;
					if (! ball.is_hanging) continue;
					switch (ball.color) {
					case E_CELL.JAM:
					case E_CELL.THORN:
					case E_CELL.FIRE:
					case E_CELL.SKELETON:
						if (GUI_Game_BG.Instance.colid.OverlapPoint(ball.transform.position)) {
							found_danger_hanging_piece	= true;
						}
						break;
					default:
						if (Util.IsBubbleMinus(ball.color)
						    && GUI_Game_BG.Instance.colid.OverlapPoint(ball.transform.position)) {
							found_danger_hanging_piece	= true;
						}
						break;
					}
				}
				if (found_danger_hanging_piece) {
					Information.Instance.OnUseItem(item_id);
					GUI_Game_Bottom_Frame.Instance.UpdateData();
				}
			}
		}
		break;
		case E_ITEM.TELESCOPE:
		{
			// Telescope only switches on and clears fog if present; this branch calls neither
			// OnUseItem nor the bar refresh.
			if (! Information.Instance.use_telescope) {
				Information.Instance.use_telescope	= true;

				if (Object_Ball_List.Instance.is_fog) {
					Object_Ball_List.Instance.Fog(false);
				}
			}
		}
		break;
		}

		return true;
	}

	protected override void OnClickMove (float x, float y)
	{
	}

	protected override void OnClick(bool success) {
		if (success) {
			// Success		
		}
	}

	void Start() {
		Util.UpdateFonts(this);
		Install(100, 100, SceneGame.Instance.ui_root.manualHeight);
	}

	void OnDisable() {
		// The button is hidden first, then UnInstall undoes the Install made in Start.
		Hide();
		UnInstall();
	}

	public void	UpdateData() {
		if (item_id == E_ITEM.NONE) {
			return;
		}

		int	count	= Information.Instance.GetItemCount(item_id);
		int		bonus_count	= 0;
		Information.Instance.bonus_item.TryGetValue(item_id, out bonus_count);
		// An empty stock shows the button sprite instead of a count. A bonus count is shown in
		// place of the owned count, in NGUI color markup, e.g. 3 owned and 2 bonus show a tinted
		// "x2".
		if (count + bonus_count == 0) {
			button.enabled	= true;
			number.enabled	= false;
		} else {
			button.enabled	= false;
			number.enabled	= true;

			if (bonus_count > 0) {
				number.text		= string.Format("[3399BB]x{0}[-]", bonus_count);
			} else {
				number.text		= string.Format("x{0}", count);
			}
		}

		// 스위치 모드인가?
		if (selected) {
			frames[0].enabled	= false;
			frames[1].enabled	= true;

			// The glow effect is created once per selection, under the button's parent at the
			// button's position, and destroyed on deselection or in OnHide.
			if (m_effect_button_on == null) {
				m_effect_button_on	= (Transform)Instantiate(SceneGame.Instance.prefab_effect_button_on);
				m_effect_button_on.parent	= transform.parent;
				m_effect_button_on.localPosition	= Vector3.zero;
				m_effect_button_on.localScale	= Vector3.one;
				Util.InitEffectPos(m_effect_button_on, transform.localPosition);
			}
		} else {
			frames[0].enabled	= true;
			frames[1].enabled	= false;

			if (m_effect_button_on != null) {
				Object.Destroy(m_effect_button_on.gameObject);
				m_effect_button_on	= null;
			}
		}
		item.spriteName	= Util.GetSpriteName_Game(item_id);
		UISpriteData	data	= item.GetAtlasSprite();
		if (data != null) {
			// The item sprite is resized to its native atlas size because each item uses a
			// different sprite.
			item.width		= data.width;
			item.height		= data.height;
		}
	}

}
