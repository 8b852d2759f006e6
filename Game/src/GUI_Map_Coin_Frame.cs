/*
 * Shows the player's coin total near the top of the screen and opens the coin shop when tapped,
 * closing any open map frame first. It registers itself as Instance while enabled, and it
 * repositions and refreshes on every enable.
 */
using UnityEngine;
using Soomla;
using Raldevex;

public class GUI_Map_Coin_Frame : MonoBehaviour
{
	public Transform root;
	public UILabel coin;

	private static GUI_Map_Coin_Frame ms_Instance = null;
	public static GUI_Map_Coin_Frame Instance { get { return ms_Instance; } }

	void OnEnable()
    {
		Util.UpdateFonts(this);
     
		ms_Instance = this;

		// Sits 40 units below the top edge; a manual height of 1280 gives 640 - 40 = 600.
		float height = Util.GetManualHeight() / 2 - 40;
     	Vector3 pos = root.localPosition;
		pos.y = height;
		root.localPosition = pos;

		UpdateData();
    }

    void OnDisable()
    {
		ms_Instance = null;
    }

	public void OnClick()
	{
		if (Information.common_ui_count > 0)
			return;

		if (GUI_Map_Event_Frame.is_show)
			GUI_Map_Event_Frame.Instance.Close();
		if (GUI_Map_Invite_Frame.is_show)
			GUI_Map_Invite_Frame.Instance.Close();
		if (GUI_Map_Friend_Frame.is_show)
			GUI_Map_Friend_Frame.Instance.Close();
		if (GUI_Map_Config_Frame.is_show)
			GUI_Map_Config_Frame.Instance.Close();
		if (GUI_Map_Mail_Frame.is_show)
			GUI_Map_Mail_Frame.Instance.Close();

		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
		Root.Instance.ShowCoinShop(CLOSE_ACTION.NONE, E_ITEM.COIN);
	}

	public void Close()
	{
		if (Information.common_ui_count > 0)
			return;

		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");
		Destroy(gameObject);
	}

	public void UpdateData()
	{
		// N0 adds group separators and drops decimals, so 12345 reads 12,345 under an English
		// culture.
		coin.text = string.Format("{0:N0}", Information.Instance.coin_value);
	}
}
