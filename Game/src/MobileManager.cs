/*
 * Bridges the game and the Android host activity: it calls into the activity by method name
 * through the UnityPlayer class's currentActivity, and exposes public and private string-argument
 * methods that the host side can call back into. Login, logout and unregister for guest and kakao
 * accounts reset the saved identity in Information, save it, and move Root to a loading state.
 * Store prices and in-app purchases are parsed from pipe-separated or JSON messages and forwarded
 * to WebManager. The kakao login runs as a chain: login, then user info, then friend info (begin,
 * data per friend, end), and the end step finally registers or logs in with the server. On
 * platforms other than Android most calls are skipped or go straight to their success or failure
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using SimpleJSON;
using Raldevex;

public class MobileManager : MonoBehaviour {
	/// <summary>
	/// Set whenever a component is enabled and cleared when it is disabled, so Instance is null
	/// while no MobileManager is active, and the most recently enabled one wins if there are
	/// several.
	/// </summary>
	private static MobileManager	ms_Instance	= null;
	public static MobileManager		Instance
	{
		get { return ms_Instance; }
	}
	
	#region Base
	private void OnEnable() {
		ms_Instance = this;
	}
	
	private void OnDisable() {
		ms_Instance = null;
	}
	
	private void Update() {
		// Unity reports the Android back button as KeyCode.Escape; other platforms ignore the key
		// entirely.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				SoundMgr.PlaySound(SOUND.UI, "ui_button_open");
				
				// During play the back key toggles the config frame: it opens it if none exists
				// and destroys the open one otherwise. In any other state the activity's app_quit
				// is called with the localized exit prompt.
				if (Root.Instance.State == ROOT_STATE.GAME_PLAY) {
					if (GUI_Game_Config_Frame.Instance == null)
						SceneGame.Instance.Show_Config();
					else
						UnityEngine.Object.Destroy(GUI_Game_Config_Frame.Instance.gameObject);
						
				} else {
					AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
					unity_activity.Call("app_quit", Util.GetString(E_MESSAGE.UI_ASK_EXIT));
				}
			}
		}
		else {
		}
	}
	#endregion
	
	#region App
	public void purchase_init() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("purchase_init", string.Empty);
		}
	}
	
	/// <summary>
	/// Caches a store price for one product. Android sends a JSON object with productId, price and
	/// price_currency_code; iOS sends "id|price", for example "gem_10|$0.99" gives id gem_10 and
	/// price $0.99. An iOS message with no pipe is ignored, and fields after the second are
	/// dropped.
	/// </summary>
	public void purchase_item_data(string _msg) {
		if (Application.platform == RuntimePlatform.Android) {
			JSONNode jsonNode = JSONNode.Parse(_msg);
			if(jsonNode != null)
			{
				string id = jsonNode["productId"];
				string price = jsonNode["price"];
				string currency = jsonNode["price_currency_code"];
				// Store prices are cached for every currency. In a KRW price the won sign is swapped
				// for a backslash before the price is stored.
				if(!currency.Equals("KRW"))
				{
					Information.Instance.SetStoreItem (id, price);
				}
				else
				{
					Information.Instance.SetStoreItem (id, price.Replace("₩", "\\"));
				}
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Splits on the character '|' taken from the one-character string.
			string[] split = _msg.Split("|"[0]);
			if(split.Length > 1)
			{
				string id = split[0];
				string price = split[1];
				Information.Instance.SetStoreItem (id, price);
			}
		}
	}
	
	/// <summary>
	/// Maps the device locale to a language index; 0 is the default. Tests run in order, so "ko_kr"
	/// gives 0, "en_gb" gives 1, "en_kr" gives 0 because "kr" is checked first, and "ja_jp" falls
	/// through to 0. Off Android the locale stays "kr", so the result is 0.
	/// </summary>
	public int get_locale_number() {
		string locale = "kr";
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			locale = unity_activity.Call<string>("get_locale", string.Empty);
		}
		locale = locale.ToLower();
		if (locale.Contains("kr"))
			return 0;
		else if (locale.Contains("en"))
			return 1;
		else if (locale.Contains("us"))
			return 1;
		else
			return 0;
	}

	public bool app_is_online() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			return unity_activity.Call<bool>("app_is_online", string.Empty);
		}
		else {
			// Off Android the game always treats itself as online.
			return true;
		}
	}
	
	public void app_alarm_enable() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("app_alarm_enable", string.Empty);
		}
		else {
		}
	}
	
	/// <summary>
	/// Schedules the notification for when energy is full. The delay is the time left to the next
	/// energy tick, plus one tick length for each further unit still missing, plus one second. For
	/// example, with 120 s to the next tick, max_energy 5, banana_value 2 and energy_time 300, more
	/// is 2 and seconds is 120 + 600 + 1 = 721. The cast truncates any fraction. The activity
	/// receives "message|seconds".
	/// </summary>
	public void app_alarm_update() {
		string message = Util.GetString(E_MESSAGE.MSG_ALARM);
		System.TimeSpan diff = Information.Instance.banana_update_time - DateTime.Now;
		int more = Config.max_energy - Information.Instance.banana_value - 1;
		int seconds = (int)(diff.TotalSeconds + more * Config.energy_time + 1);
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("app_alarm_update", message + "|" + seconds.ToString());
		}
		else {
		}
	}
	
	public void app_alarm_disable() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("app_alarm_disable", string.Empty);
		}
		else {
		}
	}
	
	/// <summary>
	/// Called on app resume. On the map it reloads from the version request once refresh_minutes
	/// have passed since last_refresh_time. Otherwise it refreshes mail if mail_updated is set, and
	/// failing that checks server management. Intro play only clears the status text, and other
	/// states do nothing.
	/// </summary>
	public void on_resume(string _msg) {
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			GUI_Intro_BG.Instance.desc.text = string.Empty;
			break;
		case ROOT_STATE.MAP_PLAY:
			if (Root.Instance.last_refresh_time + TimeSpan.FromMinutes(Config.refresh_minutes) < System.DateTime.Now) {
				GUI_Common_Web_Loading.Instance.Show();
				WebManager.Instance.Request_Version(Information.Instance.save_info.sns_type);
			}
			else if (Information.Instance.mail_updated) {
				WebManager.Instance.Request_Mail_List_Recv(false);
			}
			else {
				WebManager.Instance.CheckServerManagement(ROOT_STATE.INIT);
			}
			break;
		}
	}
	
	public void webview_show(string _url) {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("webview_show", _url);
		}
		else {
		}
	}
	
	/// <summary>
	/// Same as webview_show except for the activity method name.
	/// </summary>
	public void webview_show_2(string _url) {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("webview_show_2", _url);
		}
		else {
		}
	}
	#endregion
	
	#region Guest
	/// <summary>
	/// The guest account is keyed by the device's unique identifier. An existing entry only gets
	/// its nickname updated. A new entry is built, added as the local user, and its id is saved as
	/// sns_id.
	/// </summary>
	public void guest_login(string _nick_name) {
		if (GUI_Intro_BG.Instance != null)
			GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_GUEST_LOGIN);
		
		DocUserData user = null;
		if (Information.Instance.user_list_all.TryGetValue(SystemInfo.deviceUniqueIdentifier, out user)) {
			user.nickname = _nick_name;
		} else {
			user = new DocUserData();
			user.sns_id = SystemInfo.deviceUniqueIdentifier;
			user.icon_url = string.Empty;
			user.nickname = _nick_name;
			user.message_blocked = false;
			user.supported_device = true;
			user.installed = true;
			Information.Instance.User_Mine_Add(user);
			Information.Instance.save_info.sns_id = user.sns_id;
		}
		// A saved guest session with a nonzero rndkey is logged in again; otherwise, including
		// when the stored type is another SNS, the user is registered as a new guest.
		if (Information.Instance.save_info.sns_type == E_SNS.GUEST && Information.Instance.save_info.rndkey != 0)
			WebManager.Instance.Request_Login(E_SNS.GUEST, SystemInfo.deviceUniqueIdentifier, _nick_name);
		else
			WebManager.Instance.Register_User(user, E_SNS.GUEST);
	}
	
	/// <summary>
	/// Clears the saved identity (sns_id, uidx and rndkey set to 0), keeps the type as guest and
	/// persists it before any scene change. Outside intro play it fades and reloads through
	/// CINEMA_LOAD after 0.5.
	/// </summary>
	public void guest_logout() {
		Information.Instance.save_info.sns_type = E_SNS.GUEST;
		Information.Instance.save_info.sns_id = string.Empty;
		Information.Instance.save_info.uidx = 0;
		Information.Instance.save_info.rndkey = 0;
		Information.Instance.Clear();
		Information.Instance.SaveLocalData();
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			break;
		default:
			GUI_Common_Loading.Instance.FadeIn();
			Information.Instance.map_action = MAP_ACTION.NONE;
			Root.Instance.SetState(ROOT_STATE.CINEMA_LOAD, 0.5f);
			break;
		}
	}
	
	/// <summary>
	/// Like guest_logout, but during intro play it also unlocks the intro scene and clears its
	/// status text, so the login buttons can be used again.
	/// </summary>
	public void guest_unregister() {
		Information.Instance.save_info.sns_type = E_SNS.GUEST;
		Information.Instance.save_info.sns_id = string.Empty;
		Information.Instance.save_info.uidx = 0;
		Information.Instance.save_info.rndkey = 0;
		Information.Instance.map_action = MAP_ACTION.NONE;
		Information.Instance.Clear();
		Information.Instance.SaveLocalData();
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			SceneIntro.Instance.locked = false;
			GUI_Intro_BG.Instance.desc.text = string.Empty;
			break;
		default:
			GUI_Common_Loading.Instance.FadeIn();
			Information.Instance.map_action = MAP_ACTION.NONE;
			Root.Instance.SetState(ROOT_STATE.CINEMA_LOAD, 0.5f);
			break;
		}
	}
	#endregion
	
	#region Facebook
	/// <summary>
	/// Facebook login is reported as unavailable, and its login, user info, friend and invite
	/// methods below do nothing.
	/// </summary>
	public bool fb_enable() {
		return false;
	}
	
	public void fb_login() {
	}
	
	public void fb_logout() {
		Information.Instance.save_info.sns_type = E_SNS.FACEBOOK;
		Information.Instance.save_info.sns_id = string.Empty;
		Information.Instance.save_info.uidx = 0;
		Information.Instance.save_info.rndkey = 0;
		Information.Instance.Clear();
		Information.Instance.SaveLocalData();
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			break;
		default:
			GUI_Common_Loading.Instance.FadeIn();
			Information.Instance.map_action = MAP_ACTION.NONE;
			Root.Instance.SetState(ROOT_STATE.CINEMA_LOAD, 0.5f);
			break;
		}
	}
	
	public void fb_user_info() {
	}
	
	public void fb_friend_info() {
	}
	
	public void fb_send_invite(string _sns_token) {
	}
	
	/// <summary>
	/// The episode argument is ignored; the current game result held in Information is sent to the
	/// server instead.
	/// </summary>
	public void fb_feed(int _episode) {
		WebManager.Instance.Request_SaveResult(Information.Instance.game_is_high_score, Information.Instance.playing_episode, Information.Instance.playing_stage, Information.Instance.game_score, Information.Instance.game_stars);
	}
	#endregion
	
	#region Kakao
	/// <summary>
	/// On Android the activity decides. Elsewhere a session counts as active only when the saved
	/// type is KAKAO and both uidx and rndkey are nonzero.
	/// </summary>
	public bool kakao_enable() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			return unity_activity.Call<bool>("kakao_enable", string.Empty);
		}
		else {
			return Information.Instance.save_info.sns_type == E_SNS.KAKAO && Information.Instance.save_info.uidx != 0 && Information.Instance.save_info.rndkey != 0;
		}
	}
	
	/// <summary>
	/// Starts the login chain. Off Android it fails at once through kakao_login_fail, which shows
	/// the login error.
	/// </summary>
	public void kakao_login() {
		if (SceneIntro.Instance != null)
			SceneIntro.Instance.locked = false;
		if (GUI_Intro_BG.Instance != null)
			GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_KAKAO_LOGIN);
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("kakao_login", string.Empty);
		}
		else {
			kakao_login_fail(string.Empty);
		}
	}
	
	/// <summary>
	/// Locks the intro scene while the rest of the chain (user info, then friends) runs; the
	/// failure handlers unlock it again.
	/// </summary>
	private void kakao_login_success(string msg) {
		if (SceneIntro.Instance != null)
			SceneIntro.Instance.locked = true;
		kakao_user_info();
	}
	
	/// <summary>
	/// During intro play this unlocks the scene for another attempt. From any other state it hides
	/// the web overlay and returns to the intro after a 0.5 delay.
	/// </summary>
	private void kakao_login_fail(string msg) {
		Root.Instance.ShowMessageBox(E_MESSAGE.ERR_KAKAO_LOGIN);
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			SceneIntro.Instance.locked = false;
			GUI_Intro_BG.Instance.desc.text = string.Empty;
			break;
		default:
			GUI_Common_Web_Loading.Instance.Hide();
			GUI_Common_Loading.Instance.FadeIn();
			Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
			break;
		}
	}
	
	public void kakao_logout() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("kakao_logout", string.Empty);
		}
		else {
			kakao_logout_success(string.Empty);
		}
	}
	
	/// <summary>
	/// Only uidx and rndkey are reset; sns_type and sns_id stay saved. On success the game goes on
	/// to CINEMA_LOAD.
	/// </summary>
	private void kakao_logout_success(string msg) {
		Information.Instance.save_info.uidx = 0;
		Information.Instance.save_info.rndkey = 0;
		Information.Instance.Clear();
		Information.Instance.SaveLocalData();
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			break;
		default:
			GUI_Common_Loading.Instance.FadeIn();
			Information.Instance.map_action = MAP_ACTION.NONE;
			Root.Instance.SetState(ROOT_STATE.CINEMA_LOAD, 0.5f);
			break;
		}
	}
	
	/// <summary>
	/// Resets the same fields as a successful logout, but sends the game back to INTRO_LOAD and
	/// reports an unknown error.
	/// </summary>
	private void kakao_logout_fail(string msg) {
		Information.Instance.save_info.uidx = 0;
		Information.Instance.save_info.rndkey = 0;
		Information.Instance.Clear();
		Information.Instance.SaveLocalData();
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			break;
		default:
			GUI_Common_Loading.Instance.FadeIn();
			Information.Instance.map_action = MAP_ACTION.NONE;
			Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
			break;
		}
		Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN);
	}
	
	public void kakao_unregister() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("kakao_unregister", string.Empty);
		}
		else {
			kakao_unregister_success(string.Empty);
		}
	}
	
	/// <summary>
	/// Clears sns_id and rndkey but leaves uidx. Outside intro play it always returns to
	/// INTRO_LOAD.
	/// </summary>
	private void kakao_unregister_success(string msg) {
		Information.Instance.save_info.sns_id = string.Empty;
		Information.Instance.save_info.rndkey = 0;
		Information.Instance.map_action = MAP_ACTION.NONE;
		Information.Instance.Clear();
		Information.Instance.SaveLocalData();
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			SceneIntro.Instance.locked = false;
			GUI_Intro_BG.Instance.desc.text = string.Empty;
			break;
		default:
			GUI_Common_Loading.Instance.FadeIn();
			Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
			break;
		}
	}
	
	private void kakao_unregister_fail(string msg) {
		Information.Instance.save_info.sns_id = string.Empty;
		Information.Instance.save_info.rndkey = 0;
		Information.Instance.map_action = MAP_ACTION.NONE;
		Information.Instance.Clear();
		Information.Instance.SaveLocalData();
		Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN);
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			SceneIntro.Instance.locked = false;
			GUI_Intro_BG.Instance.desc.text = string.Empty;
			break;
		default:
			GUI_Common_Loading.Instance.FadeIn();
			Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
			break;
		}
	}
	
	public void kakao_user_info() {
		if (GUI_Intro_BG.Instance != null)
			GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_KAKAO_LOGIN);
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("kakao_user_info", string.Empty);
		}
		else {
			kakao_login_fail(string.Empty);
		}
	}
	
	/// <summary>
	/// Builds the local user from the JSON profile, runs the id through DispatchString and the
	/// texts through SafeString, marks it installed, stores its id as the saved sns_id, and
	/// continues with the friend list.
	/// </summary>
	private void kakao_user_info_success(string json) {
		JSONNode jsonNode = JSONNode.Parse(json);
		DocUserData user = new DocUserData();
		user.sns_id = Util.DispatchString((string)jsonNode["user_id"]);
		user.icon_url = Util.SafeString((string)jsonNode["profile_image_url"]);
		user.nickname = Util.SafeString((string)jsonNode["nickname"]);
		user.message_blocked = jsonNode["message_blocked"].AsBool;
		user.supported_device = jsonNode["supported_device"].AsBool;
		user.installed = true;
		Information.Instance.User_Mine_Add(user);
		Information.Instance.save_info.sns_id = user.sns_id;
		kakao_friend_info();
	}
	
	private void kakao_user_info_fail(string json) {
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_KAKAO_USER_INFO);
			SceneIntro.Instance.locked = false;
			GUI_Intro_BG.Instance.desc.text = string.Empty;
			break;
		default:
			GUI_Common_Web_Loading.Instance.Hide();
			GUI_Common_Loading.Instance.FadeIn();
			Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
			break;
		}
	}
	
	/// <summary>
	/// Off Android, begin and end run back to back with no friend data, so kakao_friend_info_end
	/// proceeds with only the local user.
	/// </summary>
	public void kakao_friend_info() {
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_KAKAO_LOGIN);
			break;
		case ROOT_STATE.MAP_PLAY:
			break;
		}
		
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("kakao_friend_info", string.Empty);
		}
		else {
			kakao_friend_info_begin(string.Empty);
			kakao_friend_info_end(string.Empty);
		}
	}
	
	public void kakao_friend_info_begin(string json) {
	}
	
	/// <summary>
	/// Handles one friend who has the game installed. It is added only if not already known, and
	/// its id is queued on WebManager.new_friends.
	/// </summary>
	public void kakao_friend_info_data_in(string json) {
		JSONNode jsonNode = JSONNode.Parse(json);
		if (!Information.Instance.User_Contains((string)jsonNode["user_id"])) {
			DocUserData user = new DocUserData();
			user.sns_id = Util.DispatchString((string)jsonNode["user_id"]);
			user.icon_url = Util.SafeString((string)jsonNode["profile_image_url"]);
			user.nickname = Util.SafeString((string)jsonNode["nickname"]);
			user.message_blocked = jsonNode["message_blocked"].AsBool;
			user.supported_device = jsonNode["supported_device"].AsBool;
			user.installed = true;
			Information.Instance.InUser_Add(user);
			WebManager.Instance.new_friends.Enqueue(user.sns_id);
		}
	}
	
	/// <summary>
	/// Handles one friend without the game. An unknown friend is added as not installed. A known
	/// friend is dropped from the in-game maps: from the by-id map, and from the first index slot
	/// holding that id.
	/// </summary>
	public void kakao_friend_info_data_out(string json) {
		JSONNode jsonNode = JSONNode.Parse(json);
		string user_id = (string)jsonNode["user_id"];
		if (!Information.Instance.User_Contains(user_id)) {
			DocUserData user = new DocUserData();
			user.sns_id = Util.DispatchString((string)jsonNode["user_id"]);
			user.icon_url = Util.SafeString((string)jsonNode["profile_image_url"]);
			user.nickname = Util.SafeString((string)jsonNode["nickname"]);
			user.message_blocked = jsonNode["message_blocked"].AsBool;
			user.supported_device = jsonNode["supported_device"].AsBool;
			user.installed = false;
			Information.Instance.OutUser_Add(user);
		}
		else {
			DocUserData user = null;
			if (Information.Instance.user_ingame_by_id.TryGetValue(user_id, out user)) {
				Information.Instance.user_ingame_by_id.Remove(user_id);
				// The index map may have gaps, so missing keys are skipped. The remaining slots
				// are not renumbered.
				for (int i = 0; i < Information.Instance.user_ingame_cnt; ++i) {
					if (!Information.Instance.user_ingame_by_index.ContainsKey(i))
						continue;
					if (Information.Instance.user_ingame_by_index[i].sns_id == user_id) {
						Information.Instance.user_ingame_by_index.Remove(i);
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Ends the friend list and moves to the server step. A zero rndkey means there is no saved
	/// session, so the user is registered; if the saved id has no entry, nothing further happens.
	/// </summary>
	public void kakao_friend_info_end(string json) {
		if (GUI_Intro_BG.Instance != null)
			GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_SERVER_LOGIN);
		if (Information.Instance.save_info.rndkey == 0) {
			// 신규 접속자 (시작화면)
			string sns_id = Information.Instance.save_info.sns_id;
			DocUserData user;
			if (Information.Instance.user_list_all.TryGetValue(sns_id, out user)) {
				WebManager.Instance.Register_User(user, E_SNS.KAKAO);
			}
		}
		else {
			DocUserData user = null;
			// With a saved session, the local user must exist so its nickname can be sent with the
			// login; if it is missing, the login stops with an error.
			if (!Information.Instance.user_list_all.TryGetValue(Information.Instance.save_info.sns_id, out user)) {
				switch (Root.Instance.State) {
				case ROOT_STATE.INTRO_PLAY:
					Root.Instance.ShowMessageBox(E_MESSAGE.ERR_KAKAO_USER_INFO);
					SceneIntro.Instance.locked = false;
					GUI_Intro_BG.Instance.desc.text = string.Empty;
					break;
				default:
					GUI_Common_Web_Loading.Instance.Hide();
					break;
				}
			} else {
				WebManager.Instance.Request_Login(E_SNS.KAKAO, Information.Instance.save_info.sns_id, user.nickname);
			}
		}
	}
	
	public void kakao_friend_info_fail(string json) {
		Root.Instance.ShowMessageBox(E_MESSAGE.ERR_KAKAO_FRIENDS);
		switch (Root.Instance.State) {
		case ROOT_STATE.INTRO_PLAY:
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_KAKAO_USER_INFO);
			SceneIntro.Instance.locked = false;
			GUI_Intro_BG.Instance.desc.text = string.Empty;
			break;
		default:
			GUI_Common_Web_Loading.Instance.Hide();
			break;
		}
	}
	
	/// <summary>
	/// Sends the activity a JSON object with the receiver id and the sender's nickname. For
	/// example, the nickname a"b is sent as a\"b. Off Android it reports success directly, which
	/// does nothing.
	/// </summary>
	public void kakao_send_banana(string _sns_id) {
		DocUserData owner = Information.Instance.User_Get(Information.Instance.save_info.sns_id);
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			// The doubled braces in the format string produce literal JSON braces. The nickname's
			// backslashes and quotes are escaped.
			unity_activity.Call("kakao_send_banana", string.Format("{{ \"receiver_user_id\":\"{0}\", \"sender_name\":\"{1}\" }}", _sns_id, owner.nickname.Replace("\\", "\\\\").Replace("\"", "\\\"")));
		}
		else {
			kakao_send_banana_success(string.Empty);
		}
	}
	
	
	public void kakao_send_banana_success(string msg) {
	}
	
	public void kakao_send_banana_fail(string msg) {
		Debug.Log(msg);
	}
	
	
	public void kakao_send_invite(string _sns_id) {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("kakao_send_invite", _sns_id);
		}
		else {
			kakao_send_invite_success(_sns_id);
		}
	}
	
	/// <summary>
	/// The id is passed through DispatchString before the server is told about the invite.
	/// </summary>
	public void kakao_send_invite_success(string _sns_id) {
		WebManager.Instance.Request_Invite_Send(Util.DispatchString(_sns_id));
	}
	
	/// <summary>
	/// The failure message is parsed as JSON. Its status is matched against three codes that each
	/// have their own message; any other code, or text that does not parse, shows the common
	/// failure message.
	/// </summary>
	public void kakao_send_invite_fail(string msg) {
		Debug.Log(msg);
		JSONNode jsonNode = JSONNode.Parse(msg);
		if (jsonNode == null)
			Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_SEND_FAIL_COMMON);
		else {
			switch (jsonNode["status"].AsInt) {
			case -17:
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_MESSAGE_BLOCKED);
				break;
			case -31:
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_SEND_FAIL_EXCEED_MONTH);
				break;
			case -32:
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_SEND_FAIL_EXCEED_DAY);
				break;
			default:
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_SEND_FAIL_COMMON);
				break;
			}
		}
	}
	#endregion
	
	#region Google
	/// <summary>
	/// The web loading overlay also acts as a lock: while it is shown, further purchase taps are
	/// ignored. It is hidden again by purchase_cancel or purchase_consume. Off Android the purchase
	/// is cancelled at once.
	/// </summary>
	public void purchase(string product_id) {
		if (GUI_Common_Web_Loading.Instance.is_show)
			return;
		
		GUI_Common_Web_Loading.Instance.Show();
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("purchase", product_id);
		}
		else {
			purchase_cancel(string.Empty);
		}
	}
	
	/// <summary>
	/// Sends a new purchase to the server; the last argument is 0 for Android and 1 for iOS.
	/// Android sends "purchaseJson|signature", and the signature is saved under the purchase token.
	/// iOS sends "productId|receipt|raw", and the third part is Base64-encoded. Other platforms do
	/// nothing.
	/// </summary>
	public void purchase_notify_to_server_first(string _msg) {
		switch (Application.platform) {
		case RuntimePlatform.Android:
			string[] split = _msg.Split("|"[0]);
			if(split.Length >= 2)
			{
				JSONNode jsonNode = JSONNode.Parse(split[0]);
				string productId = jsonNode["productId"];
				string purchaseToken = jsonNode["purchaseToken"];
				string receipt = split[0];
				string signature = split[1];
				// The signature is saved so that purchase_notify_to_server_retry can find it
				// again, since a retry receives only the purchase JSON.
				Information.Instance.SaveSignature(purchaseToken, signature);
				WebManager.Instance.Request_Purchase_InAppStoreItem(productId, receipt, signature, string.Empty, 0);
			}
			else Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN);
			break;
		case RuntimePlatform.IPhonePlayer:
			string[] split2 = _msg.Split("|"[0]);
			if(split2.Length >= 3)
			{
				string productId = split2[0];
				string receipt = split2[1];
				string base64receipt = Util.Base64Encode(split2[2]);
				// On iOS the product id is also passed in the signature position, and the
				// unencoded receipt goes in the fourth argument.
				WebManager.Instance.Request_Purchase_InAppStoreItem(productId, base64receipt, productId, receipt, 1);
			}
			else Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN);
			break;
		}
	}
	
	/// <summary>
	/// Resends a purchase whose server step did not finish, with the same argument layout as the
	/// first attempt. On Android the signature is looked up by the purchase token saved during the
	/// first attempt.
	/// </summary>
	public void purchase_notify_to_server_retry(string _purchaseData) {
		switch (Application.platform) {
		case RuntimePlatform.Android:
			JSONNode jsonNode = JSONNode.Parse(_purchaseData);
			string productId = jsonNode["productId"];
			string purchaseToken = jsonNode["purchaseToken"];
			string signature = Information.Instance.LoadSignature(purchaseToken);
			WebManager.Instance.Request_Purchase_InAppStoreItem(productId, _purchaseData, signature, string.Empty, 0);
			break;
		case RuntimePlatform.IPhonePlayer:
			string[] split = _purchaseData.Split("|"[0]);
			if(split.Length >= 3)
			{
				string storeProductId = split[0];
				string receipt = split[1];
				string originalReceipt = split[2];
				WebManager.Instance.Request_Purchase_InAppStoreItem(storeProductId, Util.Base64Encode(originalReceipt), storeProductId, receipt, 1);
			}
			else Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN);
			break;
		}
	}
	
	public void purchase_cancel(string _msg) {
		GUI_Common_Web_Loading.Instance.Hide();
		Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_CANCEL);
	}
	
	/// <summary>
	/// Ends a purchase by hiding the overlay. On Android it also asks the activity to consume the
	/// purchase and then deletes the saved signature, so the purchase can no longer be retried. On
	/// other platforms it only hides the overlay.
	/// </summary>
	public void purchase_consume(string _purchaseData) {
		GUI_Common_Web_Loading.Instance.Hide();
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unity_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject>("currentActivity");
			unity_activity.Call("purchase_consume", _purchaseData);
			JSONNode jsonNode = JSONNode.Parse(_purchaseData);
			string purchaseToken = jsonNode["purchaseToken"];
			Information.Instance.DeleteSignature(purchaseToken);
		}
	}
	#endregion
	
	/// <summary>
	/// Does nothing; both arguments are ignored.
	/// </summary>
	public void AppsFlyer_Report(string _evt_name, string _value) {
	}
}
