using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Raldevex;

/// <summary>
/// The one object that lives across scenes: every scene makes it from its prefab_Root when it is
/// missing and hands it its UIRoot. It moves between scenes, opens the common frames under the
/// current UI root, keeps the pools of game objects, and starts what no scene starts.
/// </summary>
public class Root : MonoBehaviour
{
	public Transform prefab_SoundMgr;
	public Transform prefab_GUI_Common_Loading;
	public Transform prefab_GUI_Common_Web_Loading;

	public Transform prefab_GUI_Common_Message_Frame;
	public Transform prefab_GUI_Common_Confirm;
	public Transform prefab_GUI_Common_CoinShop;
	public Transform prefab_GUI_Common_NeedCoin_Frame;
	public Transform prefab_GUI_Common_Purchase_Frame;
	public Transform prefab_GUI_Map_Prize_Send;

	public Transform prefab_Object_Bullet;
	public Transform prefab_Object_Ball;
	public Transform prefab_Object_Animal;
	public Transform prefab_Object_Blink;
	public Transform prefab_Object_BubblePop;
	public Transform prefab_Object_Explosion;
	public Transform prefab_Object_Score;
	public Transform prefab_GUI_Game_ComboBonus;
	public Transform prefab_object_block;
	public Transform prefab_object_missile_shield;

	public Transform pool_obj;
	public Transform pool_effect;
	public Transform pool_effect_over_ui;

	public Texture2D default_profile_icon;

	public DateTime last_weekly_update_time = DateTime.MinValue;
	public DateTime last_refresh_time = DateTime.MinValue;

	private static Root ms_Instance = null;
	public static Root Instance { get { return ms_Instance; } }

	private ROOT_STATE m_State = ROOT_STATE.INIT;
	public ROOT_STATE State { get { return m_State; } }

	private UIRoot m_ui_root;
	private bool m_changing = false;

	/// <summary>
	/// False while a scene change is on its way, from SetState until the new scene plays.
	/// </summary>
	public static bool is_idle { get { return ms_Instance != null && !ms_Instance.m_changing; } }
	/// <summary>
	/// True once a scene has given Root a UI root to open frames under.
	/// </summary>
	public static bool is_ready { get { return ms_Instance != null && ms_Instance.m_ui_root != null; } }

	Stack<Object_Bullet> m_pool_bullet = new Stack<Object_Bullet>();
	Stack<Object_Ball> m_pool_ball = new Stack<Object_Ball>();
	Stack<Object_Animal> m_pool_animal = new Stack<Object_Animal>();
	Stack<Object_Blink> m_pool_blink = new Stack<Object_Blink>();
	Stack<Object_BubblePop> m_pool_bubble_pop = new Stack<Object_BubblePop>();
	Stack<Object_Explosion> m_pool_explosion = new Stack<Object_Explosion>();
	Stack<Object_Score> m_pool_score = new Stack<Object_Score>();
	Stack<GUI_Game_ComboBonus> m_pool_combo = new Stack<GUI_Game_ComboBonus>();

	void Awake()
	{
		ms_Instance = this;
		DontDestroyOnLoad(gameObject);

		TableData.Load_Message_XML(Application.dataPath + "/Table/message.xml");

		// The managers live under Root so that they are kept with it; Information keeps itself.
		new GameObject("WebManager").AddComponent<WebManager>().transform.parent = transform;
		new GameObject("MobileManager").AddComponent<MobileManager>().transform.parent = transform;
		_Create(prefab_SoundMgr).parent = transform;
		_Create(prefab_GUI_Common_Loading).parent = transform;
		_Create(prefab_GUI_Common_Web_Loading).parent = transform;
		new GameObject("Information").AddComponent<Information>();

		Information.Instance.LoadLocalData();
		MobileManager.Instance.purchase_init();
	}

	/// <summary>
	/// A game started in any scene plays that scene.
	/// </summary>
	void Start()
	{
		for (ROOT_STATE play = ROOT_STATE.SPLASH_PLAY; play <= ROOT_STATE.GAME_PLAY; play += 2) {
			if (m_State == ROOT_STATE.INIT && _IsUp(play)) {
				_Play(play);
			}
		}
	}

