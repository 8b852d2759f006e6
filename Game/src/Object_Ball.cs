/*
 * Controls one bubble of the play grid: its cell (row, col and the key it is stored under in
 * Object_Ball_List.Instance.Balls), its cell type, and a state machine whose hanging states are
 * READY, ATTACHING and BOUNCE. Callers drive it through Init, Bounce, Explode, Drop, DisAppear and
 * Hide; SetState runs the entry work of each state, and Update animates the current state every
 * frame and moves it on when its timer runs out. When a shot ball leaves ATTACHING for READY,
 * SetState settles the landing: it asks Object_Ball_List for matched and hanging balls, explodes
 * them, fires neighbour reactions and sounds, and passes the longest wait to
 * Object_Ball_List.Check. Explode and Drop take the ball out of Balls, and _OnExplode spreads item
 * effects (arrows, lightning, ink, plus, minus, coin, ice) to other balls and updates mission
 * counters kept in Information.Instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Raldevex;

public class Object_Ball : MonoBehaviour
{
	/// <summary>
	/// Shared by every ball: raised when a ball enters DROP and lowered when it enters
	/// DROP_EXPLODING, so it counts balls that are still falling.
	/// </summary>
	public static int drop_count = 0;

	/// <summary>
	/// Offset by the bounce wobble and shrunk by the explode animation; the ball's own transform is
	/// the one moved while dropping.
	/// </summary>
	public Transform root;

	public UISprite sprite;
	public UISprite sprite_outlet;
	public UILabel number;

	public enum STATE
	{
		INIT,
		HIDE,
		READY,
		ATTACHING,
		BOUNCE,
		DROP,
		DROP_EXPLODING,
		EXPLODE,
		DISAPPEAR_WAIT,
		DISAPPEARING
	}

	/// <summary>
	/// Upward start speed of a dropped ball before its random spread; init_acc is the downward
	/// acceleration added to that speed every second.
	/// </summary>
	const float init_velo = 400f;
	const float init_acc = -2000f;

	STATE m_state;
	public STATE State { get { return m_state; } }

	/// <summary>
	/// Reset to zero on every state change in SetState; Update reads it to time each state's
	/// animation.
	/// </summary>
	float m_elapsedTime;

	/// <summary>
	/// Seconds DISAPPEAR_WAIT lasts before DISAPPEARING begins.
	/// </summary>
	float m_delay;
	/// <summary>
	/// Longest explosion wait gathered while a shot lands; handed to Object_Ball_List.Check once
	/// the landing is settled.
	/// </summary>
	float m_exploding_wait_time;

	bool m_shield;
	public bool is_shield { get { return m_shield; } }

	/// <summary>
	/// Drop motion: velocity in units per second, the y at which the first bounce happens, and how
	/// many bounces have happened.
	/// </summary>
	float m_drop_vx;
	float m_drop_vy;
	float m_drop_bottom;
	int m_drop_bounce;

	/// <summary>
	/// m_targeted and m_affect_another are stored by Explode and Drop; m_will_explode defers an
	/// explosion asked for while the ball is still ATTACHING.
	/// </summary>
	bool m_targeted;
	bool m_affect_another;
	bool m_will_explode;


	/// <summary>
	/// Peak offset of the ATTACHING or BOUNCE wobble, applied to root.
	/// </summary>
	float m_bounce_x;
	float m_bounce_y;

	/// <summary>
	/// Passed to Util.GetBubbleScore_Drop when a targeted dropped ball bursts.
	/// </summary>
	int m_bonus_count;

	/// <summary>
	/// True while the ball is still part of the grid; chain effects skip any ball for which this is
	/// false.
	/// </summary>
	public bool is_hanging
	{
		get
		{
			switch( m_state )
			{
			case STATE.READY:
			case STATE.ATTACHING:
			case STATE.BOUNCE:
				return true;
			default:
				return false;
			}
		}
	}

	public E_CELL color { get; set; }
	public int key { get ; set; }
	public int row { get ; set; }
	public int col { get ; set; }

	public int remain_count { get ; set; }

	public bool traveled { get; set; }

	/// <summary>
	/// Adds only the immediate parent's local position, so with the parent at (0,100) and the ball
	/// at (30,-20) it gives (30,80); once Drop reparents the ball, the sum uses the new parent.
	/// </summary>
	public Vector3 pos
	{
		get
		{
			if( transform.parent != null )
			{
				return transform.parent.localPosition + transform.localPosition;
			}
			return transform.localPosition;
		}
	}

	/// <summary>
	/// Resets visuals, countdown and state for a cell; also used to turn a ball into another type
	/// in place (WOOD to WOOD_2, ICE_1 to a colour), so it puts the ball back in READY and clears
	/// m_will_explode but leaves m_shield as it is.
	/// </summary>
	public void Init( int _row, int _col, E_CELL _color )
	{
		// Init does not add the ball to Balls; the key must match the one it is stored under
		// there.
		key = Util.MakeKey( _row, _col );
		row = _row;
		col = _col;
		color = _color;
		remain_count = 0;

		Util.SetColor( sprite, _color );
		sprite.enabled = true;
		sprite.animation.Stop();
        sprite.transform.localScale = Vector3.one;
		sprite.transform.localRotation = Quaternion.identity;
		sprite_outlet.enabled = false;

		m_state = STATE.READY;
		m_will_explode = false;

		switch( _color )
		{
		case E_CELL.ARROW_DOWN:
		case E_CELL.ARROW_LEFT:
		case E_CELL.ARROW_LEFT_DOWN:
		case E_CELL.ARROW_LEFT_UP:
		case E_CELL.ARROW_RIGHT:
		case E_CELL.ARROW_RIGHT_DOWN:
		case E_CELL.ARROW_RIGHT_UP:
		case E_CELL.STAR:
		case E_CELL.EMPTY:
			number.enabled = false;
			// Even columns use the first animation and odd columns the second.
			if( col % 2 == 0 )
			{
				sprite.animation.Play( "anim_object_ball_empty" );
			}
			else
			{
				sprite.animation.Play( "anim_object_ball_empty_2" );
			}
			break;
		case E_CELL.FIRE:
		case E_CELL.JAM:
			number.enabled = true;
			// FIRE and JAM start a countdown of 5 that Next lowers once per call and shows in the
			// number label.
			remain_count = 5;
			number.text = remain_count.ToString();
			break;
		default:
			if( Util.IsBubbleInk( _color ) )
			{
				// Ink bubbles show an outlet sprite around the ball.
				sprite_outlet.enabled = true;
				sprite_outlet.spriteName = "bubble_empty_001_01";
				sprite.animation.Play( "anim_object_ball_ink" );
				number.enabled = false;
			}
			else if( Util.IsBubbleBee( _color ) )
			{
				number.enabled = true;
				remain_count = 5;
				number.text = remain_count.ToString();
			}
			else
			{
				number.enabled = false;
			}
			break;
		}
	}

	public void SetColor( E_CELL _color, bool _pressed )
	{
		Util.SetColor( sprite, _color, _pressed );
	}

    /// <summary>
    /// A shielded ball returns 0 from Next, is skipped as a neighbour in the attach checks, and as
    /// a minus bubble does not cost bullets.
    /// </summary>
    public void SetShiled()
    {
        m_shield = true;
        sprite_outlet.enabled = true;
        sprite_outlet.spriteName = "bubble_shield_001";
    }

	/// <summary>
	/// With check set, only a hanging ball switches to ATTACHING, whose entry and later return to
	/// READY run the landing logic; without it the ball just wobbles in BOUNCE. Both wobbles last
	/// 0.1 s in Update, and only leaving ATTACHING runs the settle block in SetState.
	/// </summary>
	public void Bounce( float velo_x, float velo_y, bool check )
	{
		m_bounce_x = velo_x;
		m_bounce_y = velo_y;
		if( check )
		{
			if( is_hanging )
			{
				SetState( STATE.ATTACHING );
			}
		}
		else
		{
			SetState( STATE.BOUNCE );
		}
	}

	#region item.

	/// <summary>
	/// Counts down FIRE, JAM and bee balls by one per call and returns 1 when a countdown reaches
	/// zero, otherwise 0. Only balls where row + 7 exceeds row_number count down: with row_number
	/// 20, row 14 does (21 &gt; 20) and row 13 does not.
	/// </summary>
	public float Next()
	{
		if(m_shield)
		{
			return 0;
		}


		if( row + 7 > Object_Ball_List.Instance.row_number )
		{
			if( remain_count > 0 )
			{
				remain_count --;

				if( remain_count == 0 )
				{
					number.enabled = false;

					switch( color )
					{
					case E_CELL.FIRE: 
						Object_Ball_List.Instance.PushMessage( MSG.GENERATE_FIRE, key );
						// Init turns the fire ball into BURN in the same cell and resets
						// remain_count.
						Init( row, col, E_CELL.BURN );
						return 1f;
					case E_CELL.JAM:
						Object_Ball_List.Instance.PushMessage( MSG.GENERATE_JAM, key );
						return 1f;
					default:
						if( Util.IsBubbleBee( color ) )
						{
							Object_Ball_List.Instance.PushMessage( MSG.BEE_EXPLODE, key );
						}
						return 1f;
					}
				}
				else
				{
					if( Util.IsBubbleBee( color ) )
					{
						// A bee that is still counting reports each step; the number label is
						// refreshed after.
						Object_Ball_List.Instance.PushMessage( MSG.BEE_NEXT, key );
					}

					number.text = remain_count.ToString();
				}
			}
		}

		return 0f;
	}
	#endregion


	#region explode..
	/// <summary>
	/// Waits _delay seconds, then DISAPPEARING for 0.5 s, then HIDE; the ball stays in Balls.
	/// </summary>
	public void DisAppear( float _delay )
	{
		m_delay = _delay;
		SetState( STATE.DISAPPEAR_WAIT );
	}

	/// <summary>
	/// Used for direct matches: not targeted and allowed to affect neighbours, so a normal bubble
	/// can thaw adjacent ICE_1.
	/// </summary>
	public float Explode()
	{
		return Explode( false, true );
	}

	/// <summary>
	/// Returns the wait for this explosion, or 0 when nothing happens. A ball still ATTACHING is
	/// only flagged, and SetState explodes it when it becomes READY; balls in other non-hanging
	/// states and STEEL never explode.
	/// </summary>
	public float Explode( bool _targeted, bool _affect )
	{
		switch( m_state )
		{
		case STATE.ATTACHING:
			m_will_explode = true;
			return 0f;
		case STATE.READY:
		case STATE.BOUNCE:
			break;
		default:
			return 0f;
		}

		if( color == E_CELL.STEEL )
		{
			return 0f;
		}

        if( Util.IsBubbleNormal( color ) )
        {
            Root.Instance.PopBubblePop().Play( pos );
        }

		m_targeted = _targeted;
		m_affect_another = _affect;

		// The state changes before _OnExplode so that the chain loops, which can reach this same
		// cell again, see it as not hanging and skip it instead of exploding it twice.
		SetState( STATE.EXPLODE );
		_OnUpdateLogic( false );
		float wait = _OnExplode( false );
		// Removed from Balls after the chain has run, so the scans in _OnExplode still find it in
		// the dictionary but skip it.
		Object_Ball_List.Instance.Balls.Remove( key );

		return wait;
	}

	public void Hide()
	{
		SetState( STATE.HIDE );
	}

	/// <summary>
	/// Unlike Hide, also removes the ball from Balls and hands it to Root.Instance.PushBall.
	/// </summary>
	public void HideAndRemoveFromList()
	{
		SetState( STATE.HIDE );
		Object_Ball_List.Instance.Balls.Remove( key );
		Root.Instance.PushBall( this );
	}

    /// <summary>
    /// Only hanging balls drop. Score and mission counters are updated now, while the burst and its
    /// effects come later in Update when the falling ball bursts.
    /// </summary>
    public void Drop( bool _targeted, int _bonus_count )
	{
		switch( m_state )
		{
		case STATE.READY:
		case STATE.ATTACHING:
		case STATE.BOUNCE:
			break;
		default:
			return;
		}

		m_targeted = _targeted;
		m_bonus_count = _bonus_count;

		_OnUpdateLogic( true );
		SetState( STATE.DROP );

		Object_Ball_List.Instance.Balls.Remove( key );
	}

	/// <summary>
	/// Scores a ball that changes type without exploding (wood, stone, ice or an ink recolour) and
	/// shows the score where it sits.
	/// </summary>
	void _OnColorChange()
	{
		int score = Util.GetBubbleScore_Modify( color );
		SceneGame.Instance.Score( pos, score );
		SceneGame.Instance.UpdateScoreUI();

		Root.Instance.CreateScore( pos, score );
	}

	/// <summary>
	/// _is_drop is true when called from Drop and false from Explode. In DROP missions only drops
	/// lower the boss HP or collect_remain[0]; in RESCUE missions the first entry of
	/// game_collect_color that equals this colour exactly is lowered. All counters stop at 0.
	/// </summary>
	void _OnUpdateLogic( bool _is_drop )
	{
		DocBundleInfo info = Object_Ball_List.Instance.game.info;

		if( _is_drop )
		{
			Information.Instance.game_drop_total ++;
		}

		switch( info.bundle_group )
		{
		case E_GROUP.DROP:
			if( _is_drop )
			{
				if( info.boss_enable )
				{
					Information.Instance.game_boss_hp_active = Mathf.Max( 0, Information.Instance.game_boss_hp_active - 1 );
				}
				else
				{
					Information.Instance.game_collect_remain[0] = Mathf.Max( 0, Information.Instance.game_collect_remain[0] - 1 );
				}
			}
			break;
		case E_GROUP.RESCUE:
			for( int i = 0; i < Information.Instance.game_collect_color.Length; i++ )
			{
				if( Information.Instance.game_collect_color[i] == color )
				{
					Information.Instance.game_collect_remain[i] = Mathf.Max( 0, Information.Instance.game_collect_remain[i] - 1 );
					break;
				}
			}
			break;
		case E_GROUP.SCORE:
			break;
		default:
			break;
		}

		SceneGame.Instance.Score( pos, Util.GetBubbleScore( color, _is_drop ) );
		SceneGame.Instance.UpdateScoreUI();
	}

	/// <summary>
	/// Called with false from Explode and with true when a dropped ball bursts in Update; item
	/// effects run only in the first case. Returns the longest exploding time of this ball and
	/// every ball its effect set off.
	/// </summary>
	float _OnExplode( bool _is_drop )
	{
		if( Util.IsBubbleAnimal( color ) )
		{
			SoundMgr.PlaySound( SOUND.BGS_ANIMAL, "ball_explode_animal" );
			Object_Animal animal = Root.Instance.PopAnimal();
			animal.Play( color, pos );
		}
		else if( ! _is_drop && Util.IsBubbleCoin( color ) )
		{
			SoundMgr.PlaySound( SOUND.BGS_COIN, "ball_coin" );
		}

		float exp_delay = Util.GetBubbleExplodingTime( color );

		if( ! _is_drop )
		{
			switch( color )
			{
			case E_CELL.BOMB:
				SoundMgr.PlaySound( SOUND.BGS_ITEM, "ball_bomb" );
				break;
			case E_CELL.RAINBOW:
				SoundMgr.PlaySound( SOUND.BGS_ITEM, "ball_explode_star" );
				break;
			case E_CELL.STAR:
				SoundMgr.PlaySound( SOUND.BGS_ITEM, "ball_explode_star" );
				break;
			case E_CELL.ARROW_DOWN:
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_arrow" );

				// Walks this column from this row down to row_number; the first cell is this ball,
				// which is no longer hanging. WOOD and STONE are downgraded, STEEL is left, and
				// any other ball explodes without affecting its neighbours, so an arrow it hits
				// fires its own line in turn.
				for( int r = row; r <= Object_Ball_List.Instance.row_number; r++ )
				{
					Object_Ball ball = null;
					if( Object_Ball_List.Instance.Balls.TryGetValue( Util.MakeKey( r, col ), out ball ) )
					{
						if( ! ball.is_hanging )
						{
							continue;
						}

						switch( ball.color )
						{
						case E_CELL.STEEL:
							break;
						case E_CELL.WOOD:
							ball._OnColorChange();
							SceneGame.Instance.CreateEffect( ball.color, ball.pos );
							ball.Init( ball.row, ball.col, E_CELL.WOOD_2 );
							break;
						case E_CELL.STONE:
							ball._OnColorChange();
							SceneGame.Instance.CreateEffect( ball.color, ball.pos );
							ball.Init( ball.row, ball.col, E_CELL.STONE_2 );
							break;
						default:
							exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
							break;
						}
					}
				}
				break;
			case E_CELL.ARROW_LEFT:
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_arrow" );

				// Same rules as ARROW_DOWN along this row from column 0 up to this column.
				for( int c = 0; c <= col; c++ )
				{
					Object_Ball ball = null;
					if( Object_Ball_List.Instance.Balls.TryGetValue( Util.MakeKey( row, c ), out ball ) )
					{
						if( ! ball.is_hanging )
						{
							continue;
						}

						switch( ball.color )
						{
						case E_CELL.STEEL:
							break;
						case E_CELL.WOOD:
							ball._OnColorChange();
							SceneGame.Instance.CreateEffect( ball.color, ball.pos );
							ball.Init( ball.row, ball.col, E_CELL.WOOD_2 );
							break;
						case E_CELL.STONE:
							ball._OnColorChange();
							SceneGame.Instance.CreateEffect( ball.color, ball.pos, ball.is_shield );
							ball.Init( ball.row, ball.col, E_CELL.STONE_2 );
							break;
						default:
							exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
							break;
						}
					}
				}
				break;
			case E_CELL.ARROW_RIGHT: 
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_arrow" );

				// Same rules along this row from this column to the last column.
				for( int c = col; c < Config.max_ball_width_count; c++ )
				{
					Object_Ball ball = null;
					if( Object_Ball_List.Instance.Balls.TryGetValue( Util.MakeKey( row, c ), out ball ) )
					{
						if( ! ball.is_hanging )
						{
							continue;
						}

						switch( ball.color )
						{
						case E_CELL.STEEL:
							break;
						case E_CELL.WOOD:
							ball._OnColorChange();
							SceneGame.Instance.CreateEffect( ball.color, ball.pos );
							ball.Init( ball.row, ball.col, E_CELL.WOOD_2 );
							break;
						case E_CELL.STONE:
							ball._OnColorChange();
							SceneGame.Instance.CreateEffect( ball.color, ball.pos );
							ball.Init( ball.row, ball.col, E_CELL.STONE_2 );
							break;
						default:
							exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
							break;
						}
					}
				}
				break;
			case E_CELL.ARROW_LEFT_DOWN: 
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_arrow" );

				{
					// The key is taken before each step, so a continue does not repeat a cell.
					// Even rows step left and down, odd rows only down: from (2,3) it visits
					// (2,3), (3,2), (4,2), (5,1), (6,1), (7,0), (8,0) and stops when the column
					// goes below 0; rows past the grid find nothing in Balls.
					int c = col;
					int r = row;

					while( c >= 0 )
					{
						int key = Util.MakeKey( r, c );
						if( r % 2 == 0 )
						{
							c --;
							r ++;
						}
						else
						{
							r ++;
						}

						Object_Ball ball = null;
						if( Object_Ball_List.Instance.Balls.TryGetValue( key, out ball ) )
						{
							if( ! ball.is_hanging )
							{
								continue;
							}

							switch( ball.color )
							{
							case E_CELL.STEEL:
								break;
							case E_CELL.WOOD:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.WOOD_2 );
								break;
							case E_CELL.STONE:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.STONE_2 );
								break;
							default:
								exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
								break;
							}
						}
					}
				}
				break;
			case E_CELL.ARROW_RIGHT_DOWN: 
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_arrow" );

				{
					// Even rows step only down and odd rows right and down; the walk ends once the
					// column reaches Config.max_ball_width_count.
					int c = col;
					int r = row;

					while( c < Config.max_ball_width_count )
					{
						int key = Util.MakeKey( r, c );
						if( r % 2 == 0 )
						{
							r ++;
						}
						else
						{
							c ++;
							r ++;
						}

						Object_Ball ball = null;
						if( Object_Ball_List.Instance.Balls.TryGetValue( key, out ball ) )
						{
							if( ! ball.is_hanging )
							{
								continue;
							}

							switch( ball.color )
							{
							case E_CELL.STEEL:
								break;
							case E_CELL.WOOD:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.WOOD_2 );
								break;
							case E_CELL.STONE:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.STONE_2 );
								break;
							default:
								exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
								break;
							}
						}
					}
				}
				break;
			case E_CELL.ARROW_LEFT_UP:
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_arrow" );

				{
					// Mirror of ARROW_LEFT_DOWN moving up: even rows step left and up, odd rows
					// only up.
					int c = col;
					int r = row;

					while( c >= 0 )
					{
						int key = Util.MakeKey( r, c );
						if( r % 2 == 0 )
						{
							c --;
							r --;
						}
						else
						{
							r --;
						}

						Object_Ball ball = null;
						if( Object_Ball_List.Instance.Balls.TryGetValue( key, out ball ) )
						{
							if( ! ball.is_hanging )
							{
								continue;
							}

							switch( ball.color )
							{
							case E_CELL.STEEL:
								break;
							case E_CELL.WOOD:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.WOOD_2 );
								break;
							case E_CELL.STONE:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.STONE_2 );
								break;
							default:
								exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
								break;
							}
						}
					}
				}
				break;
			case E_CELL.ARROW_RIGHT_UP: 
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_arrow" );

				{
					// Mirror of ARROW_RIGHT_DOWN moving up: even rows step only up, odd rows right
					// and up.
					int c = col;
					int r = row;

					while( c < Config.max_ball_width_count )
					{
						int key = Util.MakeKey( r, c );
						if( r % 2 == 0 )
						{
							r --;
						}
						else
						{
							c ++;
							r --;
						}

						Object_Ball ball = null;
						if( Object_Ball_List.Instance.Balls.TryGetValue( key, out ball ) )
						{
							if( ! ball.is_hanging )
							{
								continue;
							}

							switch( ball.color )
							{
							case E_CELL.STEEL:
								break;
							case E_CELL.WOOD:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.WOOD_2 );
								break;
							case E_CELL.STONE:
								ball._OnColorChange();
								SceneGame.Instance.CreateEffect( ball.color, ball.pos );
								ball.Init( ball.row, ball.col, E_CELL.STONE_2 );
								break;
							default:
								exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
								break;
							}
						}
					}
				}
				break;
			case E_CELL.LIGHTNING: 
				SoundMgr.PlaySound( SOUND.BGS_2, "ball_explode_lit" );

				// Explodes every hanging ball in this row except STEEL; unlike the arrows, WOOD
				// and STONE explode outright here.
				for( int c = 0; c < Config.max_ball_width_count; c ++ )
				{
					Object_Ball ball = null;
					int key = Util.MakeKey( row, c );
					if( Object_Ball_List.Instance.Balls.TryGetValue( key, out ball ) )
					{
						if( ! ball.is_hanging )
						{
							continue;
						}

						if( ball.color == E_CELL.STEEL )
						{
							continue;
						}

						exp_delay = Mathf.Max( exp_delay, ball.Explode( false, false ) );
					}
				}
				break;
			default: 
				if( Util.IsBubbleInk( color ) )
				{
					// GetAdjancy fills up to seven entries, and each loop over them stops at the
					// first null.
					Object_Ball[] neighbours = new Object_Ball[7];
					Object_Ball_List.Instance.GetAdjancy( this, neighbours );
					foreach( var item in neighbours )
					{
						if( item == null ) { break; }
						// Neighbours already flagged to explode or immune to ink are left alone;
						// the rest take the ink colour through GetChangedColor and score only when
						// the colour really changes.
						if( item.m_will_explode ) { continue; }
                        if( Util.IsBubbleImmune_Ink( item.color ) ) { continue; }
                        if( ! Util.IsSameColor( Util.InkColor( color ), item.color ) )
                        {
                            item._OnColorChange();
                        }
                        item.Init( item.row, item.col, Util.GetChangedColor( item.color, Util.InkColor( color ) ) );
					}
				}
				else if( Util.IsBubblePlus( color ) )
				{
					GUI_Game_Bottom_Frame.Instance.PlayBubblePlus();
					// Plus bubbles give three bullets and minus bubbles take three unless
					// shielded.
					SceneGame.Instance.GainBullet( 3 );
				}
				else if( Util.IsBubbleMinus( color ) )
				{
                    if( ! is_shield )
                    {
					    GUI_Game_Bottom_Frame.Instance.PlayBubbleMinus();
					    SceneGame.Instance.GainBullet( -3 );
                    }
				}
				else if( Util.IsBubbleCoin( color ) )
				{
					GUI_Game_Bottom_Frame.Instance.PlayCoinEffect();
				}

				// Only direct matches (Explode with _affect true) of normal bubbles thaw ICE_1
				// neighbours, turning them into this ball's normalized colour; chain explosions
				// pass false and leave ice alone.
				if( m_affect_another && Util.IsBubbleNormal( color ) )
				{
					Object_Ball[] neighbours = new Object_Ball[7];
					Object_Ball_List.Instance.GetAdjancy( this, neighbours );

					foreach( var item in neighbours )
					{
						if( item == null ) { break; }
						switch( item.color )
						{
						case E_CELL.ICE_1:
							SoundMgr.PlaySound( SOUND.BGS_ADJANCY, "ball_explode_ice" );
							SceneGame.Instance.CreateEffect( item.color, item.pos, item.is_shield );
							item._OnColorChange();
							item.Init( item.row, item.col, Util.ToNormalizedColor( color ) );
							break;
						}
					}
				}

				if( Util.IsBubbleCoin( color ) && ! _is_drop )
				{
					// Coins pay only when exploded, not when dropped.
					Information.Instance.game_coin += 10;
				}

				break;
			}
		}

		DocBundleInfo info = Object_Ball_List.Instance.game.info;
		// Start of the blink effect, taken relative to the camera so it can fly to a GUI frame.
		Vector3 from = pos - Camera_Obj.Instance.pos;

		switch( info.bundle_group )
		{
		case E_GROUP.DROP:
			if( _is_drop )
			{
				if( info.boss_enable )
				{
					Object_Blink blink = Root.Instance.PopBlink( from );
					blink.Play( Object_Blink.FUNCTION.BOSS, from, GUI_Game_Top_Frame.Instance.transform.localPosition, 1, 1f + UnityEngine.Random.Range( 0f, 0.5f ) );
				}
				else
				{
					Object_Blink blink = Root.Instance.PopBlink( from );
					blink.Play( Object_Blink.FUNCTION.DROP, from, GUI_Game_Mission_Score.Instance.transform.localPosition, 1, 1f + UnityEngine.Random.Range( 0f, 0.5f ) );
				}
			}
			break;
		case E_GROUP.COLLECT:
			if( ! _is_drop )
			{
				// In COLLECT missions an exploded ball of either collect type sends a blink to the
				// mission score; the first counter whose colour matches by IsSameColor is lowered.
				if( ( Util.IsSameColor( color, Object_Ball_List.Instance.game.info.collect_type_1 ) )
					|| ( Util.IsSameColor( color, Object_Ball_List.Instance.game.info.collect_type_2 ) ) )
				{
					Object_Blink blink = Root.Instance.PopBlink( from );
					blink.Play( Object_Blink.FUNCTION.COLLECT, from, GUI_Game_Mission_Score.Instance.transform.localPosition, color, 1f + UnityEngine.Random.Range( 0f, 0.5f ) );
				}

				for( int i = 0; i < Information.Instance.game_collect_color.Length; i++ )
				{
					if( Util.IsSameColor( Information.Instance.game_collect_color[i], color ) )
					{
						Information.Instance.game_collect_remain[i] = Mathf.Max( 0, Information.Instance.game_collect_remain[i] - 1 );
						break;
					}
				}
			}
			break;
		}

		Root.Instance.CreateScore( pos, Util.GetBubbleScore( color, _is_drop ) );
		return exp_delay;
	}
	#endregion


	#region state.
	/// <summary>
	/// Asking for the current state does nothing. Leaving ATTACHING for READY settles the landing
	/// and returns early; leaving ATTACHING for any other state still calls Check; the switch below
	/// then runs the entry work of the new state.
	/// </summary>
	public void SetState( STATE to )
	{
		if( to == m_state )
		{
			return;
		}

		STATE backup = m_state;
		m_state = to;
		m_elapsedTime = 0.0f;

		if( backup == STATE.ATTACHING )
		{
			if( to == STATE.READY )
			{
				// The wait starts at no less than this ball's own exploding time.
				m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, Util.GetBubbleExplodingTime( color ) );

				// DELETED means no colour: when matching is skipped both stay DELETED, and the
				// sound switch below ignores it.
				E_CELL explode_max_color = E_CELL.DELETED;
				E_CELL hanging_max_color = E_CELL.DELETED;

				Dictionary<int, Object_Ball> explode_list;
				Dictionary<int, Object_Ball> hanging_list;

				Object_Ball[] items = new Object_Ball[7];
				Object_Ball_List.Instance.GetAdjancy( this, items );

				// A ball already flagged to explode skips match checking, so explode_list and
				// hanging_list are only read inside this block; the combo test below still reads
				// explode_max_color, which stays DELETED.
				if( ! m_will_explode )
				{
					explode_max_color = Object_Ball_List.Instance.CheckExplosion( row, col, out explode_list, out hanging_list );

					foreach( var item in explode_list.Values )
					{
						// A bomb shot explodes its list without affecting neighbours; any other
						// shot uses Explode(), which can thaw adjacent ice.
						if( color == E_CELL.BOMB )
						{
							m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode( false, false ) );
						}
						else
						{
							m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
						}
					}

					// Hanging is checked again after the explosions, and hanging_list balls no
					// longer hanging are skipped.
					Object_Ball_List.Instance.CheckHanging();

					foreach( var item in hanging_list.Values )
					{
						if( ! item.is_hanging )
						{
							continue;
						}

						// When this ball is not STONE, STONE_2, BOMB or ICE_1, each still-hanging
						// ball of hanging_list gets its stone reaction.
						switch( color )
						{
						case E_CELL.STONE_2:
						case E_CELL.STONE:
						case E_CELL.BOMB:
						case E_CELL.ICE_1:
							break;
						default:
							item._OnAdjancyExploded( color );
							break;
						}

						switch( item.color )
						{
						case E_CELL.STONE_2:
						case E_CELL.STONE:
						case E_CELL.ICE_1:
							// Keeps the highest priority of explode_max_color and all these neighbours.
							hanging_max_color = Util.GetPriorityColor( hanging_max_color, Util.GetPriorityColor( explode_max_color, item.color ) );
							break;
						default:
							break;
						}
					}
				}

				// Adjacent ink bubbles burst whenever a shot settles, whether or not it matched.
				for( int i = 0 ; i < items.Length ; i ++ )
				{
					var item = items[i];
					if( item == null ) { break; }

					if( Util.IsBubbleInk( item.color ) )
					{
						m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode( false, false ) );
					}
				}

				// The ball is READY by now, so this call explodes it instead of flagging it again.
				if( m_will_explode )
				{
					Explode( false, false );
				}

				if( m_will_explode )
				{
					// NOTHING TO DO
				}
				else if( Util.IsCombo( explode_max_color ) )
				{
					Object_Ball_List.Instance.Combo( true, pos - Camera_Obj.Instance.pos );
				}
				else
				{
					Object_Ball_List.Instance.Combo( false, Vector3.zero );
				}

				switch( hanging_max_color )
				{
				case E_CELL.STONE_2:
				case E_CELL.STONE:
					SoundMgr.PlaySound( SOUND.BGS_ADJANCY, "ball_explode_wood" );
					break;
				default:
					break;
				}

				switch( explode_max_color )
				{
				case E_CELL.DELETED: 
					break;
				case E_CELL.RED_PLUS:
				case E_CELL.YELLOW_PLUS:
				case E_CELL.BLUE_PLUS:
				case E_CELL.BROWN_PLUS:
				case E_CELL.GREEN_PLUS:
				case E_CELL.PURPLE_PLUS:
				case E_CELL.PINK_PLUS:
					SoundMgr.PlaySound( SOUND.BGS_1, "ball_explode_plus" );
					break;
				case E_CELL.RED_MINUS:
				case E_CELL.YELLOW_MINUS:
				case E_CELL.BLUE_MINUS:
				case E_CELL.BROWN_MINUS:
				case E_CELL.GREEN_MINUS:
				case E_CELL.PURPLE_MINUS:
				case E_CELL.PINK_MINUS:
					SoundMgr.PlaySound( SOUND.BGS_1, "ball_explode_minus" );
					break;
				case E_CELL.THORN:
					SoundMgr.PlaySound( SOUND.BGS_1, "ball_thorn" );
					break;
				case E_CELL.STONE_2:
				case E_CELL.STONE:
					SoundMgr.PlaySound( SOUND.BGS_ADJANCY, "ball_explode_wood" );
					break;
				default:
					if( Util.IsBubbleInk( explode_max_color ) )
					{
						SoundMgr.PlaySound( SOUND.BGS_1, "ball_explode_ink" );
					}
					SoundMgr.PlaySound( SOUND.BGS_1, "ball_explode" );
					break;
				}

				// Reports the total wait; returning here skips the entry switch, which has nothing
				// for READY.
				Object_Ball_List.Instance.Check( m_exploding_wait_time );
				return;
			}
			Object_Ball_List.Instance.Check( m_exploding_wait_time );
		}

		switch( m_state )
		{
		case STATE.ATTACHING:
			{
				// Starts the wait again from this ball's own exploding time for the new landing.
				m_exploding_wait_time = Util.GetBubbleExplodingTime( color );

                E_CELL first = E_CELL.DELETED;

				Object_Ball[] items = new Object_Ball[7];
				Object_Ball_List.Instance.GetAdjancy( this, items );

				// A non-item shot touching an unshielded skeleton ends the game. SetState(READY)
				// re-enters this method while the state is still ATTACHING, so the full settle
				// block runs before the skull appears, the skeleton ball is hidden and End_Fail is
				// called.
				if( ! Util.IsBubbleItem( color ) )
				{
					for( int i = 0 ; i < items.Length ; i ++ )
					{
						var item = items[i];
						if( item == null ) { break; }

						if( item.m_shield || Util.IsBubbleItem( color ) )
						{
							continue;
						}

						switch( item.color )
						{
						case E_CELL.SKELETON:
							SetState( STATE.READY );
							first = E_CELL.SKELETON;

							{
								Transform skeleton = (Transform)Instantiate( SceneGame.Instance.prefab_Object_Skelecton );
								skeleton.parent = SceneGame.Instance.pool;
								skeleton.localPosition = item.pos;
								skeleton.localScale = Vector3.one;
								item.HideAndRemoveFromList();

								SoundMgr.PlaySound( SOUND.BGS_1, "ball_skeleton", false, 1f, 0, 0.5f );

								SceneGame.Instance.End_Fail( GAME_RESULT.FAIL_TRAP_SKULL,
									Util.GetBubbleExplodingTime( item.color ), false );
							}
							return;
						}
					}
				}

				// Touching an arrow, lightning or star makes it explode. This ball is added when
				// it lies in the item's path: for ARROW_LEFT, a neighbour in the same row with a
				// larger column has this ball on its left. Explode on this ball only sets
				// m_will_explode while it is ATTACHING, so its own burst waits for READY.
				for( int i = 0 ; i < items.Length ; i ++ )
				{
					var item = items[i];
					if( item == null ) { break; }

					if( item.m_shield )
					{
						continue;
					}

					switch( item.color )
					{
                    case E_CELL.ARROW_DOWN:
                        first = item.color;
                        m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
                        break;
                    case E_CELL.ARROW_LEFT:
						first = item.color;

                        if( row == item.row
                            && col < item.col )
						{
							Explode( false, false );
						}

                        m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
                        break;
                    case E_CELL.ARROW_RIGHT:
						first = item.color;

                        if( row == item.row
                            && col > item.col )
						{
							Explode( false, false );
						}

                        m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
                        break;
                    case E_CELL.ARROW_LEFT_DOWN: // <
						first = item.color;

                        if( Util.IsCrossLeftDown( row, col, item.row, item.col ) )
						{
							Explode( false, false );
						}

                        m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
                        break;
                    case E_CELL.ARROW_RIGHT_DOWN: // >
						first = item.color;

                        if( Util.IsCrossRightDown( row, col, item.row, item.col ) )
						{
							Explode( false, false );
						}

                        m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
                        break;
                    case E_CELL.ARROW_LEFT_UP: // <
						first = item.color;

                        if( Util.IsCrossLeftUp( row, col, item.row, item.col ) )
						{
							Explode( false, false );
						}

						m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
                        break;
                    case E_CELL.ARROW_RIGHT_UP: // >
						first = item.color;

                        if( Util.IsCrossRightUp( row, col, item.row, item.col ) )
						{
							Explode( false, false );
						}

						m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
                        break;
                    case E_CELL.LIGHTNING:
						first = item.color;

                        if( row == item.row )
						{
							Explode( false, false );
						}

						m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode() );
						break;
					// Gathers every hanging ball of this ball's colour whose world position is
					// inside the background collider, flags this ball, explodes the gathered balls
					// in reverse order of gathering, then the star.
					case E_CELL.STAR:
						Stack<Object_Ball> nearby = new Stack<Object_Ball>();

						foreach( var o in Object_Ball_List.Instance.Balls.Values )
						{
							if( ! o.is_hanging )
							{
								continue;
							}

							if( ! Util.IsSameColor( color, o.color ) )
							{
								continue;
							}

							if( GUI_Game_BG.Instance.colid.OverlapPoint( o. transform.position ) )
							{
								nearby.Push( o );
							}
						}

						Explode( false, false );

						while( nearby.Count > 0 )
						{
							var o = nearby.Pop();
							m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, o.Explode( false, false ) );
						}
						first = item.color;
						m_exploding_wait_time = Mathf.Max( m_exploding_wait_time, item.Explode( false, false ) );
						break;
					default: 
						break;
					}
				}

				// An unshielded THORN neighbour of a non-item shot plays its animation and flags
				// this ball to burst when it settles.
				if( ! Util.IsBubbleItem( color ) )
				{
					for( int i = 0 ; i < items.Length ; i ++ )
					{
						var item = items[i];
						if( item == null ) { break; }

						if( item.m_shield )
						{
							continue;
						}

						switch( item.color )
						{
						case E_CELL.THORN:
							first = E_CELL.THORN;
							item.sprite.animation.Play( "anim_object_ball_thorn" );
							m_will_explode = true;
							break;
						}
					}
				}

				// If earlier steps left this ball in EXPLODE or DROP, a combo result is reported
				// at once; otherwise hanging, row and colour counts are refreshed for the new
				// ball.
				switch( State )
				{
				case STATE.EXPLODE:
					Object_Ball_List.Instance.Combo( true, pos - Camera_Obj.Instance.pos );
					break;
				case STATE.DROP:
					Object_Ball_List.Instance.Combo( false, Vector3.zero );
					break;
				default:
					Object_Ball_List.Instance.CheckHanging();

					Object_Ball_List.Instance.UpdateRowCount();
					Object_Ball_List.Instance.UpdateColorCount();
					break;
				}
			}
			break;
		case STATE.EXPLODE:
			// The shrink itself happens in Update through root.localScale.
			SceneGame.Instance.CreateEffect( color, pos, is_shield );
			sprite_outlet.enabled = false;
			number.enabled = false;
			break;
		case STATE.DROP:
			{
				++ drop_count;
				transform.parent = Root.Instance.pool_obj;
				m_drop_vx = UnityEngine.Random.Range( -100f, 100f );
				m_drop_vy = init_velo + UnityEngine.Random.Range( -100f, 100f );
				m_drop_bottom = Object_Starter.Instance.transform.localPosition.y 
					+ UnityEngine.Random.Range( -40f, -10f );
				m_drop_bounce = 0;
			}
			break;
		case STATE.DISAPPEAR_WAIT:
			break;
		case STATE.DISAPPEARING:
			sprite.enabled = false;
			sprite_outlet.enabled = false;
			number.enabled = false;
			Root.Instance.PopBubblePop().Play( pos );
			break;
		case STATE.DROP_EXPLODING:
			// Lowered for every ball that bursts after dropping, whatever the mission type.
			--drop_count;

			// drop_count is shared by every ball: it rises when a ball enters DROP and falls when
			// it enters DROP_EXPLODING, so the ending check runs only once the last falling ball
			// in a score mission has burst.
			if (drop_count == 0 && Object_Ball_List.Instance.game.info.bundle_group == E_GROUP.SCORE)
			{
				GAME_RESULT result = Object_Ball_List.Instance.CheckEnding();

				switch (result)
				{
				case GAME_RESULT.SUCCESS:
                    SceneGame.Instance.UpdateScoreUI();

					if (Object_Ball_List.Instance.game.info.boss_enable)
					{
						SceneGame.Instance.End_Success(5f);
					}
					else
					{
						switch (Object_Ball_List.Instance.game.info.bundle_group)
						{
						case E_GROUP.ALL_CLEAR:
						case E_GROUP.RESCUE:
							SceneGame.Instance.End_Success();
							break;
						default:
							SceneGame.Instance.End_Success(3f);
							break;
						}
					}
					break;
				case GAME_RESULT.FAIL_BUBBLE:
				case GAME_RESULT.FAIL_TRAP_BEE:
				case GAME_RESULT.FAIL_TRAP_SKULL:
				case GAME_RESULT.FAIL_MISSION:
					SceneGame.Instance.End_Fail(result);
					break;
				default:
					break;
				}
			}

			// The ball is hidden and a pop effect is played at its position; Update hands it to
			// PushBall after 0.5 s.
			SoundMgr.PlaySound( SOUND.BGS_3, "ball_explode" );
			sprite.enabled = false;
			sprite_outlet.enabled = false;
			number.enabled = false;
			Root.Instance.PopBubblePop().Play( pos );
			break;
		case STATE.HIDE:
			sprite.enabled = false;
			sprite.animation.Stop();
			sprite_outlet.enabled = false;
			number.enabled = false;
			break;
		}
	}
	#endregion


	#region update..
	/// <summary>
	/// elapsed time grows every frame and is reset only by SetState, so each case below times
	/// itself from its own state's start.
	/// </summary>
	void Update()
	{
		m_elapsedTime += Time.deltaTime;

		switch( m_state )
		{
		case STATE.READY:
			break;
		case STATE.ATTACHING:
			{
				// A 0.1 s triangle wave: p goes from 0 to 1 and t rises to 1 at p = 0.5 and falls
				// back to 0. At 0.03 s, p = 0.3 and t = 0.6, so root sits at 0.6 times the bounce
				// offset; at the end t is 0, so root returns to zero before READY.
				float p = Mathf.Min( 1f, m_elapsedTime / ( 1f / 10f ) );
				float t = p < 0.5f ? 2f * p : 2f * ( 1f - p );

				root.localPosition = new Vector3( m_bounce_x * t, m_bounce_y * t, 0.0f );

				if( p >= 1f )
				{
					SetState( STATE.READY );
				}
			}
			break;
		case STATE.BOUNCE:
			{
				float p = Mathf.Min( 1f, m_elapsedTime / ( 1f / 10f ) );
				float t = p < 0.5f ? 2f * p : 2f * ( 1f - p );

				root.localPosition = new Vector3( m_bounce_x * t, m_bounce_y * t, 0.0f );

				if( p >= 1f )
				{
					SetState( STATE.READY );
				}
			}
			break;
		case STATE.EXPLODE:
			{
				// Scale is 1 - 2p, so it reaches 0 at 0.25 s and stays there until PushBall at 0.5
				// s.
				float p = Mathf.Min( 1f, m_elapsedTime / 0.5f );
				root.localScale = Vector3.one * Mathf.Max( 0, 1f - 2f * p );

				if( p >= 1f )
				{
					Root.Instance.PushBall( this );
				}
			}
			break;
		case STATE.DROP:
			{
				float dx = m_drop_vx * Time.deltaTime;
				float dy = m_drop_vy * Time.deltaTime;

				// Horizontal speed flips when the next step would cross ±Config.half_width, so the
				// ball stays inside the play width.
				if( transform.localPosition.x + dx < -Config.half_width )
				{
					m_drop_vx = Mathf.Abs( m_drop_vx );
				}
				else if( transform.localPosition.x + dx > Config.half_width )
				{
					m_drop_vx = -Mathf.Abs( m_drop_vx );
				}

				transform.localPosition += new Vector3( dx, dy, 0f );
				m_drop_vy += init_acc * Time.deltaTime;

				// After the first bounce the ball bursts as soon as it starts falling again, which
				// runs _OnExplode(true) and shows the drop bonus for targeted balls.
				if( m_drop_bounce > 0 )
				{
					if( m_drop_vy < 0f )
					{
						SetState( STATE.DROP_EXPLODING );
						_OnExplode( true );

                        if( m_targeted )
                        {
                            int score = Util.GetBubbleScore_Drop( m_bonus_count );
                            GUI_Game_DropBonus.Instance.Play( pos, score );
                        }
					}
				}
				else if( transform.localPosition.y < m_drop_bottom )
				{
					// First time below m_drop_bottom: vx doubles and vy turns into half its speed
					// upward. Hitting it at vy = -600 sends it up at 300, and gravity of 2000
					// turns that downward after 0.15 s, when it bursts.
					SoundMgr.PlaySound( SOUND.BGS_BOUNCE , "ball_bounce_bottom" );
					m_drop_vx *= 2f;
					m_drop_vy = 0.5f * Mathf.Abs( m_drop_vy );
					m_drop_bounce ++;
				}
			}
			break;
		case STATE.DROP_EXPLODING:
			// Gives the pop effect 0.5 s before the ball is handed back.
			if( m_elapsedTime > 0.5f )
			{
				Root.Instance.PushBall( this );
			}
			break;
		case STATE.DISAPPEAR_WAIT:
			if( m_elapsedTime > m_delay )
			{
				SetState( STATE.DISAPPEARING );
			}
			break;
		case STATE.DISAPPEARING:
			if( m_elapsedTime > 0.5f )
			{
				SetState( STATE.HIDE );
			}
			break;
		case STATE.HIDE:
			break;
		}
	}
	#endregion


	#region adjancy.
	/// <summary>
	/// Stone adjacency reaction: STONE changes to STONE_2 while still hanging, and STONE_2 pops.
	/// </summary>
	public void _OnAdjancyExploded( E_CELL _color )
	{
		switch( color )
		{
		// STONE_2 explodes through Explode(), whose state check leaves a non-hanging stone alone.
		case E_CELL.STONE_2:
			SceneGame.Instance.CreateEffect( color, pos, is_shield );
			Explode();
			break;
		case E_CELL.STONE:
			_OnColorChange();
			SceneGame.Instance.CreateEffect( color, pos, is_shield );
			// Init would put the ball back to READY, so only a stone still in the grid is
			// downgraded.
			if( is_hanging )
			{
				Init( row, col, E_CELL.STONE_2 );
			}
			break;
		}
	}
	#endregion
}
