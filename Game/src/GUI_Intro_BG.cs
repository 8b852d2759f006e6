/*
 * Sets up the intro background when enabled. The frame is enlarged to cover wider screens, and the
 * title is placed at half the manual height minus 250.
 */
using UnityEngine;
using Raldevex ;
using SmoothMoves;

public class GUI_Intro_BG : MonoBehaviour
{
	public UI2DSprite		frame ;
	public UI2DSprite		title ;
	public UILabel			desc ;
	
	private static GUI_Intro_BG ms_Instance = null ;
	public static GUI_Intro_BG Instance
	{
		get
		{
			return ms_Instance ;
		}
	}

	void OnEnable()
	{
		ms_Instance = this ;
		float frame_org_rate = (float)frame.width / (float)frame.height ;
		float screen_rate = (float)Screen.width / (float)Screen.height ;
		// Only wider screens scale: a 16:9 frame (1.78) on a 2340x1080 screen (2.17) scales by
		// about 1.22.
		if ( screen_rate > frame_org_rate )
			frame.transform.localScale = Vector3.one * screen_rate / frame_org_rate ;

		title.transform.localPosition = new Vector3( 0, Util.GetManualHeight() / 2 - 250, 0 ) ;
	}
	void OnDisable()
	{
		ms_Instance = null ;
	}
}