	void Update()
	{
		GUIBase.Tick(Time.deltaTime);
	}

	public void Init(UIRoot _ui_root)
	{
		m_ui_root = _ui_root;
	}

	/// <summary>
	/// After the delay the state is taken; a LOAD state, or GAME_CLEAR back to the map, loads its
	/// scene and plays it once the scene is up. A newer call replaces one still waiting.
	/// </summary>
	public void SetState(ROOT_STATE _state, float _delay = 0f)
	{
		StopAllCoroutines();
		StartCoroutine(_SetState(_state, _delay));
	}

	IEnumerator _SetState(ROOT_STATE _state, float _delay)
	{
		m_changing = true;
		yield return new WaitForSeconds(_delay);
		m_State = _state;

		string level = null;
		switch (_state) {
		case ROOT_STATE.SPLASH_LOAD: level = "Splash"; break;
		case ROOT_STATE.CINEMA_LOAD: level = "Cinema"; break;
		case ROOT_STATE.INTRO_LOAD: level = "Intro"; break;
		case ROOT_STATE.MAP_LOAD: level = "Map"; break;
		case ROOT_STATE.GAME_LOAD: level = "Game"; break;
		case ROOT_STATE.GAME_CLEAR: level = "Map"; break;
		}
		if (level == null) {
			m_changing = false;
			yield break;
		}

		Application.LoadLevel(level);
		ROOT_STATE play = (_state == ROOT_STATE.GAME_CLEAR) ? ROOT_STATE.MAP_PLAY : _state + 1;
		do {
			yield return null;
		} while (!_IsUp(play));
		_Play(play);
	}

	bool _IsUp(ROOT_STATE _play)
	{
		switch (_play) {
		case ROOT_STATE.SPLASH_PLAY: return SceneSplash.Instance != null;
		case ROOT_STATE.CINEMA_PLAY: return SceneCinema.Instance != null;
		case ROOT_STATE.INTRO_PLAY: return SceneIntro.Instance != null;
		case ROOT_STATE.MAP_PLAY: return SceneMap.Instance != null;
		case ROOT_STATE.GAME_PLAY: return SceneGame.Instance != null;
		}
		return false;
	}

	// The intro buttons' heights by index: Kakao, quit, guest.
	static readonly float[] ms_intro_heights = { -150f, -430f, -290f };

