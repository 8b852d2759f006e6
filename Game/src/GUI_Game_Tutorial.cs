/*
 * Shows one step of an in-game tutorial hint and links the steps into a chain. OnEnable counts the
 * hint as open UI and reads the step number from the object name. Init chooses the text from the
 * prefab's tutorial_id and that step number, and for some ids from the passed tutorial or the
 * current stage's info. Close spawns prefab_next and passes this step's id to its Init, or, with
 * no next prefab, calls SceneGame.ReadyGo. Unity runs OnEnable inside Instantiate, so the next
 * step's number is set before Close calls its Init.
 */
using UnityEngine;
using Raldevex ;
using SmoothMoves;

/// <summary>
/// One step of a tutorial hint; each step is a separate prefab that builds the next one when
/// closed.
/// </summary>
public class GUI_Game_Tutorial : MonoBehaviour
{
	/// <summary>
	/// Prefab of the following step; left empty on the last step, which makes Close call ReadyGo
	/// instead of spawning another hint.
	/// </summary>
	public Transform	prefab_next ;
	public UILabel		desc ;

	/// <summary>
	/// Set on each prefab and read by Init's outer switch; in the default branch it is overwritten
	/// with the passed id, and Close forwards this possibly replaced value to the next step.
	/// </summary>
	public E_TUTORIAL	tutorial_id ;

	/// <summary>
	/// Zero-based step number taken from the object name in OnEnable; Init only reads it, and any
	/// value past a tutorial's numbered cases selects that tutorial's default text.
	/// </summary>
	private int			m_index ;

