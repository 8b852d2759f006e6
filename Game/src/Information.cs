/*
 * Keeps the game's shared state in one object that persists across scenes and is reached through
 * the static Instance set in Awake. The state covers the player and friend registries, stage
 * progress, currencies, the current round's results, item prices, mail, events, rankings and store
 * entries. It also reads and writes that state as UTF-16 text files under persistentDataPath.
 * Awake sets the defaults and loads the map file. LoadLocalData then builds the folder tree, seeds
 * the store, reads save/data.txt or resets and rewrites it, and applies the sound and alarm
 * settings. After a stage, OnStageClear_0 scores the round and must run before OnStageClear_1,
 * which banks its coins and banana reward.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SimpleJSON;
using Raldevex;

/** @brief 게임 정보 보존 및 저장을 관리합니다. */
public class Information : MonoBehaviour
{
	#region ====[유저]

	/** 자신 데이터 */
	private DocUserData m_user_mine;
	/** 친구(아웃) ID기반 사전 */
	public Dictionary<string, DocUserData> user_outgame_by_id = new Dictionary<string, DocUserData>();

	/** 친구(아웃) 인덱스기반 사전 */
	public Dictionary<int, DocUserData> user_outgame_by_index = new Dictionary<int, DocUserData>();

	/** 친구(아웃) 카운트 */
	private int m_user_outgame_cnt = 0;

	/** 친구(인) ID기반 사전 */
	public Dictionary<string, DocUserData> user_ingame_by_id = new Dictionary<string, DocUserData>();

	/** 친구(인) 인덱스기반 사전 */
	public Dictionary<int, DocUserData> user_ingame_by_index = new Dictionary<int, DocUserData>();

	/** 친구(인) 카운트 */
	private int m_user_ingame_cnt = 0;

	/** 친구 통합(아웃/인) 사전 */
	public Dictionary<string, DocUserData> user_list_all = new Dictionary<string, DocUserData>();


	/** 자신 데이터 얻기 */
	public DocUserData user_mine { get { return m_user_mine; } }
	/** 친구(아웃) 인원수 얻기 */
	public int user_outgame_cnt { get { return m_user_outgame_cnt; } }
	/** 친구(인) 인원수 얻기 */
	public int user_ingame_cnt { get { return m_user_ingame_cnt; } }

	/** 자신 또는 친구 데이터가 있는지 확인 */
	public bool User_Contains(string _sns_id)
	{
		// user_list_all holds the player and both friend groups together, so this is true for an
		// id registered in any group. Every Add method checks it, which keeps each id in at most
		// one group.
		return user_list_all.ContainsKey(_sns_id);
	}
	
	/** 자신 데이터 등록 [중복 없는 경우 return. 중복 있는 경우 null] */
	public DocUserData User_Mine_Add(DocUserData data)
	{
		// m_user_mine is replaced before the duplicate check. When null is returned because the id
		// is already known, user_mine still points to the new object while user_list_all keeps the
		// earlier entry.
		m_user_mine = data;

		if (User_Contains(data.sns_id) == false)
		{
			user_list_all.Add(data.sns_id, data);
			return data;
		}

		return null;
	}

	/** 자신 또는 친구 데이터 ID기반 얻기 [있는 경우 return. 없는 경우 null] */
	public DocUserData User_Get(string user_id)
	{
		// Dictionary lookups throw on a null key, so a null id is answered with null before
		// reaching TryGetValue.
		if (user_id == null) return null;

		DocUserData value = null;

		user_list_all.TryGetValue(user_id, out value);

		return value;
	}
		
	/** 친구 데이터 탈퇴 */
	public void User_Clear()
	{
		// Clears the player and both friend groups along with their counters, so the next
		// InUser_Add or OutUser_Add starts numbering from index 0 again.
		m_user_mine = null;

		m_user_ingame_cnt = 0;
		user_ingame_by_id.Clear();
		user_ingame_by_index.Clear();

		m_user_outgame_cnt = 0;
		user_outgame_by_id.Clear();
		user_outgame_by_index.Clear();

		user_list_all.Clear();
	}

	/** 친구(인) 데이터 등록 [중복 없는 경우 return. 중복 있는 경우 null] */
	public DocUserData InUser_Add(DocUserData data)
	{
		if (User_Contains(data.sns_id) == false)
		{
			// The count is raised before the index insert, so the index key is count minus one:
			// the first friend gets index 0, the second gets 1. Nothing removes single entries, so
			// the keys stay 0 to cnt-1 in insertion order.
			m_user_ingame_cnt ++;
			user_list_all.Add(data.sns_id, data);
			user_ingame_by_id.Add(data.sns_id, data);
			user_ingame_by_index.Add(m_user_ingame_cnt - 1, data);

			return data;
		}

		return null;
	}

	/** 친구(인) 데이터 ID기반 얻기 [있는 경우 return. 없는 경우 null] */
	public DocUserData InUser_Get_ID(string user_id)
	{
		// Only in-game friends are searched. The player's own id or an out-game friend's id
		// returns null here even when User_Get would find it.
		DocUserData value = null;

		user_ingame_by_id.TryGetValue(user_id, out value);
		
		return value;
	}

	/** 친구(아웃) 데이터 등록 [중복 없는 경우 return. 중복 있는 경우 null] */
	public DocUserData OutUser_Add(DocUserData data)
	{
		if (User_Contains(data.sns_id) == false)
		{
			// Works like InUser_Add with its own counter and index range. An id already registered
			// as the player or as an in-game friend is rejected with null.
			m_user_outgame_cnt ++;
			user_list_all.Add(data.sns_id, data);
			user_outgame_by_id.Add(data.sns_id, data);
			user_outgame_by_index.Add(m_user_outgame_cnt - 1, data);
			
			return data;
		}
		
		return null;
	}
	
	/** 친구(아웃) 데이터 ID기반 얻기 [있는 경우 return. 없는 경우 null] */
	public DocUserData OutUser_Get_ID(string user_id)
	{
		DocUserData value = null;
		
		user_outgame_by_id.TryGetValue(user_id, out value);
		
		return value;
	}
	#endregion
	
	#region ====[멤버변수]

	/// <summary>
	/// Null until Awake of the first Information component runs. Each later Awake replaces it.
	/// </summary>
	public static Information Instance  { get { return ms_Instance;  } }

	public bool first_installed 		       { set; get; } // 최초 설치/실행 여부

	/// <summary>
	/// Static, so it is shared by all instances. Awake sets it back to 0.
	/// </summary>
	public static int common_ui_count 	       { set; get; } // 일부 UI 터치 잠금

	public MAP_ACTION map_action               { set; get; } // 맵 모드
	
	public int selected_week_number			   { set; get; } // 에피소드 페이지에서 선택한 주간미션 번호
	
	public int selected_episode                { set; get; } // 맵 모드 에핌
	public int selected_stage                  { set; get; } // 맵 모드 스테이지
	public int playing_episode                 { set; get; } // 게임 모드 에핌
	public int playing_stage                   { set; get; } // 게임 모드 스테이지
	public int cleared_episode                 { set; get; } // 클리어한 최고 에피소드
	
	public int cleared_stage                   { set; get; } // 클리어한 최고 스테이지

