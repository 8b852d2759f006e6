/*
 * A recycled row in the weekly ranking list with a fixed slot index. Reposition turns the list's
 * scroll offset into a page number, so the row jumps down one page of six rows as content scrolls
 * past. Its window position becomes index + 6 × page. UpdateData adds the frame's rank_start to
 * that position and looks the rank up in rank_cur_list_rank. Show fills the labels, colors and
 * profile image, skipping work when the same sns id is already shown unless forced.
 */
using UnityEngine;

using System;

using Raldevex;

public class GUI_Map_Weekly_Rank_Item : MonoBehaviour
{
	//=========================================================================================
	public const int page_item_count = 6;
	/// <summary>
	/// Equals page_item_count × item_height (6 × 110), so wrapping by one page moves a row past all
	/// six slots.
	/// </summary>
	public const float page_height = 660.0f;
	public const float top_item_height = 155.0f;
	public const float	item_height = 110.0f;

	public	int	index;
	public	GameObject root;
	public	UITexture profile_image;
	public	UISprite	icon_frame;
	public	UILabel	nickname;
	public	UILabel	score;
	//=========================================================================================
	private	string 	m_sns_id;
	private	bool 	m_agree;
	
	int	m_current_page = 0;
	int	m_current_index = 0;
	//=========================================================================================
	public	string sns_id{ get { return m_sns_id; } }
	//=========================================================================================
	
	//=========================================================================================
	
		
	private	void	Show( int _rank, InfoRank _data, bool _force_update)
	{
		root.SetActive ( true);
		// The root is activated before this check, so an unchanged row is still made visible.
		if ( m_sns_id == _data.sns_id && !_force_update )
			return;

		Util.UpdateFonts ( this );		
		
		m_sns_id = _data.sns_id;
		score.text = Util.GetString ( E_MESSAGE.UI_RANK_POINT_N, _data.score );
		// The player's own row always shows its nickname and image, and uses the green highlight.
		if ( Information.Instance.save_info.sns_id.Equals( _data.sns_id))
		{
			m_agree = true;
			nickname.text = string.Format( "{0}: {1}", _rank, _data.nickname );
			icon_frame.spriteName = "item_player_back_005";
			nickname.color = new Color ( 35.0f/255.0f, 199.0f/255.0f, 29.0f/255.0f );
			score.color = new Color ( 35.0f/255.0f, 199.0f/255.0f, 29.0f/255.0f );
		}
		else
		{
			// Other players' names and images appear only when their entry's agree flag is set;
			// otherwise the private label and default icon are used.
			m_agree  = _data.agree;
			if ( _data.agree )
				nickname.text = string.Format( "{0}: {1}", _rank, _data.nickname );
			else
				nickname.text = string.Format( "{0}: {1}", _rank, Util.GetString ( E_MESSAGE.UI_CONFIG_BUTTON_PRIVATE ));
			icon_frame.spriteName = "item_player_back_003";
			nickname.color = new Color ( 178.0f/255.0f, 145.0f/255.0f, 91.0f/255.0f );
			score.color = new Color ( 231/255.0f, 138.0f/255.0f, 0.0f/255.0f );
		}
		
		ReloadProfileImage ();
	}
	//---------------------------------------------------------------------------------------
	public	void	Hide()
	{
		root.SetActive ( false);
	}
	
	public	void	Reposition( float _delta)
	{
		//==================================================================================================
		float	y = index * item_height - _delta - top_item_height;
		int	page = 0;
		
		// Adds pages until the row is below -265 (-660 + 395). Example: index 0 with delta 1000
		// gives y -1155, then -495, then 165 at page 2, so the row shows window position 12.
		while ( y < -page_height + 395.0f )
		{
			page ++;
			y = index * item_height - _delta + page * page_height - top_item_height ;
		}
		
		if ( page < 0 )
		{
			Hide ();
		}
		else
		{
			m_current_page = page;
			m_current_index = page_item_count * page + index;
			// The unforced path is called every frame from the frame's Update, so Show usually
			// returns early.
			UpdateData ();
		}
		//==================================================================================================
	}
	
	public	void	ReloadProfileImage()
	{
		// The previous texture is destroyed unless it is the shared default icon, so each loaded
		// image is freed when it is replaced.
		if ( Root.Instance.default_profile_icon != profile_image.mainTexture )
			UnityEngine.Object.DestroyImmediate ( profile_image.mainTexture, true );
		if ( !m_agree )
		{
			profile_image.mainTexture = Root.Instance.default_profile_icon;
		}
		else
		if ( Information.Instance.ExistsProfileImage ( m_sns_id ) )
		{
			profile_image.mainTexture = Information.Instance.LoadProfileImage ( m_sns_id, true ) ;
		}
		else
		{
			profile_image.mainTexture = Root.Instance.default_profile_icon;
		}
	}
	
	public	void	UpdateData()
	{
		UpdateData ( false );
	}
	
	public	void	UpdateData( bool _force_update)
	{
		//==================================================================================================
		InfoRank data;
		// Example: window position 12 with rank_start 1 gives rank 13. A missing rank leaves data
		// null and hides the row.
		int	rank = m_current_index + GUI_Map_Weekly_Rank_Frame.Instance.rank_start;
		Information.Instance.rank_cur_list_rank.TryGetValue ( rank, out data);
		//--------------------------------------------------------------------------------------------------
		if ( data == null )
		{
			Hide();
		}
		else
		{
			Show ( rank, data, _force_update);
			// Places the row one page lower per wrap: index 0 on page 2 sits at 155 − 1320 =
			// -1165.
			this.transform.localPosition = new Vector3 ( 0.0f, top_item_height - index * item_height - m_current_page * page_height, 0.0f);
		}
		//==================================================================================================
	}
	//=========================================================================================
}