	/// <summary>
	/// Every enabled hint raises common_ui_count and OnDisable lowers it, which blocks the settings
	/// button while a hint is open.
	/// </summary>
	void OnEnable()
	{
		Util.UpdateFonts( this ) ;
		// common_ui_count is a static on Information, shared by all hints; each increment here is
		// undone by OnDisable below when the step is destroyed.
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
		// The outer switch uses the prefab's own tutorial_id, not the argument, so a step whose id
		// is listed here shows its text whatever id the previous step passed.
		switch ( tutorial_id )
		{
		// Steps past the last numbered case all show the final text.
		case E_TUTORIAL.BOSS : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_0 ) ; break ;
			case 1 : 
				// Step 1 sets the NPC ready to attack and a later step puts it back to waiting, so
				// skipping steps would leave it in the ready pose.
				SoundMgr.PlaySound( SOUND.BGS_NPC, "halmang_skill_ready" ) ;
				Object_Halmang.Instance.AttackReady() ;	
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_1 ) ; break ;
			case 2 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_2 ) ; break ;
			case 3 : 
				// For BOSS only step 3 returns Object_Halmang to Wait; step 4 and later, reached
				// through default, make no call on it.
				Object_Halmang.Instance.Wait() ;
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_3 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_4 ) ; break ;
			} break ;
		case E_TUTORIAL.SKILL_FOG : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_FOG_0 ) ; break ;
			case 1 : 
				SoundMgr.PlaySound( SOUND.BGS_NPC, "halmang_skill_ready" ) ;
				Object_Halmang.Instance.AttackReady() ;	
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_FOG_1 ) ; break ;
			case 2 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_FOG_2 ) ; break ;
			default : 
				// Unlike BOSS, the fog chain calls Wait in its default case, so every step from 3
				// on puts Object_Halmang back to waiting, including a step 4 or 5 if one exists.
				Object_Halmang.Instance.Wait() ;
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BOSS_FOG_3 ) ; break ;
			} break ;
		// SHOOTING has the most numbered steps, 0 to 5; step 6 and beyond all read
		// TUTORIAL_SHOOTING_6.
		case E_TUTORIAL.SHOOTING : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_SHOOTING_0 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_SHOOTING_1 ) ; break ;
			case 2 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_SHOOTING_2 ) ; break ;
			case 3 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_SHOOTING_3 ) ; break ;
			case 4 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_SHOOTING_4 ) ; break ;
			case 5 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_SHOOTING_5 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_SHOOTING_6 ) ; break ;
			} break ;
		// The five ITEM_ tutorials share one shape: steps 0 and 1 have their own text and every
		// later step shows the _2 text.
		case E_TUTORIAL.ITEM_BOMB : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_BOMB_0 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_BOMB_1 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_BOMB_2 ) ; break ;
			} break ;
		case E_TUTORIAL.ITEM_GUIDE : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_GUIDE_0 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_GUIDE_1 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_GUIDE_2 ) ; break ;
			} break ;
		case E_TUTORIAL.ITEM_RAINBOW : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_RAINBOW_0 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_RAINBOW_1 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_RAINBOW_2 ) ; break ;
			} break ;
		case E_TUTORIAL.ITEM_SHIELD : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_SHIELD_0 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_SHIELD_1 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_SHIELD_2 ) ; break ;
			} break ;
		case E_TUTORIAL.ITEM_TELESCOPE : switch ( m_index )
			{
			case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_TELESCOPE_0 ) ; break ;
			case 1 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_TELESCOPE_1 ) ; break ;
			default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_ITEM_TELESCOPE_2 ) ; break ;
			} break ;
		default :
			// A hint set to anything other than NONE takes the passed tutorial here; NONE falls
			// back to the stage start text.
			if ( tutorial_id != E_TUTORIAL.NONE )
			{
				// The replaced id is what Close passes on, so later steps keep following the same
				// tutorial when their prefabs carry an id that is neither NONE nor listed above.
				tutorial_id = _tutorial ;
				switch ( _tutorial )
				{
				// Each tutorial in this inner switch has two texts: step 0 gets the _0 message and
				// every later step the _1 message.
				case E_TUTORIAL.ANIMAL :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_ANIMAL_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_ANIMAL_1 ) ; break ;
					} break ;
				case E_TUTORIAL.ARROW :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_ARROW_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_ARROW_1 ) ; break ;
					} break ;
				case E_TUTORIAL.COIN :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_COIN_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_COIN_1 ) ; break ;
					} break ;
				case E_TUTORIAL.EMPTY :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_EMPTY_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_EMPTY_1 ) ; break ;
					} break ;
				case E_TUTORIAL.FIRE :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_FIRE_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_FIRE_1 ) ; break ;
					} break;
				case E_TUTORIAL.ICE :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_ICE_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_ICE_1 ) ; break ;
					} break;
				case E_TUTORIAL.INK :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_INK_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_INK_1 ) ; break ;
					} break;
				case E_TUTORIAL.JAM :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_JAM_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_JAM_1 ) ; break ;
					} break;
				case E_TUTORIAL.LIGHTNING :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_LIGHTNING_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_LIGHTNING_1 ) ; break ;
					} break;
				case E_TUTORIAL.PLUS :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_PLUS_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_PLUS_1 ) ; break ;
					} break;
				case E_TUTORIAL.MINUS :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_MINUS_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_MINUS_1 ) ; break ;
					} break;
				case E_TUTORIAL.SKULL :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_SKULL_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_SKULL_1 ) ; break ;
					} break;
				case E_TUTORIAL.STAR :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_STAR_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_STAR_1 ) ; break ;
					} break;
				case E_TUTORIAL.STONE :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_STONE_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_STONE_1 ) ; break ;
					} break;
				case E_TUTORIAL.STEEL :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_STEEL_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_STEEL_1 ) ; break ;
					} break;
				case E_TUTORIAL.THORN :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_THORN_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_THORN_1 ) ; break ;
					} break;
				case E_TUTORIAL.WOOD1 :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_WOOD1_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_WOOD1_1 ) ; break ;
					} break;
				case E_TUTORIAL.WOOD2 :
					switch ( m_index )
					{
					case 0 : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_WOOD2_0 ) ; break ;
					default : desc.text = Util.GetString( E_MESSAGE.TUTORIAL_BUBBLE_WOOD2_1 ) ; break ;
					} break;
				// A passed id outside this list, such as BOSS or SHOOTING, sets no text, so desc
				// keeps what the prefab had.
				default :
					break ;
				}
			}
			else if ( Object_Ball_List.Instance.game.info.boss_enable )
			{
				// Reached only when tutorial_id is NONE: a boss stage shows one common boss text
				// regardless of step number or bundle group.
				desc.text = Util.GetString( E_MESSAGE.TUTORIAL_COMMON_BOSS ) ;
			}
			else
			{
				// Groups not listed here leave the description text unchanged.
				switch ( Object_Ball_List.Instance.game.info.bundle_group )
				{
				// The goal text follows the stage's bundle_group; m_index is not used anywhere in
				// this NONE branch.
				case E_GROUP.ALL_CLEAR :					desc.text = Util.GetString( E_MESSAGE.TUTORIAL_COMMON_NORMAL_ALL_CLEAR ) ;	break ;
				case E_GROUP.COLLECT :	desc.text = Util.GetString( E_MESSAGE.TUTORIAL_COMMON_NORMAL_COLLECT ) ;	break ;
				case E_GROUP.DROP :	desc.text = Util.GetString( E_MESSAGE.TUTORIAL_COMMON_NORMAL_DROP ) ;	break ;
				case E_GROUP.RESCUE :	desc.text = Util.GetString( E_MESSAGE.TUTORIAL_COMMON_NORMAL_RESCUE ) ;	break ;
				case E_GROUP.SCORE :desc.text = Util.GetString( E_MESSAGE.TUTORIAL_COMMON_NORMAL_SCORE ) ;	break ;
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
		// A set prefab_next means more steps follow; its absence marks the last step of the chain.
		if ( prefab_next != null )
		{
			SoundMgr.PlaySound( SOUND.UI, "ui_button_open" ) ;
			Transform trans = (Transform)Instantiate( prefab_next ) ;
			GUI_Game_Tutorial frame = trans.GetComponent<GUI_Game_Tutorial>() ;
			// Init runs before the new step is parented, and its m_index already holds the clone's
			// step number because OnEnable ran inside Instantiate.
			frame.Init( tutorial_id ) ;
			trans.parent = SceneGame.Instance.ui_root.transform ;
			// Assigning parent keeps the world transform, so position and scale are reset
			// afterwards to place the step at ui_root's origin at its prefab size.
			trans.localPosition = Vector3.zero ;
			trans.localScale = Vector3.one ;
		}
		else
		{
			SoundMgr.PlaySound( SOUND.UI, "ui_button_close" ) ;
			// Ending the chain hands control back to the scene to start play; no further hint is
			// created.
			SceneGame.Instance.ReadyGo() ;
		}

		// Destroyed last so the next step's OnEnable raises the UI counter before this one lowers
		// it.
		Destroy( this.gameObject ) ;
	}
}
