/*
 * Drives the stage boss. Show loads up to two skills from the current game info, each with a turn
 * interval and a block count. Next is called once per turn and counts turns against the active
 * skill's interval. When the count reaches the interval, the boss plays a ready animation. On the
 * next turn it attacks, makes the ball list wait and fires the skill: either a fog effect or
 * Object_Missile_Block projectiles aimed at positions picked through Object_Ball_List. Update
 * returns the boss to idle when its attack or damage animation ends, and runs the lose sequence
 * that ends by deactivating the object.
 */
using UnityEngine;
using System.Collections.Generic;
using Raldevex;

public class Object_Halmang : MonoBehaviour
{
	public SmoothMoves.BoneAnimation anim;
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so Instance is null whenever the boss object is
	/// inactive, including after the lose sequence hides it.
	/// </summary>
	private static Object_Halmang ms_Instance = null;
	public static Object_Halmang Instance
	{
		get { return ms_Instance; }
	}
	
	private enum STATE
	{
		IDLE,
		ATTACK_READY,
		ATTACKING,
		DAMAGE,
		SHOOT,
		VICTORY,
		LOSE_0,
		LOSE_1,
		HIDE,
		TUTORIAL
	}
	
	private STATE				m_state = STATE.IDLE;
	private float				m_elapsedTime = 0.0f;

	private int					m_turn = 0;
	private int					m_skill_index = 0;
	private int					m_skill_count = 0;
	private bool				is_skill = false;
	/// <summary>
	/// Parallel arrays indexed by skill slot; Show fills only the first m_skill_count entries (0, 1
	/// or 2), and Next reads the entry at m_skill_index.
	/// </summary>
	private E_BOSS_SKILL[]		m_skills = new E_BOSS_SKILL[2];
	private int[]				m_intervals = new int[2];
	private int[]				m_blocks = new int[2];

	/// <summary>
	/// While true, Attack, AttackReady, Damage, Victory and Lose return without doing anything;
	/// DAMAGE and ATTACK_READY are not busy, so a hit can interrupt a charging skill.
	/// </summary>
	public bool is_busy
	{
		get
		{
			return (m_state == STATE.ATTACKING) ||
					(m_state == STATE.VICTORY) ||
					(m_state == STATE.LOSE_0) ||
					(m_state == STATE.LOSE_1);
		}
	}

	void OnEnable()
	{
		ms_Instance = this;
		
		m_turn = 0;
		is_skill = false;

	}
	
	void OnDisable()
	{
		ms_Instance = null;
	}
	
	void Update()
	{
		m_elapsedTime += Time.deltaTime;
		
		switch (m_state)
		{
		case STATE.ATTACKING:
			if (!anim.isPlaying)
			{
				m_state = STATE.IDLE;
				m_elapsedTime = 0.0f;
				anim.Play("halmangDefault");
			}
			break;
			
		case STATE.DAMAGE:
			if (!anim.isPlaying)
			{
				// A skill that was charging when the hit landed goes back to its ready animation
				// once the damage animation ends, rather than dropping to idle.
				if (is_skill)
				{
					AttackReady();
				}
				else
				{
					m_state = STATE.IDLE;
					m_elapsedTime = 0.0f;
					anim.Play("halmangDefault");
				}
			}
			break;
			
		// LOSE_0 lasts one frame: Lose stops and samples the current animation, and the next
		// Update starts the "Lose" clip.
		case STATE.LOSE_0:
			m_state = STATE.LOSE_1;
			anim.Play("Lose");
			break;
			
		case STATE.LOSE_1:
			if (!anim.isPlaying)
			{
				m_state = STATE.HIDE;
				m_elapsedTime = 0.0f;
				
				// Deactivating runs OnDisable, which clears Instance.
				gameObject.SetActive(false);
			}
			break;
			
		default:
			break;
		}
	}
	
	public void Show()
	{
		DocBundleInfo info = Object_Ball_List.Instance.game.info;
		m_turn = 0;
		m_skill_index = 0;
		m_skill_count = 0;

		// Slots are packed from index 0, so if only the second skill type is set it lands in slot
		// 0 and m_skill_count becomes 1.
		if (info.boss_skill_type_1 != E_BOSS_SKILL.NONE)
		{
			m_skills[m_skill_count] = info.boss_skill_type_1;
			m_intervals[m_skill_count] = info.boss_skill_interval_1;
			m_blocks[m_skill_count] = info.boss_skill_count_1;
			m_skill_count++;
		}

		if (info.boss_skill_type_2 != E_BOSS_SKILL.NONE)
		{
			m_skills[m_skill_count] = info.boss_skill_type_2;
			m_intervals[m_skill_count] = info.boss_skill_interval_2;
			m_blocks[m_skill_count] = info.boss_skill_count_2;
			m_skill_count++;
		}

		anim.gameObject.SetActive(true);
	}

