/*
 * Shows the banana energy slots and a refill countdown near the top of the screen, and opens the
 * banana purchase frame when clicked. Update adds one banana for each 15 minutes past
 * banana_update_time until max_energy. UpdateData then refreshes the slots, the button sprites and
 * the label. GUI_Map_BG calls Touching so map presses over this frame are rejected.
 */
using UnityEngine;
using System;

using Raldevex;

public class GUI_Map_Banana_Frame : MonoBehaviour
{
	public UISprite[]			energy;
	public UISprite[]			sprites;

	public UILabel				remain_time;

	public BoxCollider2D		colid;

	private bool 				m_is_enable = true;

	/* -----------------------------------------------------
		Instance
	 ----------------------------------------------------- */
	private static GUI_Map_Banana_Frame ms_Instance = null;
	public static GUI_Map_Banana_Frame Instance
	{
		get{ return ms_Instance; }
	}

	void OnEnable()
	{
		Util.UpdateFonts( this );

		ms_Instance = this;

		// Places the frame 40 units below the top of the manual-height UI: a height of 720 puts it
		// at y 320.
		float height = Util.GetManualHeight()/2-40;
		Vector3 pos = this.transform.localPosition;
		pos.y = height;
		this.transform.localPosition = pos;
	}

	void OnDisable()
	{
		ms_Instance = null;
	}

	public bool Touching( Vector2 point )
	{
		if( colid.OverlapPoint( point ) ) {
			return true;
		}
		return false;
	} 

	public void OnClick()
	{
		if( Information.common_ui_count > 0 ) return;

		if( !m_is_enable ) return;

		SoundMgr.PlaySound( SOUND.UI, "ui_button_open" );

		if( Information.common_ui_count <= 0 ) {
			Root.Instance.ShowPurchaseFrame( E_ITEM.BANANA );
		}
	}

	public void Close()
	{
		if( Information.common_ui_count > 0 ) return;

		SoundMgr.PlaySound( SOUND.UI, "ui_button_close" );
		GameObject.Destroy( this.gameObject );
	}

	public void ShowButtonEnable( bool enable )
	{
		m_is_enable = enable;
		if( enable ) {
			sprites[0].enabled = true;
			sprites[1].enabled = false;
		}
		else {
			sprites[0].enabled = false;
			sprites[1].enabled = true;
		}
	}

	public void UpdateData()
	{
		int value = Information.Instance.banana_value;

		for( int i=0; i<value && i<energy.Length; ++i ) {
			energy[i].enabled = true;
		}
		
		for( int i=value; i<energy.Length; ++i ) {
			energy[i].enabled = false;
		}

		// The purchase button only looks enabled at zero bananas, and OnClick ignores clicks while
		// m_is_enable is false.
		if( value == 0 ) {
			ShowButtonEnable( true );
		}
		else {
			ShowButtonEnable( false );
		}

		if( value >= Config.max_energy ) {
			remain_time.text = string.Empty;
		}
	}

	public Vector3 GetBananaPos( int i )
	{
		// An index past the slots returns zero.
		if( i >= energy.Length ) {
			return Vector3.zero;
		}
		Transform trans = energy[i].transform;
		Vector3 pos = trans.localPosition;
		// Adds the local positions of the slot, its parent and its grandparent. Scale and rotation
		// are not applied.
		pos += trans.parent.localPosition;
		pos += trans.parent.parent.localPosition;
		return pos;
	}

	void Update()
	{
		if( Information.Instance.banana_value == Config.max_energy ) {
			return;
		}
		TimeSpan remain = Information.Instance.banana_update_time - DateTime.Now;
		// Each overdue frame adds one banana and moves the due time by 15 minutes. Being 40
		// minutes overdue adds three bananas over three frames, leaving 5 minutes on the
		// countdown.
		if( Information.Instance.banana_update_time < DateTime.Now ) {
			Information.Instance.banana_update_time += TimeSpan.FromMinutes(15);
			Information.Instance.banana_value ++;
			Instance.UpdateData();
		}
		else {
			remain_time.text = string.Format("+1 in {0:D02}:{1:D02}", remain.Minutes, remain.Seconds );
		}
	}
}
