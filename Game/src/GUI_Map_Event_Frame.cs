/*
 * A scrollable list of events built on GUIBase's press, move and release callbacks. OnEnable sets
 * the static Instance, installs the input area, collects the child item views and calls Show.
 * OnShowing rebuilds events from Information.event_list and sizes the panel's clip region to fit
 * them. A release without dragging is converted to world space and offered to each item in turn
 * until one reports a touch. Update passes the scroll offset to every item each frame. The scroll
 * position is kept in a static field between openings.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Raldevex;

public class GUI_Map_Event_Frame : GUIBase
{
	//=================================================================================================
	public	Transform root_item;
	public	UILabel title;
	public	UIPanel contents_size;
	
	/// <summary>
	/// The press position in screen coordinates; OnClickMove measures drag distance from it and
	/// OnClick converts it to world space.
	/// </summary>
	private	Vector2 m_click_pos = Vector3.zero;
	private	bool m_drag = false;
	/// <summary>
	/// Rebuilt in each OnShowing; its count sizes the clip region.
	/// </summary>
	public	List<InfoEvent> events = new List<InfoEvent>();
	private	GUI_Map_Event_Item[] m_items = null;
	
	/// <summary>
	/// Static so it outlives the instance: written in OnDisable and restored in OnShowing, so a
	/// reopened list resumes at the same scroll position.
	/// </summary>
	private static float ms_init_pos = 0.0f;
	//=================================================================================================
	private	static	GUI_Map_Event_Frame	ms_Instance = null;
	public	static	GUI_Map_Event_Frame	Instance
	{
		get
		{
			return	ms_Instance;
		}
	}

	public	static	bool	is_show
	{
		get
		{
			return	ms_Instance != null;
		}
	}
	
	public	bool	is_drag
	{
		get
		{
			return	m_drag;
		}
	}

	//=================================================================================================
	protected override	void	OnShowing()
	{
		this.root_item.transform.localPosition = new Vector3 ( 0.0f, ms_init_pos, 0.0f);
		
		events.Clear ();
		//----------------------------------------------------------------------------------------
		
		foreach ( InfoEvent item in Information.Instance.event_list )
		{
			switch ( item.event_id )
			{
			// Weekly events are kept even when completed; other events are dropped once their id
			// is in event_complete.
			case E_EVENT.WEEKLY:
				events.Add ( item );
				break;
			default:					
				if ( !Information.Instance.event_complete.Contains ( item.event_id ))
				{
					events.Add ( item );
				}
				break;
			}
		}
		//-------------------------------------------------------------------------------------------
		InitItemList( Instance.events.Count, GUI_Map_Event_Item.item_height, GUI_Map_Event_Item.page_height_min );
	}
	
	protected override	void	OnShow()
	{
	}
	
	protected override	void	OnHiding()
	{
	}
	
	protected override	void	OnHide()
	{
	}
	
	protected override	void	OnMouseEnter()
	{
	}
	
	protected override	void	OnMouseLeave()
	{
	}
	
	/// <summary>
	/// Returning false refuses the press while the coupon popup or any counted popup is open.
	/// </summary>
	protected	override	bool	OnClicking(float x, float y)
	{
		//=================================================================================================		
		if ( GUI_Map_Event_Coupon.Instance != null )
			return false;
		//-------------------------------------------------------------------------------------------------
		if ( Information.common_ui_count > 0 )
			return false;
		//-------------------------------------------------------------------------------------------------
		
		m_drag = false;
		m_click_pos.x = x;	
		m_click_pos.y = y;
		
		//=================================================================================================
		return	true;
	}
	
	protected	override	void	OnClickMove(float x, float y)
	{
		//=================================================================================================
		if ( Mathf.Abs ( m_click_pos.x - x ) + Mathf.Abs ( m_click_pos.y - y ) > 10 )
		{
			m_drag = true;
		}
		//=================================================================================================
	}
	
	protected	override	void	OnClick( bool success)
	{
		//=================================================================================================
		if ( success )
		{
			// common_ui_count is checked again at release, because a popup may have opened since
			// the press.
			if ( !m_drag && 0 >= Information.common_ui_count )
			{
				// Converts the stored press point, not the release point, through the first GUI
				// camera.
				Vector2 pos = Camera_GUI.Instance.cams[0].ScreenToWorldPoint ( m_click_pos );				

				foreach ( GUI_Map_Event_Item item in m_items )
				{
					// Only the first item that reports a touch handles the tap.
					if ( item.Touching ( pos))
						break;
				}				
			}
		}
		m_drag = false;
		//=================================================================================================
	}
	//=================================================================================================
	void	OnEnable()
	{
		//=================================================================================================
		Util.UpdateFonts ( this );
		//=================================================================================================
		ms_Instance = this;
		// ms_Instance is set before this, because OnShowing reads events through Instance. m_items
		// must be filled before Update and OnClick iterate it.
		Install ( 2000, 2000, SceneMap.Instance.ui_root.manualHeight);
		m_items = root_item.GetComponentsInChildren<GUI_Map_Event_Item>();

		title.text = Util.GetString ( E_MESSAGE.UI_EVENT_TITLE );
		
		Show ();
		
		//=================================================================================================
	}
	//--------------------------------------------------------------------------------------------------
	void	OnDisable()
	{
		// Saved before UnInstall so the next opening restores the same offset.
		ms_init_pos = this.root_item.transform.localPosition.y;
		
		UnInstall ();
		ms_Instance = null;
	}

	void	Update()
	{
		//=================================================================================================
		float	delta = root_item.transform.localPosition.y;
		foreach ( GUI_Map_Event_Item item in m_items )
		{
			item.Reposition ( delta );
		}
		//=================================================================================================
	}

	/// <summary>
	/// Keeps the top edge of the clip region fixed and grows it downward, never shorter than the
	/// minimum. Example: y 0 and height 400 give top 200; a size of 660 gives center -130, so the
	/// region spans 200 down to -460. The width is always reset to 600.
	/// </summary>
	void	InitItemList( int _item_count, float _item_height, float _min_contents_size )
	{
		float size = Mathf.Max ( _min_contents_size, _item_height * _item_count );
		float top = contents_size.baseClipRegion.y + ( 0.5f * contents_size.baseClipRegion.w);
		float new_top = top - ( 0.5f * size );
		contents_size.baseClipRegion = new Vector4 ( 0, new_top, 600, size );
	}
	
	public	void	Close()
	{
		//=================================================================================================
		if ( GUI_Map_Event_Coupon.Instance != null )
			return;
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_close" );
		//-------------------------------------------------------------------------------------------------
		Destroy ( this.gameObject);
		//=================================================================================================
	}
	//=================================================================================================
}
