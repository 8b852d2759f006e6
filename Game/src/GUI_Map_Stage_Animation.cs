/*
 * Relays an animation event to the stages frame's OnOpened.
 */
using UnityEngine;

public class GUI_Map_Stage_Animation : MonoBehaviour
{
	public GUI_Map_Stages frame;

	public void _Animation_Opened()
	{
		frame.OnOpened();
	}
}
