/*
 * Marks the shop window as open: is_show holds from enable to disable, and map buttons refuse
 * clicks while it does.
 */
using UnityEngine;
using Soomla;

public class GUI_Map_Shop : MonoBehaviour
{
	private static GUI_Map_Shop ms_Instance = null;
	public static GUI_Map_Shop Instance { get { return ms_Instance; } }
	public static bool is_show { get { return ms_Instance != null; } }

	void OnEnable()
	{
		ms_Instance = this;
	}

	void OnDisable()
	{
		ms_Instance = null;
	}

	public void Close()
	{
		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

		Destroy(gameObject);
	}
}