	public void Hide()
	{
		anim.gameObject.SetActive(false);
	}

	public void Wait()
	{
		m_state = STATE.IDLE;
		m_elapsedTime = 0.0f;
		anim.Play("halmangDefault");
	}

	public void Laugh()
	{
		SoundMgr.PlaySound(SOUND.BGS_NPC, "halmang_skill_ready");		// sound

		m_state = STATE.TUTORIAL;
		m_elapsedTime = 0.0f;
		anim.Play("AttackReady_Ball");
	}
	
	public void Attack()
	{
		if (is_busy)	return;
		
		m_state = STATE.ATTACKING;
		m_elapsedTime = 0.0f;
		is_skill = false;
		anim.Play("Attack");
	}
	
	public void AttackReady()
	{
		if (is_busy)	return;

		// Each skill maps to its own ready clip; an unknown skill returns before the state change,
		// leaving state and is_skill as they were.
		switch (m_skills[m_skill_index])
		{
		case E_BOSS_SKILL.BUBBLE:
			anim.Play("AttackReady_Ball");
			break;
		case E_BOSS_SKILL.FIRE:
			anim.Play("AttackReady_Fire");
			break;
		case E_BOSS_SKILL.FOG:
			anim.Play("AttackReady_Fog");
			break;
		case E_BOSS_SKILL.ICE:
			anim.Play("AttackReady_Frozen");
			break;
		case E_BOSS_SKILL.JAM:
			anim.Play("AttackReady_Jam");
			break;
		case E_BOSS_SKILL.SKULL:
			anim.Play("AttackReady_Skull");
			break;
		case E_BOSS_SKILL.STONE:
			anim.Play("AttackReady_Stone");
			break;
		case E_BOSS_SKILL.THORN:
			anim.Play("AttackReady_Needle");
			break;
		case E_BOSS_SKILL.WOOD1:
			anim.Play("AttackReady_Wood01");
			break;
		case E_BOSS_SKILL.WOOD2:
			anim.Play("AttackReady_Wood02");
			break;
		default:
			return;
		}

		m_state = STATE.ATTACK_READY;
		m_elapsedTime = 0.0f;
		is_skill = true;
	}
	
	public void Damage()
	{
		if (is_busy)	return;

		// The damage sound plays only when entering DAMAGE, so repeated hits during one damage
		// animation restart the clip without repeating the sound.
		if (m_state != STATE.DAMAGE)
		{
			SoundMgr.PlaySound(SOUND.BGS_NPC, "halmang_damage");		// sound
		}
		
		m_state = STATE.DAMAGE;
		m_elapsedTime = 0.0f;
		anim.Play("Damage");
		anim.Sample();
	}
	
	public void Victory()
	{
		if (is_busy)	return;

		m_state = STATE.VICTORY;
		m_elapsedTime = 0.0f;
		anim.Play("Victory");
		anim.Sample();
	}
	
	public void Lose()
	{
		if (is_busy)	return;
		
		SoundMgr.PlaySound(SOUND.BGS_NPC, "halmang_lose");		// sound

		m_state = STATE.LOSE_0;
		m_elapsedTime = 0.0f;
		anim.Stop();
		anim.Sample();
	}

