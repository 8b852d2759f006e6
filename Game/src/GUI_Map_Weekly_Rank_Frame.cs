/*
 * The weekly ranking popup. While enabled it holds the static Instance and raises common_ui_count.
 * UpdateData chooses the window of ranks from m_rank_start to m_rank_end from Information's
 * current rank data and the show_mine flag, resizes the clip region to that many rows, and forces
 * every row to refresh. The rows read rank_start back through Instance to work out which rank they
 * show. Update passes the scroll offset to every row each frame. Play locks all buttons and sends
 * a play request; OnPlayRequest_Success animates a banana from the banana frame to banana_pos.
 */
using UnityEngine;


using Raldevex;

public class GUI_Map_Weekly_Rank_Frame : MonoBehaviour
{
	//=========================================================================================
	public	UILabel title;
	//-----------------------------------------------------------------------------------------
	public	UILabel	text_rank;
	public	UILabel	text_point;
	//-----------------------------------------------------------------------------------------
	public	UILabel[] desc_texts;
	public	UILabel[] button_texts;
	//-----------------------------------------------------------------------------------------
	public	Transform banana;
	public	Transform banana_pos;
	//-----------------------------------------------------------------------------------------
	public	Transform root_item;
	public	UIPanel contents_size;
	public	GUI_Map_Weekly_Rank_Item[] m_items = null;
	//=========================================================================================
	private	bool m_locked = false;
	private	int m_rank_start = 0;
	private	int m_rank_end = 0;
	private	bool m_show_mine = false;




	//========================================================================================= PROPERTY
	private	static	GUI_Map_Weekly_Rank_Frame	ms_Instance = null;
	public	static	GUI_Map_Weekly_Rank_Frame	Instance
	{
		get
		{
			return	ms_Instance;
		}
	}

	public	bool	locked
	{
		get
		{
			return	m_locked;
		}
		set
		{
			m_locked = value;
			// Any assignment, true or false, resets the banana to 0.7 scale, undoing the 0.8 that
			// Play sets.
			banana.localScale = new Vector3 ( 0.7f, 0.7f, 1.0f);
		}
	}

	public	bool	show_mine { get { return m_show_mine; } }
	public	int	rank_start{ get { return m_rank_start; } }
	public	int	rank_end { get { return m_rank_end; } }
	//========================================================================================= MONO
	void	OnEnable()
	{
		//=================================================================================================
		Util.UpdateFonts ( this );
		//=================================================================================================
		ms_Instance = this;
		Information.common_ui_count ++;
		title.text = Util.GetString ( E_MESSAGE.UI_RANK_TITLE );
		desc_texts[0].text = Util.GetString ( E_MESSAGE.UI_RANK_DESC_REWARD_TIME );
		desc_texts[1].text = Util.GetString ( E_MESSAGE.UI_COMMON_RETRY );
		
		button_texts[0].text = Util.GetString ( E_MESSAGE.UI_RANK_SHOW_CURRENT );
		button_texts[1].text = Util.GetString ( E_MESSAGE.UI_PREPARE_START );
		button_texts[2].text = Util.GetString ( E_MESSAGE.UI_RANK_VIEW_MINE);
		button_texts[3].text = Util.GetString ( E_MESSAGE.UI_RANK_VIEW_TOP );
		
		m_items = root_item.GetComponentsInChildren<GUI_Map_Weekly_Rank_Item>();
		// Each opening starts in the view around the player's own rank.
		m_show_mine = true;
		
		UpdateData ();
		
		// The stage view is hidden only when the zoom-out call returns true.
		if ( GUI_Map_BG.Instance.Zoom_Out() )
		{
			GUI_Map_Stages.Instance.Hide ();
		}
		//=================================================================================================
	}
	//--------------------------------------------------------------------------------------------------
	void	OnDisable()
	{
		Information.common_ui_count --;
		ms_Instance = null;
	}
	//--------------------------------------------------------------------------------------------------
	void	Update()
	{
		//=================================================================================================
		float	delta = root_item.transform.localPosition.y;
		foreach ( GUI_Map_Weekly_Rank_Item item in m_items )
		{
			item.Reposition ( delta );
		}
		//=================================================================================================
	}

	public	void	Play ()
	{
		//=================================================================================================
		if ( m_locked )
			return;
		//-------------------------------------------------------------------------------------------------
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		//-------------------------------------------------------------------------------------------------
		m_locked = true;
		banana.localScale = new Vector3 ( 0.8f, 0.8f, 1.0f );
		// The lock stays on after the request; this class does not clear it on success.
		WebManager.Instance.Request_Play ( Information.Instance.selected_week_number, 0 );
		//=================================================================================================
	}
	//------------------------------------------------------------------------------------
	public	void	OnPlayRequest_Success()
	{
		// The banana is created under Panel_UI_1 with its position and scale reset, so its
		// animation uses coordinates local to that panel.
		Transform tf = ( Transform )Instantiate ( SceneMap.Instance.prefab_GUI_Map_Banana);
		tf.parent = SceneMap.Instance.Panel_UI_1;
		tf.localPosition = Vector3.zero;
		tf.localScale = Vector3.one;
		
		GUI_Map_Banana banana_obj = tf.GetComponent<GUI_Map_Banana>();
		// The start point depends on the current banana_value, read before the banana frame
		// refreshes below.
		Vector3 source_pos = GUI_Map_Banana_Frame.Instance.GetBananaPos(Information.Instance.banana_value);
		Vector3	target_pos = banana_pos.localPosition;
		banana_obj.Play ( source_pos, target_pos, 0.7f);
		
		GUI_Map_Banana_Frame.Instance.UpdateData ();
	}