	/// <summary>
	/// The scene is up: the loading overlay the callers faded in goes away, and the title and town
	/// music, the splash logos, the cinema, the intro's buttons and its terms (until accepted) and
	/// the map with its menus (back from a game: the stage again, the next stage or island) and the
	/// game's board start here.
	/// </summary>
	void _Play(ROOT_STATE _play)
	{
		m_State = _play;
		m_changing = false;

		if (GUI_Common_Loading.Instance.is_show)
			GUI_Common_Loading.Instance.FadeOut();

		switch (_play) {
		case ROOT_STATE.SPLASH_PLAY:
			if (GUI_Splash_Frame.Instance != null)
				GUI_Splash_Frame.Instance.Next();
			break;
		case ROOT_STATE.CINEMA_PLAY: GUI_Cinema_Frame.Instance.Play(); break;
		case ROOT_STATE.INTRO_PLAY:
			SoundMgr.PlaySound(SOUND.BGM, "bgm_title", true);
			foreach (GUI_Intro_Button button in SceneIntro.Instance.buttons)
				button.Show2(ms_intro_heights[button.index]);
			if (Information.Instance.GetConfigValue(E_MESSAGE.UI_INTRO_AGREEMENT) == 0)
				SceneIntro.Instance.Show_Agreement();
			break;
		case ROOT_STATE.MAP_PLAY:
			SoundMgr.PlaySound(SOUND.BGM, "bgm_town", true);
			GUI_Map_BG.Instance.Show();
			GUI_Map_BG.Instance.SetPos(Information.Instance.selected_episode);
			GUI_Map_Episode_UserIcon.Instance.Show(Information.Instance.current_episode);
			GUI_Map_Stages.Instance.Hide();
			GUI_Map_Bottom_Frame.Instance.Show();
			GUI_Map_Banana_Frame.Instance.UpdateData();
			GUI_Map_Weekly_Button.Instance.Show();
			if (Information.Instance.map_action == MAP_ACTION.NONE)
				SceneMap.Instance.Show_Event();
			else if (Information.Instance.map_action == MAP_ACTION.WEEK_EVENT)
				SceneMap.Instance.Show_Weekly_Rank(true);
			else if (Information.Instance.map_action == MAP_ACTION.NEXT_EPISODE)
				GUI_Map_Episode_UserIcon.Instance.AnimateOpen(Information.Instance.current_episode);
			else {
				GUI_Map_BG.Instance.SetZoom(Information.Instance.selected_episode);
				GUI_Map_Stages.Instance.ShowOpened(Information.Instance.selected_episode);
				if (Information.Instance.map_action == MAP_ACTION.NEXT_STAGE)
					GUI_Map_Stages.Instance.AnimateNextStage(Information.Instance.current_episode, Information.Instance.current_stage);
				else
					SceneMap.Instance.Load_Prepare_Frame();
			}
			break;
		case ROOT_STATE.GAME_PLAY:
			GUI_Game_BG.Instance.Show();
			GUI_Game_Top_Button.Instance.Show();
			Object_Ball_List.Instance.LoadFile(Util.GetStageFileFullPath(Information.Instance.playing_episode, Information.Instance.playing_stage));
			break;
		}
	}

	#region Frames
	Transform _Create(Transform _prefab)
	{
		return Instantiate(_prefab) as Transform;
	}

	Transform _Open(Transform _prefab)
	{
		Transform frame = _Create(_prefab);
		frame.parent = m_ui_root.transform;
		frame.localPosition = Vector3.zero;
		frame.localScale = Vector3.one;
		return frame;
	}

	public void ShowMessageBox(E_MESSAGE _msg, params object[] _param)
	{
		_Open(prefab_GUI_Common_Message_Frame).GetComponent<GUI_Common_Message_Frame>().Show(_msg, _param);
	}

	public void ShowMessageBox(string _msg, params object[] _param)
	{
		_Open(prefab_GUI_Common_Message_Frame).GetComponent<GUI_Common_Message_Frame>().Show(_msg, _param);
	}

	/// <summary>
	/// -100 is a failed connection and -101 an unreadable reply; any other code is the server's
	/// errno, shown with its number.
	/// </summary>
	public void ShowErrorMessage(int _code)
	{
		switch (_code) {
		case Config.ERR_CONNECTION: ShowMessageBox(E_MESSAGE.ERR_CONNECTION); break;
		case Config.ERR_PROTOCOL: ShowMessageBox(E_MESSAGE.ERR_PROTOCOL); break;
		default: ShowMessageBox(E_MESSAGE.ERR_UNKNOWN_N, _code); break;
		}
	}

	public GUI_Common_Confirm ShowConfirm(E_MESSAGE _msg, params object[] _param)
	{
		GUI_Common_Confirm confirm = _Open(prefab_GUI_Common_Confirm).GetComponent<GUI_Common_Confirm>();
		confirm.Init(_msg, _param);
		return confirm;
	}

	public void ShowCoinShop(CLOSE_ACTION _action = CLOSE_ACTION.NONE, E_ITEM _item = E_ITEM.NONE)
	{
		_Open(prefab_GUI_Common_CoinShop).GetComponent<GUI_Common_CoinShop>().Init(_action, _item);
	}

	public void ShowNeedMoreCoin(CLOSE_ACTION _action, E_ITEM _item)
	{
		_Open(prefab_GUI_Common_NeedCoin_Frame).GetComponent<GUI_Common_NeedCoin_Frame>().Init(_action, _item);
	}