	/// <summary>
	/// With interval 3: calls 1 and 2 do nothing, call 3 plays the ready sound and animation, and
	/// call 4 fires the skill and resets the count. With interval 0, the first call fires at once,
	/// with no ready step.
	/// </summary>
	public void Next()
	{
		m_turn++;		
		if (m_skill_count == 0)
		{
			return;
		}
		
		if (m_turn == m_intervals[m_skill_index])
		{
			SoundMgr.PlaySound(SOUND.BGS_NPC, "halmang_skill_ready");		// sound
			AttackReady();
			// Set here as well because AttackReady returns early while busy; the flag still marks
			// the skill as charged.
			is_skill = true;
		}
		else if (m_turn > m_intervals[m_skill_index])
		{
			E_BOSS_SKILL skill = m_skills[m_skill_index];
			switch (skill)
			{
			case E_BOSS_SKILL.FOG:
				SoundMgr.PlaySound(SOUND.BGS_NPC, "halmang_skill_fog");		// sound
				break;
				
			default:
				SoundMgr.PlaySound(SOUND.BGS_NPC, "halmang_skill_active");		// sound
				break;
			}

			Attack();
			// The ball list is told to wait for Config.boss_block_time, covering the attack and
			// the projectiles.
			Object_Ball_List.Instance.WaitBoss(Config.boss_block_time);
			UseSkill(skill, m_blocks[m_skill_index]);

			is_skill = false;
			m_turn = 0;
			
			if (m_skill_count == 2)
			{
				// With two skills the active slot alternates 0, 1, 0, ...; with one skill it stays
				// 0.
				m_skill_index = (m_skill_index + 1) % 2;
			}
		}
	}
	

	/// <summary>
	/// Converts the skill into the cell type the projectiles will carry. BUBBLE maps to EMPTY,
	/// which Object_Missile_Block.Play replaces with a random color. FOG spawns its effect,
	/// switches the ball list into fog and launches no blocks.
	/// </summary>
	private void UseSkill(E_BOSS_SKILL _skill, int _cnt)
	{
		E_CELL cell_type;
		switch (_skill)
		{
		case E_BOSS_SKILL.BUBBLE:
			cell_type = E_CELL.EMPTY;
			break;
			
		case E_BOSS_SKILL.FIRE:
			cell_type = E_CELL.FIRE;
			break;
			
		case E_BOSS_SKILL.FOG:
			{
				Transform fog = (Transform)Instantiate(SceneGame.Instance.prefab_effect_fog);
				fog.parent = SceneGame.Instance.pool;
				Util.InitEffectPos(fog, transform.localPosition);
				Object_Ball_List.Instance.Fog(true);
			}
			return;
			
		case E_BOSS_SKILL.ICE:
			cell_type = E_CELL.ICE_1;
			break;
			
		case E_BOSS_SKILL.JAM:
			cell_type = E_CELL.JAM;
			break;
		case E_BOSS_SKILL.SKULL:
			cell_type = E_CELL.SKELETON;
			break;		
		case E_BOSS_SKILL.STONE:
			cell_type = E_CELL.STONE;
			break;
		case E_BOSS_SKILL.THORN:
			cell_type = E_CELL.THORN;
			break;
		case E_BOSS_SKILL.WOOD1:
			cell_type = E_CELL.WOOD;
			break;
		case E_BOSS_SKILL.WOOD2:
			cell_type = E_CELL.WOOD_2;
			break;
		default:
			return;
		}
		
		List<int> targets;
		_FindTargetPos(_cnt, out targets);

		foreach (int pos in targets)
		{
			int col = Util.MakeCol(pos);
			int row = Util.MakeRow(pos);
			// Each block is created off screen at y 1000, and Play then moves it to its start
			// point.
			Transform block = (Transform)Instantiate(Root.Instance.prefab_object_block, 
				new Vector3(0.0f, 1000.0f, 0.0f), Quaternion.identity);
			block.parent = Root.Instance.pool_effect_over_ui;
			block.localScale = Vector3.one;
				
			Object_Missile_Block block_object = block.GetComponent<Object_Missile_Block>();
			block_object.Play(cell_type, row, col);
		}
	}
	
	/// <summary>
	/// Collects up to _count distinct positions. It tries at most 12 random balls and discards
	/// duplicates, so the list can be shorter than _count. pos_list holds up to seven candidates,
	/// and cnt tells how many GetEmptyPos filled.
	/// </summary>
	private void _FindTargetPos(int _count, out List<int> _list)
	{
		_list = new List<int>();
		int[] pos_list = new int[]{0, 0, 0, 0, 0, 0, 0};

		for (int i = 0, loop = 0; (i < _count) && (loop < 12); loop++)
		{
			Object_Ball ball = Object_Ball_List.Instance.GetRandomBall();
			int cnt = Object_Ball_List.Instance.GetEmptyPos(ball, pos_list);
			int pos = pos_list[Random.Range(0, cnt)];
			if (_list.Contains(pos) == false)
			{
				_list.Add(pos);
				i++;
			}
		}
	}
}