	public	void	Help ()
	{
		//=================================================================================================
		if ( m_locked )
			return;
		//-------------------------------------------------------------------------------------------------
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		//-------------------------------------------------------------------------------------------------
		SceneMap.Instance.Show_Weekly_Info ();
		// Destroying this object runs OnDisable, which releases common_ui_count for the next
		// screen.
		Destroy ( this.gameObject);
		//=================================================================================================
	}

	public	void	LastInfo ()
	{
		//=================================================================================================
		if ( m_locked )
			return;
		//-------------------------------------------------------------------------------------------------
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		//-------------------------------------------------------------------------------------------------
		SceneMap.Instance.Show_Weekly_Last ();
		Destroy ( this.gameObject);
		//=================================================================================================
	}

	public	void	Rank_Top ()
	{
		//=================================================================================================
		if ( m_locked )
			return;
		//-------------------------------------------------------------------------------------------------
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		//-------------------------------------------------------------------------------------------------
		m_show_mine = false;
		UpdateData();
		
		// Scrolls back to the top so the first row shows rank 1.
		root_item.transform.localPosition = Vector3.zero;
		//=================================================================================================
	}

	public	void	Rank_Mine ()
	{
		//=================================================================================================
		if ( m_locked )
			return;
		//-------------------------------------------------------------------------------------------------
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_open" );
		//-------------------------------------------------------------------------------------------------
		m_show_mine = true;
		UpdateData();
		
		// Scrolls so the row just above the player's own row sits at the top. Example: with mine
		// 25 and start 15, the player's row has index 10; the scroll index is 9, giving y 990 (9 ×
		// 110). The result is clamped at 0.
		int index = Mathf.Max( 0, Information.Instance.rank_cur_mine - m_rank_start - 1 );
		root_item.transform.localPosition = new Vector3 ( 0.0f, index * GUI_Map_Weekly_Rank_Item.item_height, 0.0f );
		//=================================================================================================
	}
	public	void	Close()
	{
		//=================================================================================================
		if ( m_locked )
			return;
		//-------------------------------------------------------------------------------------------------
		SoundMgr.PlaySound ( SOUND.UI, "ui_button_close" );
		//-------------------------------------------------------------------------------------------------
		Destroy ( this.gameObject);
		//=================================================================================================
	}

	/// <summary>
	/// There are three windows. The one-page case, or no own rank (0), runs from 1 to
	/// max(page_size, mine + page_count_down), capped at the total. The "mine" view runs from mine
	/// − page_count_up (at least 1) to mine + page_count_down, without a cap. Otherwise the window
	/// is 1 to page_size.
	/// </summary>
	public	void	UpdateData ()
	{
		if ( Information.Instance.rank_cur_one_page || Information.Instance.rank_cur_mine == 0 )
		{
			m_rank_start =1;
			m_rank_end = Mathf.Max( Config.page_size, Information.Instance.rank_cur_mine + Config.page_count_down );
			m_rank_end = Mathf.Min( m_rank_end, Information.Instance.rank_cur_total);
		}
		else
		if ( m_show_mine )
		{
			m_rank_start = Mathf.Max( 1, Information.Instance.rank_cur_mine -Config.page_count_up) ;
			m_rank_end = Information.Instance.rank_cur_mine + Config.page_count_down;
		}
		else
		{
			m_rank_start =1;
			m_rank_end = Config.page_size;
		}
		// The window is inclusive: 1 to 50 gives 50 rows. Rows whose rank has no data hide
		// themselves.
		int item_count = m_rank_end - m_rank_start + 1;
		
		InitItemList( item_count, GUI_Map_Weekly_Rank_Item.item_height);
		foreach ( GUI_Map_Weekly_Rank_Item item in m_items )
		{
			// A forced refresh makes every row re-apply its labels even when its sns id has not
			// changed.
			item.UpdateData ( true );
		}
		
		InfoRank myranking;
		// Without the player's own entry, the rank and point labels keep their previous text.
		if ( Information.Instance.rank_cur_list_id.TryGetValue ( Information.Instance.save_info.sns_id, out myranking ) )
		{
			// N0 adds group separators for the current culture, for example 1234 becomes "1,234".
			text_rank.text = string.Format( "{0:N0} / {1:N0}", Information.Instance.rank_cur_mine, Information.Instance.rank_cur_total);
			text_point.text = Util.GetString ( E_MESSAGE.UI_RANK_POINT_N, myranking.score);
		}
	}

	/// <summary>
	/// Only rows currently showing that sns id reload their image.
	/// </summary>
	public	void	ReloadProfileImage( string _sns_id )
	{
		foreach ( GUI_Map_Weekly_Rank_Item item in m_items )
		{
			if ( item.sns_id == _sns_id )
				item.ReloadProfileImage ();
		}
	}

	//-----------------------------------------------------------------------------------------
	private	void	InitItemList( int _item_count, float _item_height)
	{
		float	top = contents_size.baseClipRegion.y + ( 0.5f * contents_size.baseClipRegion.w );
		float	new_top = top - 0.5f * _item_height * _item_count;
		float	size = _item_height * _item_count;
		contents_size.baseClipRegion = new Vector4 ( 0, new_top, 600, size );
	}
	//=========================================================================================
}
