/*
 * One item slot on the stage-prepare screen; the frame sets item_id from the stage file. Show
 * draws the item icon in the filled frame with the owned count, while Show_Empty hides icon and
 * text and shows the empty frame. OnClick opens the purchase frame for a real item unless the
 * screen is locked or a popup is open.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Prepare_Item_Button : MonoBehaviour 
{
	public int index;
	public E_ITEM item_id { get; set; }
	public UISprite icon;
	public UISprite[] frame;
	public UILabel text;

	int m_count;

	public void Show(int cnt)
	{
		Util.UpdateFonts(this);

		m_count = cnt;

		// A count of zero or less keeps the label enabled but blank.
		if (cnt <= 0)
		{
			text.enabled = true;
			text.text = string.Empty;
		}
		else
		{
			text.enabled = true;
			text.text = cnt.ToString();
		}

		if (item_id != E_ITEM.NONE)
		{
			icon.enabled = true;
			frame[0].enabled = true;
			frame[1].enabled = false;
			icon.spriteName = Util.GetSpriteName_Town(item_id);
			Util.InitSize(icon);
		}
		else
		{
			icon.enabled = false;
			frame[0].enabled = false;
			frame[1].enabled = true;
		}
	}

	public void Show_Empty()
	{
		icon.enabled = false;
		text.enabled = false;
		frame[0].enabled = false;
		frame[1].enabled = true;
	}

	public void OnClick()
	{
		if (GUI_Map_Prepare_Frame.Instance.locked)
			return;

		if (Information.common_ui_count > 0)
			return;

		switch (item_id)
		{
			case E_ITEM.NONE:
			break;

			default:
			{
				SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
				Root.Instance.ShowPurchaseFrame(item_id);
			}
			break;
		}
	}
}