	/// <summary>
	/// Derived from the highest cleared pair, with stage 9 ending an episode. For example,
	/// cleared_episode 3 with cleared_stage 9 gives episode 4 stage 1, and cleared_stage 4 gives
	/// episode 3 stage 5. The Awake defaults of 1 and 0 give episode 1 stage 1.
	/// </summary>
	public int current_episode { get { return (cleared_stage >= 9) ? cleared_episode + 1 : cleared_episode; }} // 현재 에피소드
	public int current_stage   { get { return (cleared_stage >= 9) ?                 1   :  cleared_stage + 1;   }} // 현재 스테이지

	public int banana_value             	   { set; get; } // 바나나 개수
	public DateTime banana_update_time  	   { set; get; } // 바나나 최신 시각
	
	public int coin_value               	   { set; get; } // 코인 개수

	public int invite_value						{ set; get; } // 친구 초대 개수

	private bool[] m_episode_locked					  = new bool[128]; /**< 맵에서 각 에피소드 잠금 여부 [플레이 최고 스테이지 미만 unlock] */

	/// <summary>
	/// Returns the array itself, so writes by callers change the stored lock state. Awake marks all
	/// 128 entries locked.
	/// </summary>
	public bool[] episode_locked                     { get { return m_episode_locked; } }

	public bool use_guide 								{ set; get; } // 아이템: 유도선
	public bool use_bomb                                { set; get; } // 아이템: 폭탄
	public bool use_rainbow                             { set; get; } // 아이템: 레인보우
	public bool use_shield                              { set; get; } // 아이템: 방패
	public bool use_telescope                           { set; get; } // 아이템: 돋보기

	public int  game_key                                { set; get; } // 플레이 키
	public int  game_boss_hp_active                     { set; get; } // 보스 단계
	public int  game_boss_hp_show                       { set; get; } // 보스 외부단계
	public int  game_drop_total							{ set; get; } // 제거한 공 개수
	public int  game_score								{ set; get; } // 획득한 점수
	public int  game_stars								{ set; get; } // 획득한 별 개수

	private int m_game_coin                      = 0; // 획득한 코인 개수 (온라인에 저장 X)
	/// <summary>
	/// Starts as the complement of 0, so the pair is consistent with m_game_coin's initial 0.
	/// </summary>
	private int m_game_coin_xor                  = ~0; // game_coin을 역산한 값

	public int game_coin { get 
		{ 
			// The getter requires m_game_coin to equal the bitwise NOT of m_game_coin_xor. If one
			// of them changed without the other, it shows the ERR_MEM_HACK message and returns the
			// value rebuilt from the complement. For example, setting 40 stores 40 and ~40 = -41,
			// and ~(-41) gives back 40.
			if (m_game_coin != ~m_game_coin_xor) { Root.Instance.ShowMessageBox(E_MESSAGE.ERR_MEM_HACK); return ~m_game_coin_xor; }
			return m_game_coin; 
		}
		set 
		{ 
			// Both fields must be written together. Assigning only m_game_coin would fail the
			// check on the next read.
			m_game_coin_xor = ~value;
			m_game_coin = value;
		}
	}

	public bool game_is_current                         { set; get; } // 현재 에피소드, 스테이지 여부
	public bool game_is_high_score                      { set; get; } // 고득점 최고스코어 여부
	public bool game_next_episode                       { set; get; } // 다음 에피소드 여부
	public bool game_next_stage                         { set; get; } // 다음 스테이지 여부

	private int m_game_bullet_remain             = 0; // 남은 탄 개수
	private int m_game_bullet_remain_xor         = ~0; // game_bullet_remain을 역산한 값

	public int game_bullet_remain { get 
		{ 
			// Uses the same complement pair as game_coin. A mismatch shows ERR_MEM_HACK and
			// returns the value recovered from m_game_bullet_remain_xor.
			if (m_game_bullet_remain != ~m_game_bullet_remain_xor) { Root.Instance.ShowMessageBox(E_MESSAGE.ERR_MEM_HACK); return ~m_game_bullet_remain_xor; }
			return m_game_bullet_remain; 
		}
		set 
		{ 
			m_game_bullet_remain_xor = ~value;
			m_game_bullet_remain = value;
		}
	}

	public E_CELL[] game_collect_color        = new E_CELL[2]; // 수집 색깔 (instance: in/out of frustum)
	public int[]    game_collect_remain       = new int[2]; // 남은 수집 개수 (instance: in/out of frustum)
	public int      game_collect_type_count              { set; get; } // 수집 개수 및 종류

	public Dictionary<E_ITEM, int> game_loss_data         = new Dictionary<E_ITEM, int>(); // 게임에서 사용한 아이템 개수

	/// <summary>
	/// Filled only by RegisterItemPrice. Both maps hold the same price_info objects, one keyed by
	/// store number and one by item kind.
	/// </summary>
	private Dictionary<int, price_info> price_from_no     = new Dictionary<int, price_info>(); // 아이템 price정보 (item_no기반)
	private Dictionary<E_ITEM, price_info> price_from_id  = new Dictionary<E_ITEM, price_info>(); // 아이템 price정보 (item_id기반)

	public List<invite_info> invite_send                  = new List<invite_info>();
	public List<InfoMail_Recv> mail_recv                  = new List<InfoMail_Recv>();
	public List<InfoMail_Send> mail_send 				  = new List<InfoMail_Send>();
	public bool mail_updated     						  { set; get; }
	
	public Dictionary<E_ITEM, int> save_item              = new Dictionary<E_ITEM, int>(); // 아이템 카운트 (key: item_id; value: count)
	public Dictionary<E_ITEM, int> bonus_item             = new Dictionary<E_ITEM, int>(); // 이벤트보상/메일 아이템 카운트 (key: item_id; value: count)

	/// <summary>
	/// Defaults to true. Only the property writes it.
	/// </summary>
	private bool m_event_visible                          = true; // 진행중인 이벤트 뷰 활성화
	public bool event_visible                             { get { return m_event_visible; } set { m_event_visible = value; } }
	public List<InfoEvent> event_list 					  = new List<InfoEvent>(); // 진행중인 이벤트 카운트
	public List<E_EVENT> event_complete 				  = new List<E_EVENT>(); // 완료한 이벤트
	public int event_index								  { set; get; }

	public List<E_EVENT> event_hidden                     = new List<E_EVENT>(); // 이벤트 더보기 리스트

	public Dictionary<int, InfoRank> rank_cur_list_rank    = new Dictionary<int, InfoRank>(); // 이번주 고득점보상 순위 (key: rank)
	public Dictionary<string, InfoRank> rank_cur_list_id   = new Dictionary<string, InfoRank>(); // 이번주 고득점보상 순위 (key: sns_id)
	public int rank_cur_date 							  { set; get; }
	public bool rank_cur_one_page                         { set; get; }
	public int rank_cur_mine                              { set; get; }
	public int rank_cur_total                             { set; get; }
	
