/*
 * Plays the splash items one after another. Each item calls Next when its fade ends, and the first
 * call plays items[0]. After the last item, Next switches the root state to CINEMA_LOAD.
 */
using UnityEngine;

public class GUI_Splash_Frame : MonoBehaviour
{
	public GUI_Splash_Item[] items;

	int m_index;

	static GUI_Splash_Frame ms_Instance = null;
	public static GUI_Splash_Frame Instance
	{
		get { return ms_Instance; }
	}

	void OnEnable()
	{
		ms_Instance = this;
	}

	void OnDisable()
	{
		ms_Instance = null;
	}

	public void Next()
	{
		if (m_index >= items.Length)
		{
			Root.Instance.SetState(ROOT_STATE.CINEMA_LOAD);
		}
		else
		{
			items[m_index].Play();
			m_index++;
		}
	}
}
