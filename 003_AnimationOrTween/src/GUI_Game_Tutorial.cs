using UnityEngine;
using Raldevex ;
using SmoothMoves;

/// <summary>
/// One step of a tutorial hint; each step is a separate prefab that builds the next one when
/// closed.
/// </summary>
public class GUI_Game_Tutorial : MonoBehaviour
{
	public Transform	prefab_next ;
	public UILabel		desc ;

	public E_TUTORIAL	tutorial_id ;

	private int			m_index ;

	/// <summary>
	/// Every enabled hint raises common_ui_count and OnDisable lowers it, which blocks the settings
	/// button while a hint is open.
	/// </summary>
	void OnEnable()
	{
		Util.UpdateFonts( this ) ;
		Information.common_ui_count ++ ;
		
		// The step index is one digit read 8 characters from the end of the object name, so the
		// name must keep that layout; if it is not a digit the index becomes 0.
		int.TryParse( name.Substring( name.Length - 8, 1 ), out m_index ) ;
	}
	void OnDisable()	{ Information.common_ui_count -- ; }
	/// <summary>
	/// Only the default branch uses _tutorial; the ball and mix cases depend on tutorial_id set on
	/// the prefab.
	/// </summary>
	public void Init( E_TUTORIAL _tutorial )
	{
		switch ( tutorial_id )
		{
		// Steps past the last numbered case all show the final text.
		case E_TUTORIAL.BALL_ENERGY_BALL : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_ENBALL_1 ) ; break ;
			case 1 : 
				// Step 1 sets the NPC ready to attack and a later step puts it back to waiting, so
				// skipping steps would leave it in the ready pose.
				SoundMgr.PlaySound( SOUND.BGS_NPC, "halmang_skill_ready" ) ;
				Object_Halmang.Instance.AttackReady() ;	
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_ENBALL_2 ) ; break ;
			case 2 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_ENBALL_3 ) ; break ;
			case 3 : 
				Object_Halmang.Instance.Wait() ;
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_ENBALL_4 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_ENBALL_5 ) ; break ;
			} break ;
		case E_TUTORIAL.BALL_SUPER_BALL : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_SUBALL_1 ) ; break ;
			case 1 : 
				SoundMgr.PlaySound( SOUND.BGS_NPC, "halmang_skill_ready" ) ;
				Object_Halmang.Instance.AttackReady() ;	
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_SUBALL_2 ) ; break ;
			case 2 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_SUBALL_3 ) ; break ;
			default : 
				Object_Halmang.Instance.Wait() ;
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_SUBALL_4 ) ; break ;
			} break ;
		case E_TUTORIAL.BALL_MIX_ENBALL_SUBALL : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_9_1 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_9_2 ) ; break ;
			case 2 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_9_3 ) ; break ;
			case 3 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_9_4 ) ; break ;
			case 4 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_9_5 ) ; break ;
			case 5 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_9_6 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_9_7 ) ; break ;
			} break ;
		case E_TUTORIAL.BALL_MIX_FROZENBALL_ENBALL : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_6_1 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_6_2 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_6_3 ) ; break ;
			} break ;
		case E_TUTORIAL.BALL_MIX_FROZENBALL_FIREBALL : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_7_1 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_7_2 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_7_3 ) ; break ;
			} break ;
		case E_TUTORIAL.BALL_MIX_ENBALL_FIREBALL : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_4_1 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_4_2 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_4_3 ) ; break ;
			} break ;
		case E_TUTORIAL.BALL_MIX_ENBALL_BOU : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_5_1 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_5_2 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_MIX_5_3 ) ; break ;
			} break ;
		case E_TUTORIAL.BALL_BADBALL : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_PUZZLE_1_1 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_PUZZLE_1_2 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_PUZZLE_1_3 ) ; break ;
			} break ;
		default :
			// A hint set to anything other than NONE takes the passed tutorial here; NONE falls
			// back to the stage start text.
			if ( tutorial_id != E_TUTORIAL.NONE )
			{
				tutorial_id = _tutorial ;
				switch ( _tutorial )
				{
				case E_TUTORIAL.HALMANG_2 :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_2 ) ; break ;
					} break ;
				case E_TUTORIAL.HALMANG_3 :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_3 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_4 ) ; break ;
					} break ;
				case E_TUTORIAL.HALMANG_4 :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_5 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_6 ) ; break ;
					} break ;
				case E_TUTORIAL.HALMANG_5 :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_7 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_HALMANG_8 ) ; break ;
					} break ;
				case E_TUTORIAL.WIND :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_WIND_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_WIND_2 ) ; break ;
					} break;
				case E_TUTORIAL.UNCHANGEABLE :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_UNCHANGEABLE_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_UNCHANGEABLE_2 ) ; break ;
					} break;
				case E_TUTORIAL.FIXED_BALL :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_1_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_1_2 ) ; break ;
					} break;
				case E_TUTORIAL.HORIZ_CANNON :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_2_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_2_2 ) ; break ;
					} break;
				case E_TUTORIAL.DOCK_LEFT :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_3_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_3_2 ) ; break ;
					} break;
				case E_TUTORIAL.DOCK_RIGHT :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_4_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_4_2 ) ; break ;
					} break;
				case E_TUTORIAL.GHOST_ONE_ROAD :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_5_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_5_2 ) ; break ;
					} break;
				case E_TUTORIAL.GHOST_TWO_ROAD :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_56_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_56_2 ) ; break ;
					} break;
				case E_TUTORIAL.WARP :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_7_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_7_2 ) ; break ;
					} break;
				case E_TUTORIAL.SHIFT_LEFT_STRAIGHT :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_8_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_8_2 ) ; break ;
					} break;
				case E_TUTORIAL.SHIFT_RIGHT_STRAIGHT :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_9_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_9_2 ) ; break ;
					} break;
				case E_TUTORIAL.SHIFT_LEFT_CROSS :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_10_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_10_2 ) ; break ;
					} break;
				case E_TUTORIAL.SHIFT_RIGHT_CROSS :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_11_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_11_2 ) ; break ;
					} break;
				case E_TUTORIAL.REFLECTOR :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_12_1 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BALL_12_2 ) ; break ;
					} break;
				default :
					break ;
				}
			}
			else if ( Object_Ball_List.Instance.game.info.boss_enable )
			{
				desc.text = Util.GetString( E_MESSAGE.GAME_START_TEXT_BOSSSTAGE ) ;
			}
			else
			{
				// Groups not listed here leave the description text unchanged.
				switch ( Object_Ball_List.Instance.game.info.bundle_group )
				{
				case E_GROUP.NONE :					desc.text = Util.GetString( E_MESSAGE.GAME_START_TEXT_01 ) ;	break ;
				case E_GROUP.ENBALL_MIX_ENBALL :	desc.text = Util.GetString( E_MESSAGE.GAME_START_TEXT_02 ) ;	break ;
				case E_GROUP.ENBALL_MIX_SUBALL :	desc.text = Util.GetString( E_MESSAGE.GAME_START_TEXT_03 ) ;	break ;
				case E_GROUP.ENBALL_MIX_PICKBALL :	desc.text = Util.GetString( E_MESSAGE.GAME_START_TEXT_04 ) ;	break ;
				case E_GROUP.SUBALL_MIX_FROZENBALL :desc.text = Util.GetString( E_MESSAGE.GAME_START_TEXT_05 ) ;	break ;
				default : break ;
				}
			}
			break ;
		}
	}
	
	/// <summary>
	/// Either builds the next step with the same tutorial id or, on the last step, starts the
	/// ready-go sequence.
	/// </summary>
	public void Close()
	{
		if ( prefab_next != null )
		{
			SoundMgr.PlaySound( SOUND.UI, "ui_button_open" ) ;
			Transform trans = (Transform)Instantiate( prefab_next ) ;
			GUI_Game_Tutorial frame = trans.GetComponent<GUI_Game_Tutorial>() ;
			frame.Init( tutorial_id ) ;
			trans.parent = SceneGame.Instance.ui_root.transform ;
			trans.localPosition = Vector3.zero ;
			trans.localScale = Vector3.one ;
		}
		else
		{
			SoundMgr.PlaySound( SOUND.UI, "ui_button_close" ) ;
			SceneGame.Instance.ReadyGo() ;
		}

		// Destroyed last so the next step's OnEnable raises the UI counter before this one lowers
		// it.
		Destroy( this.gameObject ) ;
	}
}