	public Dictionary<int, InfoRank> rank_past_list_rank  = new Dictionary<int, InfoRank>(); // 지난주 고득점보상 순위 (key: rank)
	public Dictionary<string, InfoRank> rank_past_list_id = new Dictionary<string, InfoRank>(); // 지난주 고득점보상 순위 (key: sns_id)
	public int rank_past_date 							  { set; get; }
	public bool rank_past_one_page                        { set; get; }
	public int rank_past_mine                             { set; get; }
	public int rank_past_total                            { set; get; }

	public DocAccountInfo save_info                       = new DocAccountInfo(); // 사용자 세팅 정보
	public Dictionary<E_MESSAGE, int> save_cfg            = new Dictionary<E_MESSAGE, int>(); // 설정 정보 (key: message_id)
	public DocMapInfo map_info                            = new DocMapInfo(); // 맵 정보
	public Dictionary<int, DocIslandInfo> island_list     = new Dictionary<int, DocIslandInfo>(); // 에피소드 섬 정보 (key: episode)
	public Dictionary<E_STORE, DocStoreData> store_list   = new Dictionary<E_STORE, DocStoreData>(); // 상점 정보 (key: E_STORE)
	#endregion

	#region ====[유니티 상속]

	private static Information ms_Instance = null;

	void Awake()
	{
		// Instance is assigned first because LoadMapInfoData below reaches map_info and
		// island_list through Information.Instance.
		ms_Instance = this;

		common_ui_count = 0;

		// These are the same starting progress values that ResetData applies. Together they give
		// current_episode 1 and current_stage 1.
		cleared_episode = 1;
		cleared_stage = 0;

		for (int i = 0; i < m_episode_locked.Length; ++i)
		{
			m_episode_locked[i] = true;
		}

		// A missing or unreadable map file just leaves map_info and island_list as constructed,
		// since the return value is ignored.
		LoadMapInfoData();
		
		// Keeps this object and its state alive when scenes change.
		DontDestroyOnLoad(gameObject);
	}

	/** @brief 저장된 모든 데이터 초기화 */
	public void Clear()
	{
		// Empties the per-account collections, coin_value and event state, then clears all users.
		// bonus_item, save_cfg, store_list, the rank lists, map_info, banana_value and the game_
		// round values are not changed here.
		game_loss_data.Clear();
		
		price_from_no.Clear();
		price_from_id.Clear();

		invite_send.Clear();

		mail_recv.Clear();
		mail_send.Clear();

		save_item.Clear();

		event_complete.Clear();

		Information.Instance.coin_value = 0;

		Information.Instance.event_index = 0;
		Information.Instance.event_complete.Clear();
		Information.Instance.event_list.Clear();

		User_Clear();
	}
	#endregion

	#region ====[캐시관련]

	/** @brief 임시 이미지 파일을 삭제합니다. */
	public void DeleteTempFiles()
	{
		// Deletes only the files directly inside image/temp and leaves subfolders alone. The
		// folder must exist, which LoadLocalData ensures, or GetFiles throws
		// DirectoryNotFoundException.
		DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath + "/image/temp");
		