	/// <summary>
	/// Bought in town, outside a game, an item comes with its bonus count.
	/// </summary>
	public void ShowPurchaseFrame(E_ITEM _item)
	{
		_Open(prefab_GUI_Common_Purchase_Frame).GetComponent<GUI_Common_Purchase_Frame>().Init(_item, SceneGame.Instance == null);
	}

	public void Show_Prize_Send(string _target_id, string _target_name)
	{
		_Open(prefab_GUI_Map_Prize_Send).GetComponent<GUI_Map_Prize_Send>().Init(_target_id, _target_name);
	}
	#endregion

	#region Pools
	/// <summary>
	/// Takes a pooled object, or makes one from the prefab, under the given parent and active.
	/// </summary>
	T _Pop<T>(Stack<T> _pool, Transform _prefab, Transform _parent) where T : Component
	{
		T pooled = (_pool.Count > 0) ? _pool.Pop() : _Create(_prefab).GetComponent<T>();
		pooled.transform.parent = _parent;
		pooled.transform.localScale = Vector3.one;
		pooled.gameObject.SetActive(true);
		return pooled;
	}

	/// <summary>
	/// Hides the object back under the pool's parent; an object already in the pool stays there once.
	/// </summary>
	void _Push<T>(Stack<T> _pool, T _obj, Transform _parent) where T : Component
	{
		_obj.transform.parent = _parent;
		_obj.gameObject.SetActive(false);
		if (!_pool.Contains(_obj))
			_pool.Push(_obj);
	}

	public Object_Bullet PopBullet() { return _Pop(m_pool_bullet, prefab_Object_Bullet, pool_obj); }
	public void PushBullet(Object_Bullet _obj) { _obj.Hide(); _Push(m_pool_bullet, _obj, pool_obj); }

	public Object_Ball PopBall() { return _Pop(m_pool_ball, prefab_Object_Ball, pool_obj); }
	public void PushBall(Object_Ball _obj) { _obj.Hide(); _Push(m_pool_ball, _obj, pool_obj); }

	public Object_Animal PopAnimal() { return _Pop(m_pool_animal, prefab_Object_Animal, pool_obj); }
	public void PushAnimal(Object_Animal _obj) { _obj.Hide(); _Push(m_pool_animal, _obj, pool_obj); }

	public Object_Blink PopBlink(Vector3 _pos)
	{
		Object_Blink blink = _Pop(m_pool_blink, prefab_Object_Blink, pool_effect_over_ui);
		blink.transform.localPosition = _pos;
		return blink;
	}
	public void PushBlink(Object_Blink _obj) { _obj.Hide(); _Push(m_pool_blink, _obj, pool_effect_over_ui); }

	public Object_BubblePop PopBubblePop() { return _Pop(m_pool_bubble_pop, prefab_Object_BubblePop, pool_effect); }
	public void PushBubblePop(Object_BubblePop _obj) { _obj.Hide(); _Push(m_pool_bubble_pop, _obj, pool_effect); }

	public Object_Explosion PopExplosion() { return _Pop(m_pool_explosion, prefab_Object_Explosion, pool_effect_over_ui); }
	public void PushExplosion(Object_Explosion _obj) { _obj.Hide(); _Push(m_pool_explosion, _obj, pool_effect_over_ui); }

	public GUI_Game_ComboBonus PopCombo() { return _Pop(m_pool_combo, prefab_GUI_Game_ComboBonus, pool_effect_over_ui); }
	public void PushCombo(GUI_Game_ComboBonus _obj) { _obj.Hide(); _Push(m_pool_combo, _obj, pool_effect_over_ui); }

	/// <summary>
	/// Shows the score popping up at a ball's place; the popup pushes itself back when it ends.
	/// </summary>
	public void CreateScore(Vector3 _pos, int _score)
	{
		Object_Score popup = _Pop(m_pool_score, prefab_Object_Score, pool_obj);
		popup.transform.localPosition = _pos;
		popup.Play(_score);
	}
	public void PushScore(Object_Score _obj) { _obj.Hide(); _Push(m_pool_score, _obj, pool_obj); }
	#endregion
}
