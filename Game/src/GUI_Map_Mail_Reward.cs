/*
 * Popup for a received mail reward. While enabled it raises the shared common_ui_count, which mail
 * and prepare handlers check before acting. Init sizes the icon to its atlas sprite.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Mail_Reward : MonoBehaviour 
{
	public UILabel title;
	public UILabel message;
	public UISprite icon;
	public UILabel count;

	void OnEnable()
	{
		Util.UpdateFonts(this);

		Information.common_ui_count++;
		title.text = Util.GetString(E_MESSAGE.APP_TITLE);
	}

	void OnDisable()
	{
		Information.common_ui_count--;
	}

	public void Init(InfoMail_Recv _mail)
	{
		icon.spriteName = Util.GetSpriteName_Town(_mail.item_id);
		UISpriteData sprite_data = icon.GetAtlasSprite();
		if (sprite_data != null)
		{
			icon.width = sprite_data.width;
			icon.height = sprite_data.height;
		}
	}
}