		foreach (FileInfo fi in di.GetFiles())
		{
			fi.Delete();
		}
	}

	/** @brief 캐시 파일을 모두 삭제합니다. */
	public void DeleteSavedFiles()
	{
		// Removes every file and subfolder under persistentDataPath, including saves,
		// map_info.pak, invite tokens and purchase signatures. A later LoadLocalData recreates the
		// folders and, finding no data.txt, resets and rewrites the defaults.
		DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath);
		
		foreach (FileInfo fi in di.GetFiles())
		{
			fi.Delete();
		}
		
		foreach (DirectoryInfo _di in di.GetDirectories())
		{
			_di.Delete(true);
		}
	}
	#endregion

	#region ====[게임클리어 처리]

	public void OnStageClear_0(int _episode, int _stage)
	{
		// The score is captured here for the high-score comparison against the saved stage record
		// below.
		int _score = game_score;

		// 별 지급
		game_stars = 1;

		// Thresholds are tested from highest to lowest, so the first match wins. With
		// score_1=1000, score_2=2000 and score_3=3000, a score of 2500 gives 2 stars and 30 coins.
		// A score below score_1 keeps the 1 star set above and adds no coins. Coins go through the
		// game_coin property, so its check pair stays in step.
		if (Information.Instance.game_score >= Object_Ball_List.Instance.game.info.score_3)  // 별3
		{
			game_stars = 3;

			Information.Instance.game_coin += 50;
		}
		else if (Information.Instance.game_score >= Object_Ball_List.Instance.game.info.score_2)  // 별2
		{
			game_stars = 2;

			Information.Instance.game_coin += 30;
		}
		else if (Information.Instance.game_score >= Object_Ball_List.Instance.game.info.score_1)  // 별1
		{
			game_stars = 1;

			Information.Instance.game_coin += 10;
		}


		// 플레이 도전 판단
		game_next_stage = false;
		game_next_episode = false;
		
		// Progress only advances when the round was the current stage. Stage 9 ends an episode, so
		// it raises the next-episode flag instead of the next-stage flag. Replaying an older stage
		// leaves both flags false and cleared_* unchanged.
		if (Information.Instance.game_is_current)
		{
			if (_stage >= 9)
			{
				game_next_stage = false;
				game_next_episode = true;
			}
			else
			{
				game_next_stage = true;
				game_next_episode = false;
			}
			
			// Overwriting the cleared pair with the just-cleared stage moves current_episode and
			// current_stage forward. For example, clearing 2/9 makes the current stage 3/1.
			Information.Instance.cleared_episode = _episode;
			Information.Instance.cleared_stage = _stage;
		}
		
		DocSaveStageData _value;
		// A stage with no saved record counts as a new high score. Otherwise only a strictly
		// higher score counts, so an equal score does not. This method only ever sets
		// game_is_high_score to true, so a value left from an earlier round stays true.
		if (!LoadStageData(_episode, _stage, out _value))
		{
			game_is_high_score = true;
		}
		else
		{
			if (_value.score < _score)
			{
				_value.score = _score;
				_value.stars = game_stars;
				
				game_is_high_score = true;
			}
		}
	}

	public void OnStageClear_1()
	{
		// Resets Root.Instance.last_weekly_update_time to DateTime.MinValue whenever the stage
		// played was stage 0.
		if (Information.Instance.playing_stage == 0)
		{
			Root.Instance.last_weekly_update_time = DateTime.MinValue;
		}
		
		// Banks the round's coins, including the star bonus from OnStageClear_0. For this reason
		// OnStageClear_0 must have run first, as it also sets the game_is_high_score and
		// game_stars values read below.
		coin_value += game_coin;
		
		if (Information.Instance.game_is_high_score && Information.Instance.game_stars >= 3)
		{
			// The reward is capped at Config.max_energy. For example, with a cap of 5, 4 bananas
			// become 5 and 5 bananas stay at 5.
			Information.Instance.banana_value = Mathf.Min(Config.max_energy, Information.Instance.banana_value + 1);
		
			// The time is stamped whenever the count is at the cap after the increment, including
			// when it was already full.
			if (Information.Instance.banana_value == Config.max_energy)
			{
				Information.Instance.banana_update_time = System.DateTime.Now;
			}
		}
	}
	#endregion

	#region ====[저장/불러오기]

	/** @brief 저장된 맵 정보 불러오기 */
	public bool LoadMapInfoData()
	{
		// Reads UTF-16 text, the same encoding SaveMapInfoData writes. The file is a JSON object
		// whose map_info value and island_info elements are each encrypted strings.
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string file_name = "map_info.pak";
		string pref_path = string.Format("{0}/import/{1}", Application.persistentDataPath, file_name);
		
		if (File.Exists(pref_path))
		{
			TextReader tr = new StreamReader(pref_path, encoding);
			
			JSONNode data = JSONNode.Parse(tr.ReadToEnd());
			tr.Close();
			if (data != null)
			{
				// Each encrypted string is passed through Util.Decrypt and then parsed as its own
				// JSON before initializing the document.
				Information.Instance.map_info.Initialize(JSONNode.Parse(Util.Decrypt(data["map_info"])));

				// Clearing first makes a reload replace the islands. Dictionary.Add throws
				// ArgumentException if two islands report the same episode.
				Information.Instance.island_list.Clear();

				foreach(JSONNode N in data["island_info"].AsArray)
				{
					var value = new DocIslandInfo();
					value.Initialize(JSONNode.Parse(Util.Decrypt(N)));

					Information.Instance.island_list.Add(value.episode, value);
				}

				return true;
			}	
		}
		
		// Returns false when the file is missing or JSONNode.Parse gives null. In both cases the
		// existing map data is left untouched.
		return false;
	}
	
	/** @brief 맵 정보 저장하기 */
	public void SaveMapInfoData(string _source)
	{
		// Writes _source as-is in UTF-16, overwriting any earlier file. The caller must pass the
		// full JSON in the shape LoadMapInfoData expects, and nothing is reloaded here.
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string import_path = Application.persistentDataPath + "/import";
		string save_path = Application.persistentDataPath + "/import/map_info.pak";
		
		if (!Directory.Exists(import_path))
		{
			Directory.CreateDirectory(import_path);
		}
		
		TextWriter tw = new StreamWriter(save_path, false, encoding);
		tw.WriteLine(_source);
		tw.Close();
		tw.Dispose();
	}

	/** @brief 저장된 설정 및 계정/친구 정보 불러오기 */
	public void LoadLocalData()
	{
		// Creates every folder the other save, image, invite and purchase methods write into.
		// Those writers assume the folders already exist.
		string[] dirs = new string[]{
			Application.persistentDataPath + "/image",
			Application.persistentDataPath + "/image/temp",
			Application.persistentDataPath + "/import",
			Application.persistentDataPath + "/import/Database",
			Application.persistentDataPath + "/import/event_banner",
			Application.persistentDataPath + "/import/event_page",
			Application.persistentDataPath + "/import/map_background",
			Application.persistentDataPath + "/import/stage_background",
			Application.persistentDataPath + "/import/weekly_update",
			Application.persistentDataPath + "/invite",
			Application.persistentDataPath + "/purchase",
			Application.persistentDataPath + "/save",
			Application.persistentDataPath + "/save/guest",
			Application.persistentDataPath + "/save/facebook"
		};
		
		foreach (var path in dirs)
		{
			if (Directory.Exists(path)) continue;
			Directory.CreateDirectory(path);
		}
		
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string save_path = Application.persistentDataPath + "/save";
		string pref_path = Application.persistentDataPath + "/save/data.txt";
		
		if (!Directory.Exists(save_path))
		{
			Directory.CreateDirectory(save_path);
		}
		
		// Seeds default price text per platform before the saved data is read. _InitStoreItem only
		// adds missing entries, so later calls do not reset them and SetStoreItem can replace the
		// text.
		if (Application.platform == RuntimePlatform.Android)
		{
			_InitStoreItem(E_STORE.COIN_001000, "₩ 1,100");
			_InitStoreItem(E_STORE.COIN_005000, "₩ 5,500");
			_InitStoreItem(E_STORE.COIN_010000, "₩ 11,000");
			_InitStoreItem(E_STORE.COIN_020000, "₩ 22,000");
			_InitStoreItem(E_STORE.COIN_050000, "₩ 55,000");
		}
		else
		{
			_InitStoreItem(E_STORE.COIN_001000, "$0.99");
			_InitStoreItem(E_STORE.COIN_005000, "$4.99");
			_InitStoreItem(E_STORE.COIN_010000, "$9.99");
			_InitStoreItem(E_STORE.COIN_020000, "$19.99");
			_InitStoreItem(E_STORE.COIN_050000, "$49.99");
		}
		
		// A reset happens when data.txt is absent or when save_info decrypts to one character or
		// fewer. If the file exists but JSONNode.Parse returns null, reset stays false, so nothing
		// is loaded and nothing is rewritten.
		bool reset = false;
		if (File.Exists(pref_path))
		{
			// 저장목록 로드
			TextReader tr = new StreamReader(pref_path, encoding);
			string text = tr.ReadToEnd();
			var data = JSONNode.Parse(text);
			tr.Dispose();

			if (data != null)
			{
				// ── 계정정보
				string value = (string)data["save_info"];
				string decode = Util.Decrypt(value);
				
				// When this test fails, the friends, config and hidden events are all skipped and
				// the defaults are written over the file.
				if (decode.Length > 1)
				{
					save_info.Initialize(JSONNode.Parse(decode));

					// ── 친구 정보
					foreach(JSONNode N in data["save_friends"].AsArray)
					{
						// Each friend is decrypted and parsed separately, and entries that fail to
						// parse are skipped. InUser_Add drops repeated sns_ids, so only the first
						// copy of an id is kept.
						JSONNode _data = JSONNode.Parse(Util.Decrypt(N));
						if (_data == null) continue;

						DocUserData _new = new DocUserData();
						_new.Initialize(_data);
						
						InUser_Add(_new);
					}

					// ── 환경 변수
					foreach(JSONNode N in data["save_cfg"].AsArray)
					{
						// Config values are stored as strings. A value that is not a number
						// becomes 0 through TryParse, which ApplyConfigData reads as "on".
						string sid = N["id"];
						string svalue = N["value"];
						
						E_MESSAGE id = MESSAGE.Parse(sid);
						int iv = 0; int.TryParse(svalue, out iv);
						
						SetConfigValue(id, iv);
					}

					// ── 가격표
					foreach(JSONNode N in data["save_store"].AsArray)
					{
						var v1 = new DocStoreData();
						v1.Initialize(N);
					}

					// ── 이벤트 더보기
					event_hidden.Clear();

					// Names are mapped by EVENT.Parse, and any that come back as NONE are dropped.
					foreach(JSONNode N in data["event_hidden"].AsArray)
					{
						E_EVENT e_id = EVENT.Parse(N);
						if (e_id == E_EVENT.NONE) continue;

						event_hidden.Add(e_id);
					}
				}
				else
				{
					reset = true;
				}
			}
		}
		else
		{
			// 저장된 값이 없으면 초기화
			reset = true;
		}
		
		// 초기화
		if (reset)
		{
			// ResetData runs before SaveLocalData so that the rewritten file holds the default
			// language and blind settings.
			ResetData();
		}
		
		if (reset)
		{
			SaveLocalData();   	
		}	

		// Runs on every path, so sound and alarm follow either the loaded or the default config.
		Instance.ApplyConfigData();
	}
	
	/** @brief 설정 및 계정/친구 정보 저장하기 */
	public void SaveLocalData()
	{	
		// Builds the JSON text by hand in the layout LoadLocalData reads. icnt decides whether
		// each element is led by a space or a comma. Only in-game friends are written; out-game
		// friends and the player's own entry are not stored here.
		int icnt = 0;
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string pref_path = Application.persistentDataPath + "/save/data.txt";
		string[] dirs = new string[]{
			Application.persistentDataPath + "/save",
			Application.persistentDataPath + "/save/guest"
		};
		
		foreach (var path in dirs)
		{
			if (Directory.Exists(path)) continue;
			Directory.CreateDirectory(path);
		}
		
		TextWriter tw = new StreamWriter(pref_path, false, encoding);
		
		tw.WriteLine("{");
		
		// ── 계정정보(sns연동 값 저장)
		tw.WriteLine("\t\"save_info\":\"{0}\"," , Util.Encrypt(save_info.ToString()));
		
		// ── 친구정보
		tw.WriteLine("\t\"save_friends\":[");
		// Each friend is encrypted on its own, matching the per-element decrypt in LoadLocalData.
		foreach (var N in user_ingame_by_id.Values)
		{
			if (icnt == 0) tw.Write("\t ");
			else           tw.Write("\t,");
			
			tw.Write("\"");
			tw.Write(Util.Encrypt(N.ToString()));
			tw.WriteLine("\"");
			
			icnt ++;
		}
		tw.WriteLine("\t],");
		
		// ── 설정값정보
		tw.WriteLine("\t\"save_cfg\":[");
		
		icnt = 0;
		foreach (E_MESSAGE id in save_cfg.Keys)
		{
			int value = save_cfg[id];
			if (icnt == 0) tw.Write("\t ");
			else           tw.Write("\t,");
			// The enum key is written by name and the number as a quoted string. MESSAGE.Parse and
			// int.TryParse read them back.
			tw.WriteLine(string.Format("{{\"id\":\"{0}\",\"value\":\"{1}\"}}", id, value));
			
			icnt ++;
		}
		tw.WriteLine("\t],");
		
		// ── 이벤트 더보기
		tw.WriteLine("\t\"event_hidden\":[");

		icnt = 0;
		// Hidden events are written as quoted enum names for EVENT.Parse to map back.
		foreach (E_EVENT e_id in event_hidden)
		{
			if (icnt == 0) tw.Write("\"{0}\"", e_id);
			else           tw.Write(",\"{0}\"", e_id);
			
			icnt ++;
		}
		tw.WriteLine("],");
	
		// ── fin
		tw.WriteLine("}");
		tw.Dispose();
		
		Debug.Log(pref_path);
	}
	
	/** @brief 초대 토큰값이 저장된 날로부터 31일 이내인지 확인 */
	public bool ContainsInviteToken(string _sns_token)
	{
		// The token file holds a yyyyMMdd date written by SaveInviteToken. A text that fails to
		// parse is treated as today, so the token counts as valid.
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string pref_path = string.Format("{0}/invite/{1}.txt", Application.persistentDataPath, _sns_token);
		
		if (!File.Exists(pref_path))
		{
			return false;
		}
		
		TextReader tr = new StreamReader(pref_path, encoding);
		string text = tr.ReadToEnd() ;
		tr.Close();
		
		// 초대받은 날짜
		DateTime invite_date;

		if (!DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out invite_date))
		{
			invite_date = System.DateTime.Now;
		}
		
		// The parsed date is midnight of the saved day, so the window ends at the start of day
		// D+31. For example, a token saved at 23:00 on day D is valid for just over 30 days.
		if (System.DateTime.Now > invite_date + TimeSpan.FromDays(31))
		{
			return false;
		}
		
		return true;
	}
	
	/** @brief 초대 토큰값 앱 설치 이후로 최초 유효하도록 저장하기 */
	public void SaveInviteToken(string _sns_token)
	{
		// The token is used directly as the file name in /invite, which must exist. Saving again
		// overwrites the date and restarts the 31-day window.
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string pref_path = string.Format("{0}/invite/{1}.txt", Application.persistentDataPath, _sns_token); 
		
		TextWriter tw = new StreamWriter(pref_path, false, encoding);
		tw.Write(System.DateTime.Now.ToString("yyyyMMdd"));
		tw.Close();
	}
	
	/** @brief 플레이 정보 불러오기 */
	public bool LoadStageData(int _episode, int _stage, out DocSaveStageData _value)
	{
		// The out value is always a new object, so callers get a non-null record even when false
		// is returned.
		_value = new DocSaveStageData();
		
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string pref_path;
		// The file path depends on the sign-in type: guest and Facebook each have their own
		// folder, and KAKAO uses the save root. Any other type gives an empty path, so File.Exists
		// fails and the method returns false.
		switch (Information.Instance.save_info.sns_type)
		{
		case E_SNS.GUEST: pref_path = string.Format("{0}/save/guest/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		case E_SNS.FACEBOOK: pref_path = string.Format("{0}/save/facebook/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		case E_SNS.KAKAO: pref_path = string.Format("{0}/save/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		default: pref_path = string.Empty; break;
		}

		// False means no record for this stage under the current sign-in type.
		if (!File.Exists(pref_path))
		{
			return false;
		}
		
		// 플레이기록 로드
		TextReader tr = new StreamReader(pref_path, encoding);
		string value_str = tr.ReadToEnd();
		tr.Dispose();
		
		// A file that does not parse also returns false, leaving _value with its defaults.
		JSONNode value_json = JSONNode.Parse(value_str);
		if (value_json != null)
		{
			_value.Initialize(value_json);
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Writes a record only when none exists, and returns false without changes otherwise. The new
	/// record has the given score and stars, an empty "[]" rank list and DateTime.MinValue in the
	/// same yyyy-MM-dd HH:mm format SaveStageData uses.
	/// </summary>
	public bool TouchStageData(int _episode, int _stage, int _score, int _star)
	{
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string save_path = Application.persistentDataPath + "/save";
		string pref_path;
		switch (Information.Instance.save_info.sns_type)
		{
		case E_SNS.GUEST: pref_path = string.Format("{0}/save/guest/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		case E_SNS.FACEBOOK: pref_path = string.Format("{0}/save/facebook/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		case E_SNS.KAKAO: pref_path = string.Format("{0}/save/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		default: pref_path = string.Empty; break;
		}
		
		if (File.Exists(pref_path))
		{
			return false;
		}
		
		// Only /save is created here. The per-sign-in subfolders come from LoadLocalData or
		// SaveStageData.
		if (!Directory.Exists(save_path))
		{
			Directory.CreateDirectory(save_path);
		}
		
		DocSaveStageData _value = new DocSaveStageData();
		_value.score = _score;
		_value.stars = _star;
		_value.rank_info = "[]";
		_value.rank_update_time = DateTime.MinValue.ToString("yyyy-MM-dd HH:mm");
		
		TextWriter tw = new StreamWriter(pref_path, false, encoding);
		tw.WriteLine(_value.ToString());
		tw.Dispose();
		
		return true;
	}
	
	/** @brief 플레이 정보 저장하기 */
	public void SaveStageData(int _episode, int _stage, string _rank_info)
	{
		// Always overwrites the stage record. Its score and stars are taken from the supplied rank
		// list, not from the round just played.
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string[] folders = new string[]{
			Application.persistentDataPath + "/save",
			Application.persistentDataPath + "/save/guest",
			Application.persistentDataPath + "/save/facebook"
		};
		
		foreach (var folder in folders)
		{
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
		}
		
		string pref_path;
		switch (Information.Instance.save_info.sns_type)
		{
		case E_SNS.GUEST: pref_path = string.Format("{0}/save/guest/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		case E_SNS.FACEBOOK: pref_path = string.Format("{0}/save/facebook/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		case E_SNS.KAKAO: pref_path = string.Format("{0}/save/stage_{1}_{2}.txt", Application.persistentDataPath, _episode, _stage); break;
		default: pref_path = string.Empty; break;
		}
		
		DocSaveStageData new_value = new DocSaveStageData();
		{
			// The first array entry whose us_u_code equals the player's sns_id supplies us_point
			// and us_take_star. If no entry matches, score and stars keep the defaults of a new
			// DocSaveStageData.
			JSONNode N = JSONNode.Parse(_rank_info);
			
			foreach(JSONNode t in N.AsArray)
			{
				string sns_id = t["us_u_code"];
				if (sns_id == save_info.sns_id)
				{
					new_value.score = t["us_point"].AsInt;
					new_value.stars = t["us_take_star"].AsInt;
					break;
				}
			}	
		}
		// The full rank JSON is kept so LoadStageData can return it, stamped with the current
		// time.
		new_value.rank_info = _rank_info;
		new_value.rank_update_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		
		TextWriter tw = new StreamWriter(pref_path, false, encoding);
		tw.WriteLine(new_value.ToString());
		tw.Close();
		tw.Dispose();
	}
	#endregion

	#region ====[사용자 프로파일 이미지 / 리소스 이미지]

	/** @brief 구매 토큰의 서명 저장 */
	public void SaveSignature(string _purchaseToken, string _signature)
	{
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string folder = Application.persistentDataPath + "/purchase";
		// The purchase token becomes the file name in /purchase. Saving again replaces the earlier
		// signature.
		string file = string.Format("{0}/purchase/{1}.txt", Application.persistentDataPath, _purchaseToken);
		
		if (!Directory.Exists(folder))
		{
			Directory.CreateDirectory(folder);
		}
		
		TextWriter tw = new StreamWriter(file, false, encoding);
		tw.Write(_signature);
		tw.Close();
	}
	
	/** @brief 구매 토큰의 서명 불러오기 */
	public string LoadSignature(string _purchaseToken)
	{
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string folder = Application.persistentDataPath + "/purchase";
		string file = string.Format("{0}/purchase/{1}.txt", Application.persistentDataPath, _purchaseToken);
		
		if (!File.Exists(file))
		{
			return string.Empty;
		}
		
		TextReader tr = new StreamReader(file, encoding);
		// Only the first line is read and trimmed. SaveSignature writes the signature without a
		// newline, so the whole value is on that line.
		string value = tr.ReadLine().Trim();
		tr.Close();
		
		return value;
	}
	
	/** @brief 구매 토큰의 서명 삭제하기 */
	public void DeleteSignature(string _purchaseToken)
	{
		string file = string.Format("{0}/purchase/{1}.txt", Application.persistentDataPath, _purchaseToken);
		
		// File.Delete does nothing when the file is absent, but the /purchase folder must exist.
		File.Delete(file);
	}
	
	/** @brief 캐시에 이미지(리소스) 저장 */
	public void SaveResourceFile(string _dir, string _file_name, byte[] _data)
	{
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		// The slash is added only when needed. For example, "image" with "a.png" gives
		// persistentDataPath/image/a.png, and "/image/" gives the same path without a doubled
		// slash.
		string folder = _dir.StartsWith("/") ? Application.persistentDataPath + _dir : Application.persistentDataPath + "/" + _dir;
		string file = _dir.EndsWith("/") ? string.Format("{0}{1}", folder, _file_name) : string.Format("{0}/{1}", folder, _file_name);
		
		// FileMode.Create truncates any existing file. The folder is not created here, so it must
		// already exist.
		FileStream fileStream = File.Open(file, FileMode.Create);
		BinaryWriter binaryWriter = new BinaryWriter(fileStream, encoding);
		
		binaryWriter.Write(_data);
		binaryWriter.Close();
		fileStream.Close();
	}
	
	/** @brief 캐시에 이미지(프로파일) 존재여부 확인 [기본 인스톨true] */
	public bool ExistsProfileImage(string _sns_id)
	{
		// Checks the installed-image folder by default.
		return ExistsProfileImage(_sns_id, true);
	}
	
	/** @brief 캐시에 이미지(프로파일) 존재여부 확인 */
	public bool ExistsProfileImage(string _sns_id, bool _installed)
	{
		// Installed images live in image/, and the others in image/temp/, which DeleteTempFiles
		// empties.
		string file = _installed ? string.Format("{0}/image/{1}.jpg", Application.persistentDataPath, _sns_id)
								 : string.Format("{0}/image/temp/{1}.jpg", Application.persistentDataPath, _sns_id);
		return File.Exists(file);
	}
	
	/** @brief 캐시에 이미지(프로파일) 저장 */
	public void SaveProfileImage(string _sns_id, string _icon_url, bool _install, byte[] _data)
	{
		UnicodeEncoding encoding = new UnicodeEncoding();
		
		string[] folders = new string[]{
			Application.persistentDataPath + "/image",
			Application.persistentDataPath + "/image/temp"
		};
		
		// Each profile is saved as a pair: the image bytes in a .jpg file and the icon URL,
		// encrypted, in a .txt file with the same name.
		string file = _install ? string.Format("{0}/image/{1}.jpg", Application.persistentDataPath, _sns_id)
							   : string.Format("{0}/image/temp/{1}.jpg", Application.persistentDataPath, _sns_id);
		
		string data = _install ? string.Format("{0}/image/{1}.txt", Application.persistentDataPath, _sns_id)
							   : string.Format("{0}/image/temp/{1}.txt", Application.persistentDataPath, _sns_id);
		
		foreach (var folder in folders)
		{
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
		}
		
		FileStream fileStream = File.Open(file, FileMode.Create);
		BinaryWriter binaryWriter = new BinaryWriter(fileStream, encoding);
		
		binaryWriter.Write(_data);
		binaryWriter.Close();
		fileStream.Close();
		
		TextWriter tw = new StreamWriter(data, false, encoding);
		tw.Write(Util.Encrypt(_icon_url));
		tw.Close();
	}
	
	/** @brief 캐시에 이미지(프로파일) 삭제하기 */
	public void DeleteProfileImage(string _user_id)
	{
		// Only the installed-folder copies are removed. Temp copies are left for DeleteTempFiles,
		// and any IO error is logged instead of thrown.
		string file = string.Format("{0}/image/{1}.jpg", Application.persistentDataPath, _user_id);
		string data = string.Format("{0}/image/{1}.txt", Application.persistentDataPath, _user_id);
		
		try
		{
			File.Delete(file);
			File.Delete(data);
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}
	
	/** @brief 캐시에 이미지(리소스) 텍스처로 적용하기 */
	public Texture2D LoadImage(string _file_path, int _width, int _height)
	{
		Texture2D image = null;
		
		try
		{
			// Reads the whole file into memory. Texture2D.LoadImage then replaces the given size
			// with the image's own, so _width and _height only set the initial texture. Any
			// failure, including a missing file, logs and returns null.
			FileStream fileStream = File.Open(_file_path, FileMode.Open);
			BinaryReader binaryReader = new BinaryReader(fileStream);
			
			byte[] binaryData = new byte[fileStream.Length];
			binaryReader.Read(binaryData, 0, binaryData.Length);
			
			image = new Texture2D(_width, _height, TextureFormat.RGB24, false);
			image.LoadImage(binaryData);
			
			binaryReader.Close();
			fileStream.Close();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			return null;
		}
		
		return image;
	}
	
	/** @brief 캐시에 이미지(프로파일) 텍스처로 적용하기 */
	public Texture2D LoadProfileImage(string _sns_id)
	{
		// Without the instance or the player's data, the image is looked up in the temp folder.
		if (Information.Instance == null || user_mine == null)
		{
			return LoadProfileImage(_sns_id, false);
		}
		
		// The player's own id and in-game friends use the installed folder. Out-game friends and
		// unknown ids use the temp folder.
		bool _installed = Information.Instance.user_ingame_by_id.ContainsKey(_sns_id) || _sns_id == user_mine.sns_id;
		return LoadProfileImage(_sns_id, _installed);
	}
	
	/** @brief 캐시에 이미지(프로파일) 텍스처로 적용하기 */
	public Texture2D LoadProfileImage(string _sns_id,bool _install)
	{
		Texture2D image = null;
		
		string file = Util.GetProfileImagePath(_sns_id, _install);
		
		// A missing file yields Root's default icon, or null when there is no Root instance.
		if (!File.Exists(file))
		{
			if (Root.Instance != null)
			{
				return Root.Instance.default_profile_icon;
			}
			
			return null;
		}
		
		try
		{
			FileStream fileStream = File.Open(file, FileMode.Open);
			BinaryReader binaryReader = new BinaryReader(fileStream);
			
			byte[] binaryData = new byte[fileStream.Length];
			binaryReader.Read(binaryData, 0, binaryData.Length);
			
			// 128x128 is only the starting size, since LoadImage resizes the texture to the
			// decoded image.
			image = new Texture2D(128, 128, TextureFormat.RGB24, false);
			image.LoadImage(binaryData);
			
			binaryReader.Close();
			fileStream.Close();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			
			if (Root.Instance != null)
			{
				return Root.Instance.default_profile_icon;
			}
			
			return null;
		}
		
		return image;
	}
	#endregion

	#region ====[환경변수 관련]
	
	/** @brief 환경변수 값 받아오기 [저장된 값이 없으면 0반환] */
	public int GetConfigValue(E_MESSAGE _id)
	{
		// A missing key reads as 0, which ApplyConfigData treats as enabled.
		int value = 0;
		save_cfg.TryGetValue(_id, out value);
		return value;
	}
	
	/** @brief 환경변수 값 변경하기 */
	public void SetConfigValue(E_MESSAGE _id, int _value)
	{
		// The indexer adds the key if it is new and overwrites it otherwise.
		save_cfg[_id] = _value;
	}
	#endregion

	#region ====[아이템 유니크 오브젝트(보유세트, 구매가격표)]
	
	/** @brief 아이템 보유 개수 가져오기 [저장된 값 없으면 0개 반환] */
	public int GetItemCount(E_ITEM _id)
	{
		int value = 0;
		save_item.TryGetValue(_id, out value);
		return value;
	}
	
	/** @brief 아이템 보유 개수 설정하기 */
	public void SetItemCount(E_ITEM _id, int _value)
	{
		save_item[_id] = _value;
	}

	/** @brief 아이템 스토어 정보 설정하기 (상점에서의 가격) */
	public void RegisterItemPrice(int _item_no, string _item_name, int _price, int _cnt_base, int _cnt_bonus)
	{
		E_ITEM item_id = E_ITEM.NONE;

		// Substrings are tested in a fixed order and the first match wins. For example,
		// "bomb_shield" maps to BOMB. A name matching none of them is not registered.
		if (_item_name.Contains("guide_line"))
		{
			item_id = E_ITEM.GUIDE;
		}
		else if (_item_name.Contains("bomb"))
		{
			item_id = E_ITEM.BOMB;
		}
		else if (_item_name.Contains("shield"))
		{
			item_id = E_ITEM.SHIELD;
		}
		else if (_item_name.Contains("rainbow"))
		{
			item_id = E_ITEM.RAINBOW;
		}
		else if (_item_name.Contains("banana"))
		{
			item_id = E_ITEM.BANANA;
		}
		else if (_item_name.Contains("telescope"))
		{
			item_id = E_ITEM.TELESCOPE;
		}
		else if (_item_name.Contains("more_turn"))
		{
			item_id = E_ITEM.MORE_TURN;
		}

		if (item_id == E_ITEM.NONE) return;

		// The first registration wins for both a number and an item kind. A later entry with a new
		// number but an item already seen is dropped, keeping the two maps the same size.
		if (price_from_no.ContainsKey(_item_no)) return;
		if (price_from_id.ContainsKey(item_id)) return;

		var new_value = new price_info();
		new_value.item_id = item_id;
		new_value.item_no = _item_no;
		new_value.item_name = _item_name;
		new_value.price = _price;
		new_value.count_base = _cnt_base;
		new_value.count_bonus = _cnt_bonus;

		// The same object is stored in both maps, so a change made through one lookup is seen
		// through the other.
		price_from_no.Add(_item_no, new_value);
		price_from_id.Add(item_id, new_value);
	}

	/** @brief 아이템 스토어 정보 얻기 (상점에서의 가격) */
	public price_info GetItemPrice(int _item_no)
	{
		price_info _value;
		// Returns null when the number was never registered.
		price_from_no.TryGetValue(_item_no, out _value);

		return _value;
	}

	public price_info GetItemPrice(E_ITEM _item_id)
	{
		price_info _value;
		price_from_id.TryGetValue(_item_id, out _value);
		
		return _value;
	}
	#endregion

	#region ====[메일 정보(우편/이벤트/아이템/코인)]

	public InfoMail_Recv Add_Mail_Recv(JSONNode _N)
	{
		// A missing fr_no reads as 0 through AsInt, so such entries are rejected with null and not
		// added.
		if (_N == null) return null;
		if (_N["fr_no"].AsInt == 0) return null;

		var _new = new InfoMail_Recv();

		_new.no                        = _N["fr_no"].AsInt;

		_new.type_id                   = _N["fr_type_msg_type"].AsInt;

		_new.coin                      = _N["fr_cash"].AsInt;

		_new.count                     = _N["fr_cnt"].AsInt;

		_new.sender_id                 = _N["fr_u_code"];

		_new.event_name                = _N["fr_ele_name"];

		// The kind comes from the registered price first. Otherwise type 7 gives NONE, a positive
		// fr_cash gives COIN, and a positive fr_cnt gives BANANA. For example, an unknown fr_ci_no
		// with type 3, cash 500 gives COIN, while cash 0 and count 2 gives BANANA.
		var value = Information.Instance.GetItemPrice(_N["fr_ci_no"].AsInt);
		if (value != null)
		{
			_new.item_id               = value.item_id;
		}
		else
		{
			switch (_new.type_id)
			{
			case 7: _new.item_id = E_ITEM.NONE; break;
			default:
			{
				if (_new.coin > 0) _new.item_id = E_ITEM.COIN;
				else if (_new.count > 0) _new.item_id = E_ITEM.BANANA;
				else _new.item_id = E_ITEM.NONE;
			} break;
			}
		}

		// A date that fails to parse is logged and replaced with the current time.
		try {
			_new.send_time             = DateTime.Parse(_N["fr_rdate"]) ; }
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
			_new.send_time = System.DateTime.Now;
		}
		
		// Mails are appended without checking for a repeated number.
		Information.Instance.mail_recv.Add(_new);

		return _new;
	}
	#endregion

	#region ====[아이템 소비 / 리셋]

	/** @brief 아이템 소비 */
	public void OnUseItem(E_ITEM _item_id)
	{
		// Bonus copies are spent first and locally. For example, with 2 bonus and 5 owned, the
		// result is 1 bonus and 5 owned. With no bonus, the owned count drops by one and
		// Request_Item_Use is sent; an owned count of 0 becomes -1.
		int item_count = Information.Instance.GetItemCount(_item_id);
		int bonus_count = 0;

		Information.Instance.bonus_item.TryGetValue(_item_id, out bonus_count);
		if (bonus_count == 0)
		{	
			// 보너스 아이템이 없으면 보유 횟수에서 차감

			Information.Instance.SetItemCount(_item_id, item_count - 1);

			WebManager.Instance.Request_Item_Use(_item_id);
		}
		else
		{
			// 보너스 아이템이 있으면 보너스 횟수에서 차감

			Information.Instance.bonus_item[_item_id] = bonus_count - 1;
		}

		// GUIDE and SHIELD set their use_ flag to true, while BOMB, RAINBOW and TELESCOPE set
		// theirs to false. Other kinds change no flag.
		switch (_item_id)
		{
		case E_ITEM.GUIDE:
			Information.Instance.use_guide = true;
			break;
		case E_ITEM.SHIELD:
			Information.Instance.use_shield = true;
			break;
		case E_ITEM.BOMB:
			Information.Instance.use_bomb = false;
			break;
		case E_ITEM.RAINBOW:
			Information.Instance.use_rainbow = false;
			break;
		case E_ITEM.TELESCOPE:
			Information.Instance.use_telescope = false;
			break;
		default:
			break;
		}

		// Refreshes whichever of these frames currently exist, skipping those whose Instance is
		// null.
		if (GUI_Game_Bottom_Frame.Instance != null) GUI_Game_Bottom_Frame.Instance.UpdateData();
		if (GUI_Map_Banana_Frame.Instance != null) GUI_Map_Banana_Frame.Instance.UpdateData();
		if (GUI_Map_Coin_Frame.Instance != null) GUI_Map_Coin_Frame.Instance.UpdateData();
		if (GUI_Map_Prepare_Frame.Instance != null) GUI_Map_Prepare_Frame.Instance.UpdateData();
	}
	
	/** @brief 초기화 */
	public void ResetData()
	{
		// Sets the language from the device locale number and blind to 1, and moves progress back
		// to episode 1 stage 0. Other config keys and saved items are left as they are.
		Information.Instance.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_LANGUAGE, MobileManager.Instance.get_locale_number());
		Information.Instance.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_BLIND, 1);


		Instance.cleared_episode = 1;
		Instance.cleared_stage = 0;
	}
	
	/** @brief 설정 적용 (소리/알림 여부) */
	public void ApplyConfigData()
	{
		// A stored 0, or no value at all, turns the feature on, and any other number turns it off.
		// The same rule applies to BGM and the alarm below.
		if (Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_SOUND) == 0)
		{
			SoundMgr.Instance.EnableSound(true);
		}
		else
		{
			SoundMgr.Instance.EnableSound(false);
		}
		
		if (Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_BGM) == 0)
		{
			SoundMgr.Instance.EnableBGM(true);
		}
		else
		{
			SoundMgr.Instance.EnableBGM(false);
		}
		
		if (Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_GAME_ALARM) == 0)
		{
			// Enabling the alarm is followed by an update call. The disable path makes only one
			// call.
			MobileManager.Instance.app_alarm_enable();
			MobileManager.Instance.app_alarm_update();
		}
		else
		{
			MobileManager.Instance.app_alarm_disable();
		}
	}

	/** @brief 보유금액 충분 여부 판단 */
	public bool HasEnoughCoin(E_ITEM _item)
	{
		// An item with no registered price is never affordable. Otherwise equality is enough: a
		// price of 300 with 300 coins returns true.
		var _value = GetItemPrice(_item);

		if (_value == null) return false;

		if (_value.price <= coin_value) return true;

		return false;
	}
	#endregion

	#region ====[상점관리]
	
	private void _InitStoreItem(E_STORE _type_id, string _currency_text)
	{
		DocStoreData _value;

		// Entries are only created when absent, so the first currency text passed in stays until
		// SetStoreItem changes it. A type not listed in the switch gets 0 coins.
		if (!store_list.TryGetValue(_type_id, out _value))
		{
			int _coin = 0;
			
			// These coin amounts are what the player receives, which can be more than the
			// product's name: COIN_005000 gives 5500 and COIN_050000 gives 75000.
			switch (_type_id)
			{
			case E_STORE.COIN_001000: _coin = 1000; break;
			case E_STORE.COIN_005000: _coin = 5500; break;
			case E_STORE.COIN_010000: _coin = 12000; break;
			case E_STORE.COIN_020000: _coin = 26000; break;
			case E_STORE.COIN_050000: _coin = 75000; break;
			}
			
			_value = new DocStoreData();
			_value.type_id = _type_id;
			_value.currency_text = _currency_text;
			_value.coin = _coin;
			_value.product_id = Util.ToProductID(_type_id);
			// dispatched starts false here. Only SetStoreItem sets it to true.
			_value.dispatched = false;
			
			store_list.Add(_type_id, _value);
		}
	}
	
	/** @brief 상품 정보 얻기 */
	public DocStoreData GetStoreItem(E_STORE _type_id)
	{
		DocStoreData _value = null;

		// Returns null for a type that was never seeded.
		if (store_list.TryGetValue(_type_id, out _value))
		{
		}
	
		return _value;
	}
	
	public void SetStoreItem(string _product_id, string _currency_text)
	{
		// The product id is mapped back to a store type. An id whose type is not in store_list is
		// ignored, so prices can only update entries that _InitStoreItem already created.
		E_STORE _type_id = Util.ToProductTypeID(_product_id);

		DocStoreData _value;

		if (!store_list.TryGetValue(_type_id, out _value)) 
		{
			return;
		}
		
		_value.currency_text = _currency_text;
		_value.dispatched = true;
	}
	#endregion
}
