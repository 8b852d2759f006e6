/*
 * Talks to the game server and resource host over coroutines. Most server commands are built the
 * same way. A JSON string holds the numeric E_REQUEST code, usually the session uidx and rndkey,
 * and an info array. The string goes through Util.Encrypt, is posted as the form field "enc" to
 * Config.url_server, and the reply is run through Util.Decrypt and branched on its errno. Public
 * methods mostly just start a coroutine, so results arrive later in Information.Instance and in
 * whichever GUI frames are open. Login is a relay in which each success starts the next request:
 * item prices, items, stage records, friends, mail, invites, message setting, events, profile
 * images, profile path and finally the map resource download. Failures mostly share one recovery:
 * the intro scene is unlocked, or elsewhere the game fades back to INTRO_LOAD.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using Raldevex;
using SimpleJSON;

/// <summary>
/// A MonoBehaviour so that it can run coroutines; the enabled component is reached through the
/// static Instance, and request state lives either in the guard flags below or in the shared
/// Information.Instance data that the coroutines read and write.
/// </summary>
public class WebManager : MonoBehaviour {
	/// <summary>
	/// True while _DownloadProfileImages_Out runs; DownloadProfileImages_Out returns at once while
	/// it is set, so only one pass over the out-of-game users is active at a time.
	/// </summary>
	private bool m_download_profile_image_out = false;
	/// <summary>
	/// True while _DownloadProfileImages_WeeklyEvent runs; DownloadProfileImages_WeeklyEvent
	/// ignores calls while it is set, which keeps two passes from fetching the same rank images.
	/// </summary>
	private bool m_download_profile_image_week = false;
	/// <summary>
	/// Set for the network wait of the received-mail request and cleared before the reply is
	/// parsed, so a second Request_Mail_List_Recv is dropped only while the first is still in
	/// flight.
	/// </summary>
	private bool m_mail_updating = false;
	/// <summary>
	/// True from just before the purchase post until the reply arrives; Request_Purchase_Item
	/// returns without doing anything in that window, so a repeated call cannot post a second
	/// purchase.
	/// </summary>
	private bool m_purchase_item = false;
	/// <summary>
	/// Set by Request_Weekly_Rank before its coroutine starts and cleared right after the network
	/// wait, which is why the follow-up page requests issued while the reply is parsed are not
	/// blocked by their own guard.
	/// </summary>
	private bool m_update_weekly_rank = false;
	/// <summary>
	/// Sent as the last element of the REGISTER info array.
	/// </summary>
	private int m_push_key = 0;
	/// <summary>
	/// Backing field for Instance; OnEnable writes it and OnDisable sets it back to null.
	/// </summary>
	private static WebManager ms_Instance = null;
	/// <summary>
	/// Friend ids waiting to be registered; _Request_Register_Friends empties the whole queue into
	/// one request, so ids enqueued after that start wait for the next call.
	/// </summary>
	public Queue<string> new_friends = new Queue<string>();
	public void Request_Event_List(bool _is_login_process) {
		StartCoroutine(_Request_Event_List(_is_login_process));
	}
	/// <summary>
	/// Fetches the list of active events and rebuilds Information.event_list from it; during login
	/// it then starts the profile image downloads.
	/// </summary>
	IEnumerator _Request_Event_List(bool _is_login_process) {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[],\"time\":\"{3}\"}}",
			(int)E_REQUEST.EVENT_LIST, info.uidx, info.rndkey, Time.deltaTime));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		// Polls once per frame until the request errors, finishes, or the summed frame time passes
		// Config.www_wait_time. A request still running after that counts as a connection failure,
		// because isDone is then false. With a limit of 10 seconds at 60 frames per second this is
		// about 600 polls.
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		// A timeout and a transport error both become ERR_CONNECTION without touching the body;
		// any other case is decided by ParseResult, which can also yield ERR_PROTOCOL or the
		// server's errno.
		int code = www.error != null || www.isDone == false ? Config.ERR_CONNECTION : ParseResult(www, out R);
		switch (code) {
		case 0:
			// The list is rebuilt from scratch on success, so the selected index goes back to the
			// first event and stale events from an earlier fetch disappear.
			Information.Instance.event_index = 0;
			Information.Instance.event_list.Clear();
			var evt_types = new List<E_EVENT>();
			// First pass maps each element's ele_name to an E_EVENT. The second pass drops entries
			// that came back as NONE, so the list keeps the server order of the recognised events
			// only.
			foreach (JSONNode N in R["info"].AsArray) {
				string ele_name = (string) N["ele_name"];
				E_EVENT event_type = Util.ToEventTypeID(ele_name);
				evt_types.Add(event_type);
			}
			
			foreach (var evt in evt_types) {
				if (evt == E_EVENT.NONE) continue;
				InfoEvent temp_event = new InfoEvent();
				temp_event.event_id = evt;
				Information.Instance.event_list.Add(temp_event);
			}
			// Only the login path continues the relay into profile image downloads; a refresh
			// outside login ends here.
			if (_is_login_process)
				Instance.DownloadProfileImages();
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
			break;
		}
		www.Dispose();
	}

	public void Request_Event_Coupon(string _coupon_id) {
		StartCoroutine(_Request_Event_Coupon(_coupon_id));
	}

	IEnumerator _Request_Event_Coupon(string _coupon_id) {
		DocAccountInfo info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"],\"time\":\"{4}\"}}",
			(int) E_REQUEST.EVENT_COUPON, info.uidx, info.rndkey, _coupon_id, Time.deltaTime));
		
		var form = new WWWForm();
		form.AddField("enc", param);		
		var www = new WWW(Config.url_server, form);
		// Unlike most requests this one yields on the WWW object itself, so there is no
		// Config.www_wait_time limit; any nonzero errno shows the generic coupon error rather than
		// a code-specific message.
		yield return www;
		
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			int code = R["errno"].AsInt;
			switch (code) {
			case 0:
				// Flags the mailbox as changed; _Request_Mail_List_Recv clears the flag again when
				// it reloads the received list.
				Information.Instance.mail_updated = true;
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_EVENT_RECEIVED);
				break;
			default:
				Root.Instance.ShowMessageBox(E_MESSAGE.ERR_COUPON);
				break;
			}
		}
		www.Dispose();
	}

	public void Request_Event_Review() {
		StartCoroutine(_Request_Event_Review());
	}
	
	/// <summary>
	/// Reports the review event; the "time" field is sent empty and there is no info array.
	/// </summary>
	IEnumerator _Request_Event_Review() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"time\":\"\"}}",
			(int) E_REQUEST.EVENT_REVIEW, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			int code = R["errno"].AsInt;
			switch (code) {
			case 0:
				// On success the platform's store page is opened before the completion message is
				// shown; on any other platform only the message appears. Code 115, and every other
				// nonzero code, shows nothing at all.
				switch (Application.platform) {
				case RuntimePlatform.Android: MobileManager.Instance.webview_show("market://details?id=com.torravo.jungle"); break;
				case RuntimePlatform.IPhonePlayer: MobileManager.Instance.webview_show("https://itunes.apple.com/us/app/jeong-geulbeobeulseutoli-for/idYOUR_APP_ID?l=ko&ls=1&mt=8"); break;
				}
				Root.Instance.ShowMessageBox(E_MESSAGE.MSG_REVIEW_COMPLETE);
				break;
			case 115:
				break;
			}
		}
		www.Dispose();
	}

	public void Request_Event_Episode(int _episode) {
		StartCoroutine(_Request_Event_Episode(_episode));
	}
	
	/// <summary>
	/// Sends the episode event for the given episode number as a quoted string in info; its outcome
	/// either shows the reward or falls back to saving the stage result.
	/// </summary>
	IEnumerator _Request_Event_Episode(int _episode) {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"],\"time\":\"\"}}",
			(int) E_REQUEST.EVENT_EPISODE, info.uidx, info.rndkey, _episode));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		if (www.error != null || www.isDone == false) {
			// A connection failure here builds the in-game connection-fail panel under Panel_UI_1
			// instead of a message box, since this request uses the game scene's UI; position and
			// scale are reset so the panel sits at the parent's origin at normal size.
			Transform trans = (Transform)Instantiate(SceneGame.Instance.prefab_GUI_Game_ConnectionFail);
			trans.parent = SceneGame.Instance.Panel_UI_1;
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			int code = R["errno"].AsInt;
			switch (code) {
			case 0:
				Information.Instance.mail_updated = true;
				SceneGame.Instance.Show_Reward();
				break;
			default:
				// A nonzero errno falls back to the normal result save, using the high-score flag,
				// episode, stage, score and stars currently held in Information, so a failed event
				// request still leads to the result being sent.
				Instance.Request_SaveResult(Information.Instance.game_is_high_score,
				                            Information.Instance.playing_episode,
				                            Information.Instance.playing_stage,
				                            Information.Instance.game_score,
				                            Information.Instance.game_stars);
				break;
			}
		}
		www.Dispose();
	}

	public void Request_Event_Login() {
		StartCoroutine(_Request_Event_Login());
	}
	
	/// <summary>
	/// Asks the server for the login event reward and shows it on the map scene; info is sent as
	/// one empty string.
	/// </summary>
	IEnumerator _Request_Event_Login() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"],\"time\":\"\"}}",
			(int) E_REQUEST.EVENT_LOGIN, info.uidx, info.rndkey, string.Empty));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			int code = R["errno"].AsInt;
			switch (code) {
			case 0:
				Information.Instance.mail_updated = true;
				// info[0] is an item number looked up in the price table. A registered item is
				// shown with the count in info[1]; an unknown number shows coins with the amount
				// in info[2]. Example: reply info [3, 2, 100] shows two of item 3 if number 3 is
				// registered, otherwise 100 coins.
				var temp_price = Information.Instance.GetItemPrice(R["info"][0].AsInt);
				if (temp_price != null) {
					SceneMap.Instance.Show_Attend_Reward(temp_price.item_id, R["info"][1].AsInt);
				} else {
					SceneMap.Instance.Show_Attend_Reward(E_ITEM.COIN, R["info"][2].AsInt);
				}
				break;
			// Code 115 and every unlisted code are silent, with no message and no reward screen.
			case 115:
				break;
			}
		}
		www.Dispose();
	}

	public void Request_Register_Friends() {
		StartCoroutine(_Request_Register_Friends());
	}
	
	IEnumerator _Request_Register_Friends() {
		var info = Information.Instance.save_info;
		StringBuilder data = new StringBuilder();
		int idx = 0;
		// Drains the queue into a comma separated list of quoted ids: ids a and b become "a","b";
		// an empty queue leaves data empty and the request carries an empty info array.
		while (new_friends.Count > 0) {
			var temp_sns_id = new_friends.Dequeue();
			if (idx == 0) {
				data.Append("\""); data.Append(temp_sns_id); data.Append("\"");
			} else {
				data.Append(","); data.Append("\""); data.Append(temp_sns_id); data.Append("\"");
			}
			++idx;
		}
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":{2},\"info\":[{3}],\"time\":\"\"}}",
			(int)E_REQUEST.REGISTER_FRIEND, info.uidx, info.rndkey, data.ToString()));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		var code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// On success the relay continues with the friends' stage records, which need the
			// friends to be registered first.
			Request_Records_Friends();
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
			// Shared recovery. In INTRO_PLAY the intro scene is unlocked and its status text
			// cleared; in any other state the web spinner is hidden, the loading screen fades in
			// and the root state moves to INTRO_LOAD after 0.5 seconds.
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
			break;
		}
		www.Dispose();
	}

	public void Request_Records_Friends() {
		StartCoroutine(_Request_Records_Friends());
	}

	/// <summary>
	/// Fetches each friend's progress and stores it in the in-game user data; on success the relay
	/// moves on to the received mail list.
	/// </summary>
	IEnumerator _Request_Records_Friends() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":{2},\"time\":\"\"}}",
			(int) E_REQUEST.RECORDS_FRIENDS, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		var code = ParseResult(www, out R);
		switch (code) {
		case 0:
			foreach (JSONNode N in R["info"].AsArray) {
				int temp_key = N["ud_cs_no"].AsInt;
				string temp_sns_id = (string) N["u_code"];
				var temp_data = Information.Instance.InUser_Get_ID(temp_sns_id);
				if (temp_data != null) {
					// ud_cs_no packs episode times ten plus the last cleared stage. A stage digit
					// of 9 moves the friend to the next episode's first stage; otherwise the
					// friend sits on the stage after it. Examples: 29 gives episode 3 stage 1; 23
					// gives episode 2 stage 4.
					if (temp_key % 10 >= 9) {
						temp_data.current_episode = 1 + temp_key / 10;
						temp_data.current_stage = 1;
					} else {
						temp_data.current_episode = temp_key / 10;
						temp_data.current_stage = (temp_key + 1) % 10;
					}
					// Values below 10 produce episode 0; such users are placed at episode 1, stage
					// 1. Example: 5 first gives episode 0 stage 6, then becomes 1 and 1.
					if (temp_data.current_episode == 0) {
						temp_data.current_episode = 1;
						temp_data.current_stage = 1;
					}
				}
			}
			
			// Passing true makes the mail refresh continue with the sent-mail list and from there
			// the rest of the login relay.
			Request_Mail_List_Recv(true);
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}

	/// <summary>
	/// Applies the same per-user check as _DownloadProfileImages to the in-game users and then to
	/// the own user, counting only DOWNLOAD results, so the progress text has its total before the
	/// first download starts.
	/// </summary>
	private int _CountDownload() {
		var encoding = new UnicodeEncoding();
		var cnt = 0;
		
		foreach (var temp_info in Information.Instance.user_ingame_by_id.Values) {
			var temp_func = _check_picture(temp_info, encoding);
			switch (temp_func) {
			case DOWNLOAD_FUNC.DOWNLOAD: ++cnt; break;
			}
		}
		
		if (_check_picture(Information.Instance.user_mine, encoding) == DOWNLOAD_FUNC.DOWNLOAD) ++cnt;
		return cnt;
	}

	/// <summary>
	/// Result of _check_picture. NONE leaves the cached image alone. DELETE removes it because the
	/// user has no image URL any more. DOWNLOAD fetches it because there is no cache file or the
	/// cached URL differs.
	/// </summary>
	enum DOWNLOAD_FUNC : int {
		NONE,
		DELETE,
		DOWNLOAD
	}

	public void DownloadProfileImages() {
		// The count is taken before the coroutine starts, so the total in the n of m progress text
		// stays fixed while downloads run.
		StartCoroutine(_DownloadProfileImages(_CountDownload()));
	}

	IEnumerator _DownloadProfileImages(int _total_count) {
		var encoding = new UnicodeEncoding();
		var idx = 0;
		
		// Images are fetched one after another. Each yield waits for the whole download with no
		// time limit. A failed download is skipped without retry, and its cache is left as it was.
		foreach (var temp_info in Information.Instance.user_ingame_by_id.Values) {
			var temp_func = _check_picture(temp_info, encoding);
			switch (temp_func) {
			case DOWNLOAD_FUNC.DELETE:
				Information.Instance.DeleteProfileImage(temp_info.sns_id);
				break;
			case DOWNLOAD_FUNC.DOWNLOAD:
				++idx;
				if (GUI_Intro_BG.Instance != null) {
					// idx grows before the download starts, so the text reads 1 of 3 while the
					// first of three images is loading.
					GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_KAKAO_PROFILE_IMAGE_N_N, idx, _total_count);
				}
				var www = new WWW(temp_info.icon_url);
				yield return www;
				if (www.error != null || www.isDone == false) {
				} else {
					Information.Instance.SaveProfileImage(temp_info.sns_id, temp_info.icon_url, temp_info.installed, www.bytes);
				}
				break;
			}
		}
		// The own user gets the same treatment after the in-game users; its counter step matches
		// the one _CountDownload added for it.
		switch (_check_picture(Information.Instance.user_mine, encoding)) {
		case DOWNLOAD_FUNC.DELETE:
			Information.Instance.DeleteProfileImage(Information.Instance.user_mine.sns_id);
			break;
		case DOWNLOAD_FUNC.DOWNLOAD:
			++idx;
			if (GUI_Intro_BG.Instance != null) {
				GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_KAKAO_PROFILE_IMAGE_N_N, idx, _total_count);
			}
			var www = new WWW(Information.Instance.user_mine.icon_url);
			yield return www;
			if (www.error != null || www.isDone == false) {
			} else {
				Information.Instance.SaveProfileImage(Information.Instance.user_mine.sns_id, Information.Instance.user_mine.icon_url, Information.Instance.user_mine.installed, www.bytes);
			}
			break;
		}

		// Once the images are done, the own image path and visibility go to the server. Config
		// value 0 means public, which is the value _Request_Register_ProfileImagePath stores for
		// public on success. Passing true keeps the login relay going into the map download.
		var icon_file_path = Util.GetProfileImageUrl(Information.Instance.save_info.sns_id);
		var icon_public = Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_PROFILE) == 0;

		Instance.Request_Register_ProfileImagePath(icon_file_path, icon_public, true);
	}
	
	/// <summary>
	/// Accepts an id only if it can be a single file name: not empty, not "." or "..", no invalid
	/// file name characters and no slash of either kind, so the path built from it stays inside the
	/// image folder.
	/// </summary>
	private static bool _IsFileName(string _name) {
		return !string.IsNullOrEmpty(_name) && _name != "." && _name != ".."
			&& _name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0
			&& _name.IndexOf('/') < 0 && _name.IndexOf('\\') < 0;
	}

	/// <summary>
	/// Decides what to do with one user's cached image by comparing the URL stored with the cache
	/// against the user's current icon_url.
	/// </summary>
	DOWNLOAD_FUNC _check_picture(DocUserData _user, UnicodeEncoding _encoding) {
		if (!_IsFileName(_user.sns_id)) return DOWNLOAD_FUNC.NONE;
		// Installed users are cached under image/, others under image/temp/, each as a file named
		// after sns_id. The first line of that file, read as UTF-16 and passed through
		// Util.Decrypt, is the URL the cached image came from.
		var file_path = _user.installed
			? string.Format("{0}/image/{1}.txt", Application.persistentDataPath, _user.sns_id)
			: string.Format("{0}/image/temp/{1}.txt", Application.persistentDataPath, _user.sns_id);
		
		if (System.IO.File.Exists(file_path)) {
			try {
				string file_icon_url;
				using (System.IO.TextReader reader = new System.IO.StreamReader(file_path, _encoding)) file_icon_url = Util.Decrypt(reader.ReadLine());
				// With a cache present, an empty current URL asks for deletion, a different URL
				// asks for a new download, and an equal URL falls through to NONE.
				if (string.IsNullOrEmpty(_user.icon_url)) {
					return DOWNLOAD_FUNC.DELETE;
				} else {
					if (!file_icon_url.Equals(_user.icon_url)) {
						return DOWNLOAD_FUNC.DOWNLOAD;
					}
				}
			} catch (Exception e) {
				Debug.Log(e.Message);
			}
		} else if (!string.IsNullOrEmpty(_user.icon_url)) {
			return DOWNLOAD_FUNC.DOWNLOAD;
		}
		return DOWNLOAD_FUNC.NONE;
	}

	public void DownloadProfileImages_Out() {
		if (m_download_profile_image_out) return;
		StartCoroutine(_DownloadProfileImages_Out());
	}
	
	/// <summary>
	/// Fetches images for users outside the game and saves them with installed set to false; the
	/// open invite frame redraws its pictures as each one arrives.
	/// </summary>
	IEnumerator _DownloadProfileImages_Out() {
		m_download_profile_image_out = true;
		foreach (var temp_data in Information.Instance.user_outgame_by_id.Values) {
			// Users are skipped when their id cannot be a file name, when the image already exists
			// (the false argument to ExistsProfileImage), or when they have no URL. A failed
			// download is skipped without retry.
			if (!_IsFileName(temp_data.sns_id)) continue;
			if (Information.Instance.ExistsProfileImage(temp_data.sns_id, false)) continue;
			if (string.IsNullOrEmpty(temp_data.icon_url)) continue;
			var www = new WWW(temp_data.icon_url);
			yield return www;
			if (www.error != null || www.isDone == false) {
				continue;
			}
			Information.Instance.SaveProfileImage(temp_data.sns_id, temp_data.icon_url, false, www.bytes);
			// When the invite frame has closed, the loop stops after saving the current image, so
			// the rest are fetched only while that frame is open. break leaves the loop, not the
			// coroutine, so the guard below is still reset.
			if (GUI_Map_Invite_Frame.Instance != null) {
				GUI_Map_Invite_Frame.Instance.UpdatePicture();
			} else {
				break;
			}
		}
		m_download_profile_image_out = false;
	}

	public void DownloadProfileImages_WeeklyEvent() {
		if (m_download_profile_image_week) return;
		StartCoroutine(_DownloadProfileImages_WeeklyEvent());
	}
	
	/// <summary>
	/// Walks the current week's rank users and then last week's, fetching only images not yet
	/// present, and asks the matching open frame to reload each image as it arrives.
	/// </summary>
	IEnumerator _DownloadProfileImages_WeeklyEvent() {
		var encoding = new UnicodeEncoding();
		m_download_profile_image_week = true;
		
		foreach (var temp_data in Information.Instance.rank_cur_list_id.Values) {
			if (!_IsFileName(temp_data.sns_id)) continue;
			if (Information.Instance.ExistsProfileImage(temp_data.sns_id)) continue;
			if (string.IsNullOrEmpty(temp_data.icon_url)) continue;
			var www = new WWW(temp_data.icon_url);
			yield return www;
			if (www.error != null || www.isDone == false) continue;
			Information.Instance.SaveProfileImage(temp_data.sns_id, temp_data.icon_url, true, www.bytes);
			if (GUI_Map_Weekly_Rank_Frame.Instance != null) {
				GUI_Map_Weekly_Rank_Frame.Instance.ReloadProfileImage(temp_data.sns_id);
			}
		}
		
		foreach (var temp_data in Information.Instance.rank_past_list_id.Values) {
			if (!_IsFileName(temp_data.sns_id)) continue;
			if (Information.Instance.ExistsProfileImage(temp_data.sns_id)) continue;
			if (string.IsNullOrEmpty(temp_data.icon_url)) continue;
			var www = new WWW(temp_data.icon_url);
			yield return www;
			if (www.error != null || www.isDone == false) continue;
			Information.Instance.SaveProfileImage(temp_data.sns_id, temp_data.icon_url, true, www.bytes);
			if (GUI_Map_Weekly_Last_Frame.Instance != null) {
				GUI_Map_Weekly_Last_Frame.Instance.ReloadProfileImage(temp_data.sns_id);
			}
		}
		
		// Reached after both lists are done. It clears the guard and hides the spinner that
		// Request_Weekly_Rank showed. The maintenance check that follows changes state only when
		// the server is under maintenance, since INIT means no target state.
		m_download_profile_image_week = false;
		GUI_Common_Web_Loading.Instance.Hide();
		Instance.CheckServerManagement(ROOT_STATE.INIT);
	}

	public void Request_Register_ProfileImagePath(string _icon_url, bool _is_public, bool _is_login_process) {
		StartCoroutine(_Request_Register_ProfileImagePath(_icon_url, _is_public, _is_login_process));
	}
	
	IEnumerator _Request_Register_ProfileImagePath(string _icon_url, bool _is_public, bool _is_login_process) {
		var info = Information.Instance.save_info;
		// info carries the path and 1 for public or 0 for private.
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\",\"{4}\"]}}",
			(int) E_REQUEST.REGISTER_PROFILEIMAGEPATH, info.uidx, info.rndkey, _icon_url, _is_public ? 1 : 0));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		var code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// Stores the opposite convention locally: public becomes config 0 and private 1, and
			// the setting is written to local data at once.
			if (_is_public) {
				Information.Instance.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_PROFILE, 0);
			} else {
				Information.Instance.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_PROFILE, 1);
			}
			Information.Instance.SaveLocalData();

			if (_is_login_process) {
				// During login the relay continues with the map resource download; a settings
				// change outside login stops after updating the config frame.
				Instance.Request_MapInfo();
			}
			
			if (GUI_Map_Config_Frame.Instance != null) {
				GUI_Map_Config_Frame.Instance.UpdateData();
			}
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
			// Outside login a failure only shows the error; the intro or state reset applies
			// during login only.
			if (_is_login_process) {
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
			break;
		}
		www.Dispose();
	}

	public void Request_Mail_List_Recv(bool _refresh_all) {
		if (m_mail_updating) return;
		StartCoroutine(_Request_Mail_List_Recv(_refresh_all));
	}
	
	/// <summary>
	/// Reloads the received mail list; with _refresh_all it continues to the sent-mail list,
	/// otherwise it just hides the web spinner.
	/// </summary>
	IEnumerator _Request_Mail_List_Recv(bool _refresh_all) {
		m_mail_updating = true;
		
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"time\":\"\"}}",
			(int) E_REQUEST.MAIL_LIST_RECEIVE, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		// Cleared before the reply is parsed, so no branch below can leave the guard set.
		m_mail_updating = false;
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// A successful reply replaces the whole received list and clears mail_updated;
			// Information.Add_Mail_Recv turns each element into a mail entry.
			Information.Instance.mail_updated = false;
			Information.Instance.mail_recv.Clear();
			foreach (JSONNode N in R["info"].AsArray) {
				Information.Instance.Add_Mail_Recv(N);
			}
			if (GUI_Map_Mail_Frame.Instance != null) GUI_Map_Mail_Frame.Instance.UpdateData();
			if (GUI_Map_Bottom_Frame.Instance != null) GUI_Map_Bottom_Frame.Instance.UpdateData();
			
			if (_refresh_all) {
				Request_Mail_List_Send();
			} else {
				GUI_Common_Web_Loading.Instance.Hide();
			}
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}

	public void Request_Mail_List_Send() {
		StartCoroutine(_Request_Mail_List_Send());
	}
	
	/// <summary>
	/// Loads the list of sent mails and then continues the relay with the invite list.
	/// </summary>
	IEnumerator _Request_Mail_List_Send() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"time\":\"\"}}",
			(int) E_REQUEST.MAIL_LIST_SEND, info.uidx, info.rndkey));

		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// Entries are appended to mail_send without clearing it first. A fr_rdate that
			// DateTime.Parse rejects is logged and replaced by the current time.
			foreach (JSONNode N in R["info"].AsArray) {
				var mail = new InfoMail_Send();
				mail.receiver_id = (string) N["fr_target_u_code"];
				try {
					mail.send_time = DateTime.Parse((string) N["fr_rdate"]);
				} catch (Exception e) {
					Debug.Log(e.Message);
					mail.send_time = DateTime.Now;
				}
				Information.Instance.mail_send.Add(mail);
			}
			
			Request_Invite_List();
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}

	public void Request_Invite_Send(string _sns_id) {
		Request_Invite_Send(_sns_id, string.Empty);
	}
	
	public void Request_Invite_Send(string _sns_id, string _nickname) {
		StartCoroutine(_Request_Invite_Send(_sns_id, _nickname));
	}
	
	/// <summary>
	/// Sends an invite to one SNS id; the outcome is recorded locally and shown as a message, and
	/// the invite and bottom frames refresh on success.
	/// </summary>
	IEnumerator _Request_Invite_Send(string _sns_id, string _nickname) {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"],\"time\":\"\"}}",
			(int) E_REQUEST.INVITE_SEND, info.uidx, info.rndkey, _sns_id));

		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		// ERR_PROTOCOL is handled exactly like ERR_CONNECTION, and 201 joins the default branch
		// together with every other unlisted code.
		case Config.ERR_PROTOCOL: goto case Config.ERR_CONNECTION;
		case Config.ERR_CONNECTION:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		case 201: goto default;
		case 0:
			// Success logs the invite locally with the current time, raises the invite counter and
			// adds the first element of info as a received mail.
			var data = new invite_info();
			data.sns_id = _sns_id;
			data.send_time = DateTime.Now;
			Information.Instance.invite_send.Add(data);
			Information.Instance.invite_value++;
			Information.Instance.Add_Mail_Recv(R["info"][0]);
			DocUserData user_data;
			// The success message uses the nickname from user_list_all when the id, after
			// Util.DispatchString, is found there, and the raw id otherwise.
			if (Information.Instance.user_list_all.TryGetValue(Util.DispatchString(_sns_id), out user_data)) {
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_SEND_SUCCESS_N, user_data.nickname);
			} else {
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_SEND_SUCCESS_N, _sns_id);
			}
			if (GUI_Map_Invite_Frame.Instance != null) GUI_Map_Invite_Frame.Instance.UpdateData();
			if (GUI_Map_Bottom_Frame.Instance != null) GUI_Map_Bottom_Frame.Instance.UpdateData();
			break;
		default:
			// Any other code still logs the invite, raises the counter and adds info[0] as mail,
			// but shows the already-invited message instead of success.
			Root.Instance.ShowMessageBox(E_MESSAGE.UI_INVITE_SEND_FAIL_ALREADY);
			data = new invite_info();
			data.sns_id = _sns_id;
			data.send_time = DateTime.Now;
			Information.Instance.invite_send.Add(data);
			Information.Instance.invite_value++;
			Information.Instance.Add_Mail_Recv(R["info"][0]);
			break;
		}
		www.Dispose();
	}

	public void Request_Invite_List() {
		StartCoroutine(_Request_Invite_List());
	}
	
	IEnumerator _Request_Invite_List() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"time\":\"\"}}",
			(int) E_REQUEST.INVITE_LIST, info.uidx, info.rndkey));

		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// Server invites are appended to invite_send. A rdt value that DateTime.Parse rejects
			// is logged and replaced by the current time.
			foreach (JSONNode N in R["info"].AsArray) {
				invite_info data = new invite_info();
				data.sns_id = (string) N["code"];
				try {
					data.send_time = DateTime.Parse((string) N["rdt"]);
				} catch (Exception e) {
					Debug.Log(e.Message);
					data.send_time = DateTime.Now;
				}
				Information.Instance.invite_send.Add(data);
			}
			DocUserData temp_data;
			// The relay continues to the message setting only when the own id is in user_list_all.
			// A user flagged message_blocked forces the setting to 1 first; otherwise the stored
			// setting is sent unchanged. With no own entry, nothing further is requested.
			if (Information.Instance.user_list_all.TryGetValue(Information.Instance.save_info.sns_id, out temp_data)) {
				if (temp_data.message_blocked) {
					Information.Instance.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM, 1);
					Request_Block_Kakao_Message(1, true);
				} else {
					Request_Block_Kakao_Message(Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM), true);
				}
			}
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}

	public void Request_Prize_Send_1(string _sns_id) {
		StartCoroutine(_Request_Prize_Send_1(_sns_id));
	}
	
	/// <summary>
	/// First of two steps for sending a prize to a friend; it reads whether the receiver blocks
	/// messages before the actual send in _Request_Prize_Send_2.
	/// </summary>
	IEnumerator _Request_Prize_Send_1(string _sns_id) {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"]}}",
			(int) E_REQUEST.PRIZE_SEND_1, info.uidx, info.rndkey, _sns_id));	
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		// Connection and protocol errors stop with a message; any server reply, success or not,
		// moves on to the second step.
		switch (code) {
		case Config.ERR_PROTOCOL: goto case Config.ERR_CONNECTION;
		case Config.ERR_CONNECTION:
			Root.Instance.ShowErrorMessage(code);
			break;
		case 0:
			// The MobileManager message to the receiver goes out only when the receiver's
			// ud_block_msg is 0.
			if (R["info"][0]["ud_block_msg"].AsInt == 0) {
				MobileManager.Instance.kakao_send_banana(_sns_id);
			}
			Request_Prize_Send_2(_sns_id);
			break;
		default:
			Request_Prize_Send_2(_sns_id);
			break;
		}
		www.Dispose();
	}

	public void Request_Prize_Send_2(string _sns_id) {
		StartCoroutine(_Request_Prize_Send_2(_sns_id));
	}
	
	IEnumerator _Request_Prize_Send_2(string _sns_id) {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"],\"time\":\"\"}}",
			(int) E_REQUEST.PRIZE_SEND_2, info.uidx, info.rndkey, _sns_id));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		// Codes 206 and 207 are recorded like success: the send is logged for the receiver with
		// the current time, and the friend and ranking frames refresh.
		case 206:
		case 207:
		case 0:
			InfoMail_Send data = new InfoMail_Send();
			data.receiver_id = _sns_id;
			data.send_time = DateTime.Now;
			Information.Instance.mail_send.Add(data);
			if (GUI_Map_Friend_Frame.Instance != null) GUI_Map_Friend_Frame.Instance.UpdateData();
			if (GUI_Common_Ranking_Frame.Instance != null) GUI_Common_Ranking_Frame.Instance.UpdateData();
			// The errno is read again to pick the message. 0 shows the opened notice. 206 or 207
			// show the blocked notice with the receiver's nickname, or nothing if the receiver is
			// not in user_list_all.
			if (R["errno"].AsInt == 0) {
				Root.Instance.ShowMessageBox(E_MESSAGE.UI_PRIZE_MESSAGE_ACK_OPENED);
			} else {
				DocUserData temp_user;
				if (Information.Instance.user_list_all.TryGetValue(data.receiver_id, out temp_user)) {
					Root.Instance.ShowMessageBox(E_MESSAGE.UI_PRIZE_MESSAGE_ACK_BLOCKED_N, temp_user.nickname);
				}
			}
			break;
		case Config.ERR_CONNECTION:
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
			break;
		}
		www.Dispose();
	}

	/// <summary>
	/// Starts _Request_Prize_Receive; a number of zero or less claims every received mail at once.
	/// </summary>
	public void Request_Mail_Receive(int _prize_no) {
		StartCoroutine(_Request_Prize_Receive(_prize_no));
	}

	IEnumerator _Request_Prize_Receive(int _prize_no) {
		var info = Information.Instance.save_info;
		string param;
		// Zero or less sends an empty info array to claim everything; a positive number sends that
		// single mail number as a string.
		if (_prize_no <= 0) {
			param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[],\"time\":\"\"}}",
				(int) E_REQUEST.PRIZE_RECEIVE, info.uidx, info.rndkey));
		} else {
			param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"],\"time\":\"\"}}",
				(int) E_REQUEST.PRIZE_RECEIVE, info.uidx, info.rndkey, _prize_no));
		}
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		yield return www;
		
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			int code = R["errno"].AsInt;
			switch (code) {
			case 0:
				bool banana_updated = false;
				// Claiming all applies every cached mail locally, then clears the list. A banana
				// mail adds one banana capped at Config.max_energy, a coin mail adds its coin
				// amount, and any other item adds its count to the stored item count. Example:
				// bananas at 4 with a maximum of 5 and two banana mails end at 5.
				if (_prize_no <= 0){
					for (int i = 0; i < Information.Instance.mail_recv.Count; i++) {
					InfoMail_Recv mail = Information.Instance.mail_recv[i];
						var temp_cnt = 0;
						switch (mail.item_id) {
						case E_ITEM.BANANA:
							banana_updated = true;
							Information.Instance.banana_value = Mathf.Min(Config.max_energy, Information.Instance.banana_value + 1);
							break;
						case E_ITEM.COIN:
							Information.Instance.coin_value += mail.coin;
							break;
						default:
							temp_cnt = Information.Instance.GetItemCount(mail.item_id);
							Information.Instance.SetItemCount(mail.item_id, temp_cnt + mail.count);
							break;
						}
					}
					Information.Instance.mail_recv.Clear();
				} else {
					for (int i = 0; i < Information.Instance.mail_recv.Count; i++) {
						InfoMail_Recv mail = Information.Instance.mail_recv[i];
						var temp_cnt = 0;
						// Only the mail whose number matches is applied and then removed. Type 7
						// mails grant nothing locally and show no message, but they are still
						// removed from the list.
						if (mail.no == _prize_no) {
							switch (mail.type_id) {
							case 7:
								break;
							default:
								switch (mail.item_id) {
								case E_ITEM.BANANA:
									banana_updated = true;
									Information.Instance.banana_value = Mathf.Min(Config.max_energy, Information.Instance.banana_value + 1);
									break;
								case E_ITEM.COIN:
									Information.Instance.coin_value += mail.coin;
									break;
								default:
									temp_cnt = Information.Instance.GetItemCount(mail.item_id);
									Information.Instance.SetItemCount(mail.item_id, temp_cnt + mail.count);
									break;
								}
								// The message names coins with their amount, or the item's display
								// name from Util.GetString with its count.
								switch (mail.item_id) {
								case E_ITEM.COIN:
									Root.Instance.ShowMessageBox(E_MESSAGE.UI_MAIL_RECEIVE_COIN_N, mail.coin);
									break;
								default:
									Root.Instance.ShowMessageBox(E_MESSAGE.UI_MAIL_RECEIVE_ITEM_N, Util.GetString(mail.item_id), mail.count);
									break;
								}
								break;
							}
							Information.Instance.mail_recv.RemoveAt(i);
						}
					}
				}
					
				if (GUI_Map_Mail_Frame.Instance != null) GUI_Map_Mail_Frame.Instance.UpdateData();
				if (GUI_Map_Prepare_Frame.Instance != null) GUI_Map_Prepare_Frame.Instance.UpdateData();
				if (GUI_Map_Coin_Frame.Instance != null) GUI_Map_Coin_Frame.Instance.UpdateData();
				if (GUI_Map_Banana_Frame.Instance != null) GUI_Map_Banana_Frame.Instance.UpdateData();
				if (GUI_Map_Bottom_Frame.Instance != null) GUI_Map_Bottom_Frame.Instance.UpdateData();
				// A banana change makes MobileManager update the app's alarm.
				if (banana_updated) MobileManager.Instance.app_alarm_update();
				break;
			default:
				Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN_N, R["errno"]);
				break;
			}
		}
		www.Dispose();
	}

	public void Request_MapInfo() {
		StartCoroutine(_Request_MapInfo());
	}
	
	/// <summary>
	/// Brings downloaded resources up to the versions listed in map_info.pak, then saves that file
	/// so the next run compares against the new versions.
	/// </summary>
	IEnumerator _Request_MapInfo() {
		// The import folder tree is created first, one folder for each kind of resource downloaded
		// below.
		string[] file_dir = new string[] {
			Application.persistentDataPath + "/import",
			Application.persistentDataPath + "/import/Database",
			Application.persistentDataPath + "/import/event_banner",
			Application.persistentDataPath + "/import/event_page",
			Application.persistentDataPath + "/import/map_background",
			Application.persistentDataPath + "/import/stage_background",
			Application.persistentDataPath + "/import/weekly_update"
		};
		
		foreach (var temp_dir in file_dir) if (!System.IO.Directory.Exists(temp_dir)) System.IO.Directory.CreateDirectory(temp_dir);
		
		var map_info_url = string.Format("{0}map_info.pak", Config.url_resource);
		var www = new WWW(map_info_url);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		bool success = true;
		int error_cnt = 0;
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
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
		} else {
			// map_info.pak is read as UTF-16 text holding JSON. Its map_info field goes through
			// Util.Decrypt and is parsed into DocMapInfo, whose version numbers are compared with
			// the stored map info to choose which groups to fetch.
			string temp_source = System.Text.Encoding.Unicode.GetString(www.bytes);
			var R = JSONNode.Parse(temp_source);
			DocMapInfo temp_map_info = new DocMapInfo();
			temp_map_info.Initialize(JSON.Parse(Util.Decrypt(R["map_info"])));
			int temp_index = 1;
			// The progress total adds max_episode minus 1 for newer episodes, max_map_tile for
			// newer tiles and max_background for newer backgrounds. Example: 5, 3 and 4, all
			// newer, give 4 + 3 + 4 = 11 steps.
			int total_count = 0;
			if (temp_map_info.version > Information.Instance.map_info.version) {
				total_count += temp_map_info.max_episode - 1;
			}
			if (temp_map_info.version_tile > Information.Instance.map_info.version_tile) {
				total_count += temp_map_info.max_map_tile;
			}
			if (temp_map_info.version_background > Information.Instance.map_info.version_background) {
				total_count += temp_map_info.max_background;
			}
			
			if (temp_map_info.version > Information.Instance.map_info.version) {
				// Episodes run from 1 to max_episode minus 1 with nine stages each. Files are
				// named like stage_001_01.pak for episode 1 stage 1, so max_episode 4 means 27
				// files but only 3 progress steps.
				for (int episode = 1; episode < temp_map_info.max_episode; episode++) {
					if (GUI_Intro_BG.Instance != null) {
						GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_DOWNLOAD_RES_N_N, temp_index++, total_count);
					}
					for (int stage = 1; stage <= 9; stage++) {
						var file_name = string.Format("stage_{0:D03}_{1:D02}.pak", episode, stage);
						var download_url = string.Format("{0}Database/{1}", Config.url_resource, file_name);
						// Each file is retried until it succeeds, but error_cnt is shared by every
						// file in this coroutine. Once three failures have happened anywhere, each
						// later file gets a single attempt. success holds the result of the latest
						// attempt.
						do {
							var www_pak = new WWW(download_url);
							yield return www_pak;
							
							if (www_pak.error != null) {
								success = false;
								++error_cnt;
								Debug.Log(download_url);
							} else {
								success = true;
								Information.Instance.SaveResourceFile("import/Database", file_name, www_pak.bytes);
							}
							www_pak.Dispose();
						} while (!success && error_cnt < 3);
					}
				}
			}
			
			// The tile group runs only if the episode group ended on a success; tiles are numbered
			// from 0, as map_00.png upwards.
			if (success && temp_map_info.version_tile > Information.Instance.map_info.version_tile) {
				for (int i = 0; i < temp_map_info.max_map_tile; i++) {
					if (GUI_Intro_BG.Instance != null) {
						GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_DOWNLOAD_RES_N_N, temp_index++, total_count);
					}
					var file_name = string.Format("map_{0:D02}.png", i);
					var download_url = string.Format("{0}map_background/{1}", Config.url_resource, file_name);
					do {
						var www_png = new WWW(download_url);
						yield return www_png;
						if (www_png.error != null) {
							success = false;
							++error_cnt;
							Debug.Log(download_url);
						} else {
							success = true;
							Information.Instance.SaveResourceFile("import/map_background", file_name, www_png.bytes);
						}
						www_png.Dispose();
					} while (!success && error_cnt < 3);
				}
			}
			
			// Backgrounds also need the previous group to have ended on a success, and are
			// numbered from 1, as episode_01.png upwards.
			if (success && temp_map_info.version_background > Information.Instance.map_info.version_background) {
				for (int episode = 1; episode <= temp_map_info.max_background; episode++) {
					if (GUI_Intro_BG.Instance != null) {
						GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_DOWNLOAD_RES_N_N, temp_index++, total_count);
					}
					var file_name = string.Format("episode_{0:D02}.png", episode);
					var download_url = string.Format("{0}stage_background/{1}", Config.url_resource, file_name);
					do {
						var www_png = new WWW(download_url);
						yield return www_png;
						if (www_png.error != null) {
							success = false;
							++error_cnt;
							Debug.Log(download_url);
						} else {
							success = true;
							Information.Instance.SaveResourceFile("import/stage_background", file_name, www_png.bytes);
						}
						www_png.Dispose();
					} while (!success && error_cnt < 3);
				}
			}
			
			foreach (var temp_data in Information.Instance.event_list) {
				var file_name = Util.ToEventImageName(temp_data.event_id, true);
				var download_url = string.Format("{0}event_banner/{1}", Config.url_resource, file_name);
				// Events with no image name are skipped, and an existing banner is kept unless the
				// event version has risen. This check runs whatever the other versions are.
				if (string.IsNullOrEmpty(file_name)) continue;
				if (temp_map_info.version_event <= Information.Instance.map_info.version_event
				    && System.IO.File.Exists(string.Format("{0}{1}{2}", Application.persistentDataPath, "/import/event_banner/", file_name))) continue;
				do {
					var www_event_icon = new WWW(download_url);
					yield return www_event_icon;
					if (www_event_icon.error != null) {
						Debug.Log(download_url);
						success = false;
						++error_cnt;
					} else if (www_event_icon.isDone) {
						success = true;
						Information.Instance.SaveResourceFile("import/event_banner", file_name, www_event_icon.bytes);
					}
					www_event_icon.Dispose();
				} while (!success && error_cnt < 3);
			}
			
			// Event pages follow the same skip and retry rules as the banners, but use the page
			// image name and the event_page folders.
			foreach (var temp_data in Information.Instance.event_list) {
				var file_name = Util.ToEventImageName(temp_data.event_id, false);
				var download_url = string.Format("{0}event_page/{1}", Config.url_resource, file_name);
				if (string.IsNullOrEmpty(file_name)) continue;
				if (temp_map_info.version_event <= Information.Instance.map_info.version_event
				    && System.IO.File.Exists(string.Format("{0}{1}{2}", Application.persistentDataPath, "/import/event_page/", file_name))) continue;
				do {
					var www_event_page = new WWW(download_url);
					yield return www_event_page;
					if (www_event_page.error != null) {
						Debug.Log(download_url);
						success = false;
						++error_cnt;
					} else if (www_event_page.isDone) {
						success = true;
						Information.Instance.SaveResourceFile("import/event_page", file_name, www_event_page.bytes);
					}
					www_event_page.Dispose();
				} while (!success && error_cnt < 3);
			}

			// The new map info is saved and loaded only after the download groups end in success,
			// so stored versions rise only once their files are written. A run that fails keeps
			// the old versions, so the same groups download again next time.
			if (success) {
				Information.Instance.SaveMapInfoData(temp_source);
				Information.Instance.LoadMapInfoData();
			}
		}

		if (success) {
			Information.Instance.SaveLocalData();
			// Marks when the data was last refreshed from the server.
			Root.Instance.last_refresh_time = DateTime.Now;
			switch (Root.Instance.State) {
			// From the intro, the selected episode becomes the current one and the root state
			// moves to MAP_LOAD. From any other state, the open map frames reload and the
			// EVENT_LOGIN request follows.
			case ROOT_STATE.INTRO_PLAY:
				Information.Instance.selected_episode = Information.Instance.current_episode;
				GUI_Common_Loading.Instance.FadeIn();
				Information.Instance.map_action = MAP_ACTION.NONE;
				Root.Instance.SetState(ROOT_STATE.MAP_LOAD, 0.5f);
				break;
			default:
				GUI_Map_BG.Instance.Reload();
				if (GUI_Map_Stage_UserIcon.Instance != null) GUI_Map_Stage_UserIcon.Instance.UpdateData();
				if (GUI_Map_Episode_UserIcon.Instance != null) GUI_Map_Episode_UserIcon.Instance.UpdateData();
				if (GUI_Map_Friend_Frame.Instance != null) GUI_Map_Friend_Frame.Instance.UpdateData();
				if (GUI_Map_Invite_Frame.Instance != null) GUI_Map_Invite_Frame.Instance.UpdateData();
				GUI_Common_Web_Loading.Instance.Hide();
				Instance.Request_Event_Login();
				break;
			}
		} else {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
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
		www.Dispose();
	}

	public void Request_Purchase_Item(E_ITEM _item_id, bool _bonus) {
		if (m_purchase_item) return;
		StartCoroutine(_Request_Purchase_Item(_item_id, _bonus));
	}

	/// <summary>
	/// Buys an item with coins, then updates local coins and item stock and refreshes the open shop
	/// and map frames.
	/// </summary>
	IEnumerator _Request_Purchase_Item(E_ITEM _item_id, bool _bonus) {
		var price = Information.Instance.GetItemPrice(_item_id);
		// An item with no price entry never reaches the server and never sets the guard.
		if (price == null) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN);
		} else {
			m_purchase_item = true;
			GUI_Common_Web_Loading.Instance.Show();
			var info = Information.Instance.save_info;
			// The second info value is 0 when _bonus is true and 1 when it is false.
			string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[{3},{4}],\"time\":\"\"}}",
				(int) E_REQUEST.PURCHASE_ITEM, info.uidx, info.rndkey, price.item_no, _bonus ? 0 : 1));
			
			var form = new WWWForm();
			form.AddField("enc", param);
			var www = new WWW(Config.url_server, form);
			yield return www;
			m_purchase_item = false;
			GUI_Common_Web_Loading.Instance.Hide();
			
			if (www.error != null || www.isDone == false) {
				Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			} else {
				string result = Util.Decrypt(www.text);
				Debug.Log(result);
				JSONNode R = JSONNode.Parse(result);
				int code = R["errno"].AsInt;
				switch (code) {
				case 0:
					SoundMgr.PlaySound(SOUND.BGS_PC, "ball_explode_star");
					if (price != null) {
						var temp_cnt = Information.Instance.GetItemCount(price.item_id);
						var temp_plus = 0;
						// Coins drop locally by the price. Stock grows by count_base, plus
						// count_bonus when _bonus is set. Example: count_base 3 and count_bonus 2
						// give 5 with the bonus and 3 without.
						Information.Instance.coin_value -= price.price;
						if (_bonus) {
							temp_plus = price.count_base + price.count_bonus;
						} else {
							temp_plus = price.count_base;
						}
						switch (_item_id) {
						// Bananas are not added to but set straight to Config.max_energy.
						case E_ITEM.BANANA:
							Information.Instance.banana_value = Config.max_energy;
							Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_ENERGY);
							break;
							
						case E_ITEM.BOMB: Information.Instance.SetItemCount(price.item_id, temp_cnt + temp_plus);
							Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_BOMB, temp_plus);
							break;
						case E_ITEM.SHIELD: Information.Instance.SetItemCount(price.item_id, temp_cnt + temp_plus);
							Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_BONUS_BUBBLE, temp_plus);
							break;
						case E_ITEM.GUIDE: Information.Instance.SetItemCount(price.item_id, temp_cnt + temp_plus);
							Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_GUIDE_N, temp_plus);
							break;
						case E_ITEM.RAINBOW: Information.Instance.SetItemCount(price.item_id, temp_cnt + temp_plus);
							Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_RAINBOW_N, temp_plus);
							break;
						case E_ITEM.TELESCOPE: Information.Instance.SetItemCount(price.item_id, temp_cnt + temp_plus);
							Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_TELESCOPE_N, temp_plus);
							break;
						}
						if (GUI_Common_Purchase_Frame.Instance != null) GUI_Common_Purchase_Frame.Instance.Close();
						if (GUI_Map_Banana_Frame.Instance != null) GUI_Map_Banana_Frame.Instance.UpdateData();
						if (GUI_Map_Coin_Frame.Instance != null) GUI_Map_Coin_Frame.Instance.UpdateData();
						if (GUI_Map_Prepare_Frame.Instance != null) GUI_Map_Prepare_Frame.Instance.UpdateData();
						if (GUI_Game_Bottom_Frame.Instance != null) GUI_Game_Bottom_Frame.Instance.UpdateData();
					} else {
						Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN);
					}
					break;
				default:
					Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_FAIL_COIN);
					break;
				}
			}
			www.Dispose();
		}
	}
	
	/// <summary>
	/// Returns false without starting anything when offline, so the caller can react at once; true
	/// only means the request was started.
	/// </summary>
	public bool Request_Purchase_Turn() {
		if (!MobileManager.Instance.app_is_online()) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			return false;
		}
		StartCoroutine(_Request_Purchase_Turn());
		return true;
	}
	
	IEnumerator _Request_Purchase_Turn() {
		GUI_Common_Web_Loading.Instance.Show();
		var info = Information.Instance.save_info;
		// The game_key handed out by the play request identifies the run that receives the extra
		// turns.
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[{3}]}}",
			(int) E_REQUEST.PURCHASE_TURN, info.uidx, info.rndkey, Information.Instance.game_key));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		GUI_Common_Web_Loading.Instance.Hide();
		
		if (www.error != null || www.isDone == false) {
			GUI_Game_MoreTurn.Instance.PurchaseTurn_Disconnected();
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			int code = R["errno"].AsInt;
			switch (code) {
			case 0:
				var price = Information.Instance.GetItemPrice(E_ITEM.MORE_TURN);
				// The cost falls back to 500 when no MORE_TURN price exists. 500 is also the price
				// Request_ItemPrice registers for its local more_turn entry.
				var cost = price != null ? price.price : 500;
				
				Information.Instance.coin_value -= cost;
				GUI_Game_MoreTurn.Instance.PurchaseTurn_Success();
				MobileManager.Instance.AppsFlyer_Report(E_ITEM.MORE_TURN.ToString(), string.Empty);
				break;
			default:
				GUI_Game_MoreTurn.Instance.PurchaseTurn_Failed();
				break;
			}
		}
		www.Dispose();
	}

	public void Request_Purchase_InAppStoreItem(string _productId, string _purchase_receipt, string _signature_product, string _transaction, int _os_type) {
		StartCoroutine(_Request_Purchase_InAppStoreItem(_productId, _purchase_receipt, _signature_product, _transaction, _os_type));
	}
	
	/// <summary>
	/// Sends a store receipt to the server and, once the server accepts it, consumes the purchase
	/// with MobileManager and credits the coins.
	/// </summary>
	IEnumerator _Request_Purchase_InAppStoreItem(string _productId, string _purchase_receipt, string _signature_product, string _transaction, int _os_type) {
		var info = Information.Instance.save_info;
		string param;
		// For os_type 0 the receipt goes into info without quotes, so it must already be a valid
		// JSON value. Otherwise both strings are quoted and os_type is added as a third element.
		if (_os_type == 0) {
			param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[{3},\"{4}\"]}}",
			                                   (int) E_REQUEST.PURCHASE_STORE, info.uidx, info.rndkey, _purchase_receipt, _signature_product));
		} else {
			param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\",\"{4}\",{5}]}}",
			                                   (int) E_REQUEST.PURCHASE_STORE, info.uidx, info.rndkey, _purchase_receipt, _signature_product, _os_type));
		}
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		yield return www;
		
		// Hides the web spinner; this method itself does not show it.
		GUI_Common_Web_Loading.Instance.Hide();
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// The purchase is consumed with the receipt on Android and with the transaction id on
			// iPhone; other platforms consume nothing but are still credited.
			switch (Application.platform) {
			case RuntimePlatform.Android: MobileManager.Instance.purchase_consume(_purchase_receipt); break;
			case RuntimePlatform.IPhonePlayer: MobileManager.Instance.purchase_consume(_transaction); break;
			}
			_OnPurchaseSuccess(_productId);
			break;
		default:
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_PURCHASE_RETRY);
			break;
		}
		www.Dispose();
	}
	
	/// <summary>
	/// Credits a confirmed store purchase: coins from the store table entry for the product, the
	/// first-purchase event, an analytics report and the result message.
	/// </summary>
	private void _OnPurchaseSuccess(string _product_id) {
		SoundMgr.PlaySound(SOUND.BGS_PC, "ball_explode_star");
		var product_id = Util.ToProductTypeID(_product_id);
		var product_ref = Information.Instance.GetStoreItem(product_id);
		Information.Instance.coin_value += product_ref.coin;

		// The first purchase is recorded once; it also raises mail_updated so the mailbox counts
		// as changed.
		if (!Information.Instance.event_complete.Contains (E_EVENT.FIRST_PURCHASE)) {
			Information.Instance.mail_updated = true;
			Information.Instance.event_complete.Add (E_EVENT.FIRST_PURCHASE);
		}

		// Only the five coin tiers listed are reported to MobileManager.AppsFlyer_Report, each
		// with its own amount string; other product types report nothing.
		switch (product_ref.type_id) {
		case E_STORE.COIN_001000: MobileManager.Instance.AppsFlyer_Report("purchase", "0.99"); break;
		case E_STORE.COIN_005000: MobileManager.Instance.AppsFlyer_Report("purchase", "4.99"); break;
		case E_STORE.COIN_010000: MobileManager.Instance.AppsFlyer_Report("purchase", "9.99"); break;
		case E_STORE.COIN_020000: MobileManager.Instance.AppsFlyer_Report("purchase", "19.99"); break;
		case E_STORE.COIN_050000: MobileManager.Instance.AppsFlyer_Report("purchase", "49.99"); break;
		default: break;
		}
		Root.Instance.ShowMessageBox(E_MESSAGE.UI_PURCHASE_RESULT_COIN_N, product_ref.coin);
		if (GUI_Common_Purchase_Frame.Instance != null) GUI_Common_Purchase_Frame.Instance.Close();
		if (GUI_Map_Coin_Frame.Instance != null) GUI_Map_Coin_Frame.Instance.UpdateData();
		if (GUI_Map_Banana_Frame.Instance != null) GUI_Map_Banana_Frame.Instance.UpdateData();
	}

	/// <summary>
	/// Ignored while a rank page is loading; otherwise it sets the guard and shows the spinner
	/// before the coroutine starts.
	/// </summary>
	public void Request_Weekly_Rank(int _rank, int _count, bool _current, bool _search_mine) {
		if (m_update_weekly_rank) return;
		m_update_weekly_rank = true;
		GUI_Common_Web_Loading.Instance.Show();
		StartCoroutine(_Request_Weekly_Rank(_rank, _count, _current, _search_mine));
	}
	
	/// <summary>
	/// Loads one page of the current or past weekly ranking into the id and rank dictionaries. It
	/// chains itself: current first page, current page around the own rank, past first page, past
	/// page around the own rank, then profile images.
	/// </summary>
	IEnumerator _Request_Weekly_Rank(int _rank, int _count, bool _current, bool _search_mine) {
		var info = Information.Instance.save_info;
		var temp_list_rank = _current ? Information.Instance.rank_cur_list_rank : Information.Instance.rank_past_list_rank;
		var temp_list_id = _current ? Information.Instance.rank_cur_list_id : Information.Instance.rank_past_list_id;
		// The third info value is 0 for the current week and 1 for the past week.
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[{3},{4},{5}]}}",
			(int) E_REQUEST.RANK_WEEKLY, info.uidx, info.rndkey, _rank, _count, _current ? 0 : 1));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		m_update_weekly_rank = false;
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case Config.ERR_PROTOCOL: goto case Config.ERR_CONNECTION;
		case Config.ERR_CONNECTION:
			Root.Instance.ShowErrorMessage(code);
			GUI_Common_Web_Loading.Instance.Hide();
			break;
		case 0:
			var DATE = R["rank_date"];
			if (_current) {
				DateTime dt;
				if (!DateTime.TryParseExact(DATE, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				{
					dt = DateTime.Now;
				}
				
				// The week number comes from the day after rank_date, read as yyyyMMdd. A date
				// that does not parse falls back to today.
				Information.Instance.selected_week_number = Util.GetWeekNumber(dt + TimeSpan.FromDays(1));
			}
			// Users are merged by id: a new id gets a fresh InfoRank, and a known one has its
			// name, image URL and agree flag overwritten. Nicknames arrive base64 encoded.
			foreach (JSONNode USER in R["info"].AsArray) {
				string temp_sns_id = Util.SafeString((string) USER["code"]);
				string temp_nick = Util.Base64Decode((string) USER["nick"]);
				string temp_url = (string) USER["photo"];
				
				InfoRank temp_data;
				temp_list_id.TryGetValue(temp_sns_id, out temp_data);
				if (temp_data == null) {
					temp_data = new InfoRank();
					temp_data.sns_id = temp_sns_id;
					temp_data.nickname = temp_nick;
					temp_data.icon_url = temp_url;
					temp_data.agree = USER["agree"].AsInt > 0;
					temp_list_id.Add(temp_sns_id, temp_data);
				} else {
					temp_data.sns_id = temp_sns_id;
					temp_data.nickname = temp_nick;
					temp_data.icon_url = temp_url;
					temp_data.agree = USER["agree"].AsInt > 0;
				}
			}
			
			InfoRank temp_rank_info = null;
			int idx = 0;
			// score is a flat array of id and score pairs: an even position looks up the user, the
			// following odd one sets the score at rank _rank + idx / 2. Example: with _rank 11,
			// positions 1 and 3 fill ranks 11 and 12.
			foreach (JSONNode DATA in R["score"].AsArray) {
				if (idx % 2 == 0) {
					string temp_sns_id = Util.SafeString((string) DATA);
					temp_list_id.TryGetValue(temp_sns_id, out temp_rank_info);
				} else if (temp_rank_info != null) {
					int temp_rank = _rank + idx / 2;
					temp_rank_info.score = DATA.AsInt;
					if (temp_list_rank.ContainsKey(temp_rank)) {
						temp_list_rank[temp_rank] = temp_rank_info;
					} else {
						temp_list_rank.Add(temp_rank, temp_rank_info);
					}
					// When a filled row is the own id, its rank is stored as the own current or
					// past rank.
					if (temp_rank_info.sns_id.Equals(Information.Instance.save_info.sns_id)) {
						if (_current) {
							Information.Instance.rank_cur_mine = temp_rank;
						} else {
							Information.Instance.rank_past_mine = temp_rank;
						}
					}
				}
				++idx;
			}
			
			var N = R["myinfo"];
			idx = 0;
			// myinfo is a rank and score pair for the own user. If the own user is not in the
			// dictionary yet, an entry is built from User_Get with the own profile image URL.
			if (N != null) {
				InfoRank temp_data;
				temp_list_id.TryGetValue(Information.Instance.save_info.sns_id, out temp_data);
				if (temp_data == null) {
					var temp_info = Information.Instance.User_Get(Information.Instance.save_info.sns_id);
					temp_data = new InfoRank();
					temp_data.sns_id = temp_info.sns_id;
					temp_data.nickname = temp_info.nickname;
					temp_data.icon_url = Information.Instance.save_info.profile_image_url;
					temp_list_id.Add(temp_info.sns_id, temp_data);
				}
				foreach (JSONNode DATA in N.AsArray) {
					if (idx % 2 == 0) {
						var temp_rank = DATA.AsInt;
						if (_current) {
							Information.Instance.rank_cur_mine = DATA.AsInt;
						} else {
							Information.Instance.rank_past_mine = DATA.AsInt;
						}
						if (temp_list_rank.ContainsKey(temp_rank)) {
							temp_list_rank[temp_rank] = temp_data;
						} else {
							temp_list_rank.Add(temp_rank, temp_data);
						}
					} else {
						temp_data.score = DATA.AsInt;
					}
					++idx;
				}
			}
			
			// An own rank from 1 to 45 marks the ranking as fitting on one page; 0, meaning not
			// ranked, and anything higher do not.
			if (_current) {
				if (Information.Instance.rank_cur_mine == 0) {
					Information.Instance.rank_cur_one_page = false;
				} else if (Information.Instance.rank_cur_mine <= 45) {
					Information.Instance.rank_cur_one_page = true;
				} else {
					Information.Instance.rank_cur_one_page = false;
				}
				Information.Instance.rank_cur_total = R["cnt"].AsInt;
				
				// After a first-page load, the page around the own rank starts at the own rank
				// minus Config.page_count_up, but never below 1. Example: rank 30 with a count of
				// 5 starts at 25. After that page, the past week's first page follows.
				if (!_search_mine) {
					var temp_start = Mathf.Max(1, Information.Instance.rank_cur_mine - Config.page_count_up);
					Instance.Request_Weekly_Rank(temp_start, Config.page_size, true, true);
				} else {
					Instance.Request_Weekly_Rank(1, Config.page_size, false, false);
				}
			} else {
				if (Information.Instance.rank_past_mine == 0) {
					Information.Instance.rank_past_one_page = false;
				} else if (Information.Instance.rank_past_mine <= 45) {
					Information.Instance.rank_past_one_page = true;
				} else {
					Information.Instance.rank_past_one_page = false;
				}
				Information.Instance.rank_past_total = R["cnt"].AsInt;
				
				if (!_search_mine) {
					var temp_start = Mathf.Max(1, Information.Instance.rank_past_mine - Config.page_count_up);
					Instance.Request_Weekly_Rank(temp_start, Config.page_size, false, true);
					// The past week's first page stops here and waits for the page around the own
					// rank.
					break;
				} else {
					// The last page of the chain stamps the update time, hides the spinner,
					// fetches rank images and refreshes the rank frame.
					Root.Instance.last_weekly_update_time = DateTime.Now;
					
					GUI_Common_Web_Loading.Instance.Hide();
					Instance.DownloadProfileImages_WeeklyEvent();
					if (GUI_Map_Weekly_Rank_Frame.Instance != null) {
						GUI_Map_Weekly_Rank_Frame.Instance.UpdateData();
					}
				}
			}
			break;
		default:
			GUI_Common_Web_Loading.Instance.Hide();
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN_N, R["errno"]);
			break;
		}
		www.Dispose();
		yield break;
	}
	
	/// <summary>
	/// Null while no WebManager component is enabled.
	/// </summary>
	public static WebManager Instance {
		get {
			return ms_Instance;
		}
	}

	/// <summary>
	/// The most recently enabled component becomes Instance; disabling it leaves Instance null, so
	/// calls made through Instance in that window meet null.
	/// </summary>
	void OnEnable() {
		ms_Instance = this;
	}
	
	void OnDisable() {
		ms_Instance = null;
	}

	/// <summary>
	/// Maps one finished request to a result code: ERR_CONNECTION on a transport error or timeout,
	/// ERR_PROTOCOL when the decrypted body does not parse, otherwise the server's errno. _R stays
	/// null in the connection case.
	/// </summary>
	int ParseResult(WWW _web, out JSONNode _R) {
		_R = null;
		if (_web.error != null || _web.isDone == false) {
			return Config.ERR_CONNECTION;
		}
		
		string result = Util.Decrypt(_web.text);
		_R = JSONNode.Parse(result);
		if (_R == null) {
			return Config.ERR_PROTOCOL;
		} else {
			return _R["errno"].AsInt;
		}
	}

	/// <summary>
	/// Offline, it skips the server check and moves straight to _next_state; INIT means stay put.
	/// Online, the coroutine checks the maintenance flag first.
	/// </summary>
	public void CheckServerManagement(ROOT_STATE _next_state) {
		if (!MobileManager.Instance.app_is_online()) {
			if (_next_state != ROOT_STATE.INIT) {
				GUI_Common_Loading.Instance.FadeIn();
				Root.Instance.SetState(_next_state, 0.5f);
			}
			return;
		}
		StartCoroutine(_CheckServerManagement(_next_state));
	}
	
	/// <summary>
	/// Reads the maintenance flag from map_info.pak. Under maintenance outside the intro it shows
	/// the message and returns to INTRO_LOAD; otherwise it moves to _next_state unless that is
	/// INIT.
	/// </summary>
	IEnumerator _CheckServerManagement(ROOT_STATE _next_state) {
		var map_info_url = string.Format("{0}map_info.pak", Config.url_resource);
		var www = new WWW(map_info_url);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			www.Dispose();
			yield break;
		}
		
		string temp_source = System.Text.Encoding.Unicode.GetString(www.bytes);
		var R = JSONNode.Parse(temp_source);
		DocMapInfo temp_map_info = new DocMapInfo();
		temp_map_info.Initialize(JSON.Parse(Util.Decrypt(R["map_info"])));
		
		if (temp_map_info.maintain) {
			switch (Root.Instance.State) {
			case ROOT_STATE.INTRO_PLAY:
				break;
			default:
				// A server message longer than one character after trimming is shown as it is;
				// otherwise the stock maintenance text is used.
				if (temp_map_info.server_msg.Trim().Length > 1)
					Root.Instance.ShowMessageBox(temp_map_info.server_msg);
				else
					Root.Instance.ShowMessageBox(E_MESSAGE.ERR_SERVER_MANAGEMENT);
				GUI_Common_Web_Loading.Instance.Hide();
				GUI_Common_Loading.Instance.FadeIn();
				Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
				break;
			}
		} else if (_next_state != ROOT_STATE.INIT) {
			GUI_Common_Loading.Instance.FadeIn();
			Root.Instance.SetState(_next_state, 0.5f);
		}
		www.Dispose();
	}

	/// <summary>
	/// Offline, the intro is unlocked and the version check never starts; other states only get the
	/// message.
	/// </summary>
	public void Request_Version(E_SNS _sns_type) {
		if (!MobileManager.Instance.app_is_online()) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			switch (Root.Instance.State) {
			case ROOT_STATE.INTRO_PLAY:
				SceneIntro.Instance.locked = false;
				GUI_Intro_BG.Instance.desc.text = string.Empty;
				break;
			}
			return;
		}
		StartCoroutine(_Request_Version_0(_sns_type));
	}
	
	/// <summary>
	/// Pings ping.txt on each resource mirror for the platform family and picks the fastest, then
	/// starts the version check, which reads Config.url_resource.
	/// </summary>
	IEnumerator _Request_Version_0(E_SNS _sns_type) {
		float min_time = float.MaxValue;
		string[] temp_list;
		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.OSXWebPlayer:
			temp_list = Config.res_ios_list;
			break;
		default:
			temp_list = Config.res_aos_list;
			break;
		}
		for (int idx = 0; idx < temp_list.Length; ++idx) {
			var map_info_url = string.Format("{0}ping.txt", temp_list[idx]);
			var www = new WWW(map_info_url);
			var waitTime = 0f;
			while (www.error == null && !www.isDone && waitTime < Config.www_wait_time) {
				yield return new WaitForFixedUpdate();
				waitTime += Time.deltaTime;
			}
			// A mirror that answers without error within the limit competes on its measured time;
			// the fastest index goes into Config.res_index. If no mirror answers, the index keeps
			// its previous value.
			if (www.error == null && www.isDone) {
				if (waitTime < min_time) {
					min_time = waitTime;
					Config.res_index = idx;
				}
			}
			www.Dispose();
		}
		StartCoroutine(_Request_Version_1(_sns_type));
	}
	
	IEnumerator _Request_Version_1(E_SNS _sns_type) {
		var map_info_url = string.Format("{0}map_info.pak", Config.url_resource);
		var www = new WWW(map_info_url);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		// Cleared before the checks so that only the branch below can set it again.
		Information.Instance.first_installed = false;
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			switch (Root.Instance.State) {
			case ROOT_STATE.INTRO_PLAY:
				SceneIntro.Instance.locked = false;
				GUI_Intro_BG.Instance.desc.text = string.Empty;
				break;
			}
		} else {
			string temp_source = System.Text.Encoding.Unicode.GetString(www.bytes);
			var R = JSONNode.Parse(temp_source);
			DocMapInfo temp_map_info = new DocMapInfo();
			temp_map_info.Initialize(JSON.Parse(Util.Decrypt(R["map_info"])));
			Debug.Log(Util.Decrypt(R["map_info"]));
			
			if (temp_map_info.maintain) {
				if (temp_map_info.server_msg.Trim().Length > 1)
					Root.Instance.ShowMessageBox(temp_map_info.server_msg);
				else
					Root.Instance.ShowMessageBox(E_MESSAGE.ERR_SERVER_MANAGEMENT);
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
			} else if (temp_map_info.install_version > Config.VERSION_INSTALL) {
				Root.Instance.ShowMessageBox(E_MESSAGE.ERR_VERSION_INSTALL);
			} else {
				// An Android install with no stored map version is flagged as first installed.
				if (Information.Instance.map_info.version == 0) {
					switch (Application.platform) {
					case RuntimePlatform.Android:
						Information.Instance.first_installed = true;
						break;
					}
				}
				
				// From the intro, login goes to the SNS chosen: guest login with the device name,
				// or a user info fetch when the SNS session is already enabled and a fresh SNS
				// login when it is not.
				switch (Root.Instance.State) {
				case ROOT_STATE.INTRO_PLAY:
					switch (_sns_type) {
					case E_SNS.GUEST: MobileManager.Instance.guest_login(SystemInfo.deviceName); break;
					case E_SNS.KAKAO: 
						if (MobileManager.Instance.kakao_enable()) {
							MobileManager.Instance.kakao_user_info();
						} else {
							MobileManager.Instance.kakao_login();
						}
						break;
					case E_SNS.FACEBOOK:
						if (MobileManager.Instance.fb_enable()) {
							MobileManager.Instance.fb_user_info();
						} else  {
							MobileManager.Instance.fb_login();
						}
						break;
					}
					break;
				default:
					// Outside the intro, newer episode or tile versions send the game back to
					// INTRO_LOAD. Otherwise the user logs in again, and any SNS type other than
					// GUEST or FACEBOOK takes the KAKAO branch.
					if (temp_map_info.version > Information.Instance.map_info.version
						|| temp_map_info.version_tile > Information.Instance.map_info.version_tile) {
						GUI_Common_Web_Loading.Instance.Hide();
						GUI_Common_Loading.Instance.FadeIn();
						Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
					} else {
						switch (_sns_type) {
						case E_SNS.GUEST: MobileManager.Instance.guest_login(SystemInfo.deviceName); break;
						case E_SNS.FACEBOOK:
							if (MobileManager.Instance.fb_enable()) {
								MobileManager.Instance.fb_user_info();
							} else  {
								MobileManager.Instance.fb_login();
							}
							break;
						default:
							if (MobileManager.Instance.kakao_enable()) {
								MobileManager.Instance.kakao_user_info();
							} else {
								MobileManager.Instance.kakao_login();
							}
							break;
						}
					}
					break;
				}
			}
		}
		www.Dispose();
	}
	
	public void Register_User(DocUserData _user_data, E_SNS _sns_type) {
		if (GUI_Intro_BG.Instance != null) {
			GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_SERVER_LOGIN);
		}
		StartCoroutine(_Register_User(_user_data, _sns_type));
	}
	
	/// <summary>
	/// Registers the SNS user with the server; osType is 1 on iPhone and 0 elsewhere, and no
	/// session values are sent because none exist yet.
	/// </summary>
	IEnumerator _Register_User(DocUserData _user_data, E_SNS _sns_type) {
		var osType = Application.platform == RuntimePlatform.IPhonePlayer ? 1 : 0;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"info\":[\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\"],\"time\":\"\"}}",
			(int) E_REQUEST.REGISTER,_user_data.sns_id, (int) _sns_type, _user_data.nickname, osType, m_push_key));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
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
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			// A body that does not parse shows the raw reply text in the intro; elsewhere the game
			// returns to INTRO_LOAD.
			if (R == null) {						
				switch (Root.Instance.State) {
				case ROOT_STATE.INTRO_PLAY:
					Root.Instance.ShowMessageBox(www.text);
					SceneIntro.Instance.locked = false;
					GUI_Intro_BG.Instance.desc.text = string.Empty;
					break;
				default:
					GUI_Common_Web_Loading.Instance.Hide();
					GUI_Common_Loading.Instance.FadeIn();
					Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
					break;
				}
			} else {
				// errno 6 offers a rejoin in the intro scene. Any other code, including errors,
				// goes on to login.
				switch (R["errno"].AsInt) {
				case 6: SceneIntro.Instance.Show_ReJoin(_sns_type, _user_data.sns_id, _user_data.nickname); break;
				default: Request_Login(_sns_type, _user_data.sns_id, _user_data.nickname); break;
				}
			}			
		}
		www.Dispose();
	}
	
	public void Request_Login(E_SNS _sns_type, string _sns_id, string _nickname) {
		if (GUI_Intro_BG.Instance != null) {
			GUI_Intro_BG.Instance.desc.text = Util.GetString(E_MESSAGE.MSG_SERVER_LOGIN);
		}
		StartCoroutine(_Request_Login(_sns_type, _sns_id, _nickname));
	}
	
	/// <summary>
	/// Logs in with the SNS id and type, stores the session, coins, bananas and event flags, then
	/// starts the login relay with the item prices.
	/// </summary>
	IEnumerator _Request_Login(E_SNS _sns_type, string _sns_id, string _nickname) {
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"info\":[\"{1}\",{2}],\"time\":\"\"}}",
			(int) E_REQUEST.LOGIN,_sns_id, (int) _sns_type));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		var code = ParseResult(www, out R);
		switch (code) {
		case Config.ERR_PROTOCOL: goto case Config.ERR_CONNECTION;
		case Config.ERR_CONNECTION:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		// Codes 0, 110 and 100 are all handled as a successful login.
		case 0: goto case 100;
		case 110: goto case 100;
		case 100:
			// The uidx and rndkey stored here are sent by the later requests of the session.
			Information.Instance.save_info.sns_id = _sns_id;
			Information.Instance.save_info.uidx = R["uidx"].AsInt;
			Information.Instance.save_info.rndkey = R["rndkey"].AsInt;
			Information.Instance.save_info.sns_type = _sns_type;
			Information.Instance.coin_value = R["info"][0]["ud_cash"].AsInt;
			var block_msg = R["info"][0]["ud_block_msg"].AsInt;
			Information.Instance.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM, block_msg);
			
			Information.Instance.banana_value = R["bananaInfo"]["ud_banana"].AsInt;
			var remain_time = R["bananaInfo"]["secTime"].AsInt;
			// The next banana time is now plus secTime seconds. Example: 90 gives a time one and a
			// half minutes from now.
			Information.Instance.banana_update_time = DateTime.Now + TimeSpan.FromSeconds(remain_time);
			
			// The completed-event set is rebuilt from the account: review and first purchase are
			// marked when their counters are above zero.
			Information.Instance.event_complete.Clear();
			if (R["info"][0]["ud_review"].AsInt > 0) Information.Instance.event_complete.Add(E_EVENT.REVIEW);
			if (R["info"][0]["ud_pay_cnt"].AsInt > 0) Information.Instance.event_complete.Add(E_EVENT.FIRST_PURCHASE);
			Information.Instance.invite_value = R["info"][0]["ud_invite_cnt"].AsInt;
			
			if (GUI_Map_Banana_Frame.Instance != null) GUI_Map_Banana_Frame.Instance.UpdateData();
			
			Request_ItemPrice();
			break;
		default:
			// A failed login clears the local guest identity and saves it, or logs out of the SNS
			// session, before the shared state recovery.
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_SERVER_LOGIN);
			switch (_sns_type) {
			case E_SNS.GUEST:
				Information.Instance.save_info.uidx = 0;
				Information.Instance.save_info.rndkey = 0;
				Information.Instance.save_info.sns_id = string.Empty;
				Information.Instance.Clear();
				Information.Instance.SaveLocalData();
				break;
			case E_SNS.FACEBOOK: MobileManager.Instance.fb_logout(); break;
			case E_SNS.KAKAO: MobileManager.Instance.kakao_logout(); break;
			}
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
			break;
		}
		www.Dispose();
	}
	
	public void Request_ReJoin(E_SNS _sns_type, string _sns_id, string _nickname) {
		StartCoroutine(_Request_ReJoin(_sns_type, _sns_id, _nickname));
	}
	
	/// <summary>
	/// Sends the rejoin for the SNS id; on success it logs in exactly like a normal login.
	/// </summary>
	IEnumerator _Request_ReJoin(E_SNS _sns_type, string _sns_id, string _nickname) {
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"info\":[\"{1}\",{2}],\"time\":\"\"}}",
			(int) E_REQUEST.REJOIN,_sns_id, (int) _sns_type));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			Request_Login(_sns_type, _sns_id, _nickname);
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}
	
	public void Request_ItemPrice() {
		StartCoroutine(_Request_ItemPrice());
	}
	
	IEnumerator _Request_ItemPrice() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"time\":\"\"}}",
			(int) E_REQUEST.ITEM_PRICE, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			foreach (JSONNode N in R["info"].AsArray) {
				// Each row registers number, id text, price, base count and bonus count; the id is
				// taken with ToString.
				Information.Instance.RegisterItemPrice(
					N["ci_no"].AsInt,
					N["ci_id"].ToString(),
					N["ci_price"].AsInt,
					N["ci_cnt"].AsInt,
					N["ci_bonus"].AsInt
				);
			}
			
			// A local more_turn entry is added after the server rows, with number 1111, price 500,
			// count 1 and no bonus.
			Information.Instance.RegisterItemPrice(1111, "more_turn", 500, 1, 0);
			Request_MyItems();
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}
	
	public void Request_Weekly_Prize_List() {
		StartCoroutine(_Request_Weekly_Prize_List());
	}
	
	/// <summary>
	/// Fetches the weekly prize list and then reloads the item counts; the reply's content is not
	/// read here.
	/// </summary>
	IEnumerator _Request_Weekly_Prize_List() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[]}}",
			(int) E_REQUEST.WEEKLY_PRIZE_LIST, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			Request_MyItems();
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}
	
	public void Request_MyItems() {
		StartCoroutine(_Request_MyItems());
	}
	
	IEnumerator _Request_MyItems() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"time\":\"\"}}",
			(int) E_REQUEST.RECORDS_ITEM, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// Item counts are set, not added, from ri_cnt for each row whose ri_ci_no matches a
			// registered price, and unknown numbers are skipped. This is why item prices are
			// loaded first in the relay.
			foreach (JSONNode N in R["info"].AsArray) {
				var temp_data = Information.Instance.GetItemPrice(N["ri_ci_no"].AsInt);
				if (temp_data != null) {
					Information.Instance.SetItemCount(temp_data.item_id, N["ri_cnt"].AsInt);
				}
			}
			Request_Records_Mine();
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}

	public void Request_Records_Mine() {
		StartCoroutine(_Request_Records_Mine());
	}
	
	IEnumerator _Request_Records_Mine() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":{2},\"time\":\"\"}}", (int) E_REQUEST.RECORDS_MINE, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// Finds the highest us_cs_no while storing each stage. Example: rows 11, 23 and 19
			// move the best from the start value 10 to 11 and then to 23; 19 is lower, so episode
			// 2 stage 3 becomes the cleared point.
			int temp_episode = 1;
			int temp_stage = 0;
			foreach (JSONNode N in R["info"].AsArray) {
				var current_episode = N["us_cs_no"].AsInt / 10;
				var current_stage = N["us_cs_no"].AsInt % 10;
				var current_score = N["us_point"].AsInt;
				var current_star = N["us_take_star"].AsInt;
				
				// Values above 1000 in the episode part are left out of both the stage data and
				// the cleared point.
				if (current_episode > 1000) continue;
				Information.Instance.TouchStageData(current_episode, current_stage, current_score, current_star);
				if (temp_episode * 10 + temp_stage < N["us_cs_no"].AsInt) {
					temp_episode = current_episode;
					temp_stage = current_stage;
				}
			}
			
			Information.Instance.cleared_episode = temp_episode;
			Information.Instance.cleared_stage = temp_stage;

			// Unlocks episodes 0 to current_episode inclusive, stopping at the end of the
			// episode_locked array.
			for (var i = 0; i <= Information.Instance.current_episode; ++i) {
				if (i < Information.Instance.episode_locked.Length) Information.Instance.episode_locked[i] = false;
			}
			
			// The relay continues by registering queued friends.
			Instance.Request_Register_Friends();
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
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
			break;
		}
		www.Dispose();
	}
	
	public void Request_Records_Stage(int _episode, int _stage) {
		if (!MobileManager.Instance.app_is_online()) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			return;
		}
		StartCoroutine(_Request_Records_Stage(_episode, _stage));
	}

	/// <summary>
	/// Loads stage records for one stage and opens the prepare frame; the spinner is shown first
	/// and a frame passes before the request starts.
	/// </summary>
	IEnumerator _Request_Records_Stage(int _episode, int _stage) {
		DateTime time_begin = DateTime.Now;
		GUI_Common_Web_Loading.Instance.Show();
		yield return 0;
		var info = Information.Instance.save_info;
		// Stage ids are episode times ten plus stage; episode 3 stage 4 gives 34.
		var stage_id = 10 * _episode + _stage;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":{2},\"info\":[{3}],\"time\":\"\"}}", 
				(int) E_REQUEST.RECORDS_STAGE, info.uidx, info.rndkey, stage_id));
		
		var form = new WWWForm();		
		form.AddField("enc", param);		
		var www = new WWW(Config.url_server, form);		
		yield return www;
		
		TimeSpan diff = DateTime.Now - time_begin;
		// Keeps the spinner up for at least 0.5 seconds in total. Example: a reply after 0.2
		// seconds waits another 0.3; one after 0.7 seconds waits 0.
		yield return new WaitForSeconds(Mathf.Max(0f, 0.5f - (float) diff.TotalSeconds));
		
		GUI_Common_Web_Loading.Instance.Hide();
		JSONNode R = null;
		var code = ParseResult(www, out R);
		switch (code) {
		case Config.ERR_CONNECTION: goto case Config.ERR_PROTOCOL;
		case Config.ERR_PROTOCOL:
			Root.Instance.ShowErrorMessage(code);
			break;
		case 0:
			// The stage info is stored as JSON text, then the prepare frame opens. A maintenance
			// check with INIT follows, which changes state only under maintenance.
			Information.Instance.SaveStageData(_episode, _stage, R["info"].ToString());
			SceneMap.Instance.Show_Prepare_Frame();
			Instance.CheckServerManagement(ROOT_STATE.INIT);
			break;
		default:
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_SERVER_RECORDS_STAGE);
			break;
		}
		www.Dispose();
	}
	
	public void Request_Play(int _episode, int _stage) {
		if (!MobileManager.Instance.app_is_online()) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			return;
		}
		StartCoroutine(_Request_Play(_episode, _stage));
	}
	
	/// <summary>
	/// Starts a play session. Stage 0 first downloads its map file from weekly_update, except on
	/// standalone OSX and Windows players; a failed download unlocks the frames and stops before
	/// the play request.
	/// </summary>
	IEnumerator _Request_Play(int _episode, int _stage) {
		var success = true;
		if (_stage == 0) {
			switch (Application.platform) {
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.WindowsPlayer: break;
			default: 
				var file_name = Util.GetStageFileName(_episode, _stage);
				var download_url = string.Format("{0}weekly_update/{1}", Config.url_resource, file_name);
				Debug.Log(download_url);
				var www_map = new WWW(download_url);
				yield return www_map;
				if (www_map.error != null) {
					success = false;
				if (GUI_Map_Prepare_Frame.Instance != null) GUI_Map_Prepare_Frame.Instance.locked = false;
				if (GUI_Map_Weekly_Rank_Frame.Instance != null) GUI_Map_Weekly_Rank_Frame.Instance.locked = false;
					Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
				} else {
					Information.Instance.SaveResourceFile("import/weekly_update", file_name, www_map.bytes);
				}
				www_map.Dispose();
				break;
			}
		}
		
		if (success) {
			string param = Util.Encrypt(string.Format("{{ \"cmd\":{0},\"uidx\":{1},\"rndkey\":{2},\"time\":\"\"}}",
				(int) E_REQUEST.PLAY, Information.Instance.save_info.uidx, Information.Instance.save_info.rndkey));
			var form = new WWWForm();
			form.AddField("enc", param);
			var www = new WWW(Config.url_server, form);
			
			var waitTime = 0f;
			while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
				yield return 0;
				waitTime += Time.deltaTime;
			}
			
			if (www.error != null || www.isDone == false) {
				Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
				if (GUI_Map_Prepare_Frame.Instance != null) GUI_Map_Prepare_Frame.Instance.locked = false;
				if (GUI_Map_Weekly_Rank_Frame.Instance != null) GUI_Map_Weekly_Rank_Frame.Instance.locked = false;
			} else {
				string result = Util.Decrypt(www.text);
				Debug.Log(result);
				JSONNode R = JSONNode.Parse(result);
				int code = R["errno"].AsInt;
				switch (code) {
				case 0:
					Information.Instance.playing_episode = _episode;
					Information.Instance.playing_stage = _stage;
					// info holds the banana count, the seconds until the next banana, and the
					// game_key later sent with item purchases and the result.
					Information.Instance.banana_value = R["info"][0].AsInt;
					Information.Instance.banana_update_time = DateTime.Now + TimeSpan.FromSeconds(R["info"][1].AsInt);
					Information.Instance.game_key = R["info"][2].AsInt;
					
					MobileManager.Instance.app_alarm_update();
					
					if (GUI_Map_Prepare_Frame.Instance != null) GUI_Map_Prepare_Frame.Instance.OnPlayRequest_Success();
					if (GUI_Map_Weekly_Rank_Frame.Instance != null) GUI_Map_Weekly_Rank_Frame.Instance.OnPlayRequest_Success();
					break;
				default:
					if (GUI_Map_Prepare_Frame.Instance != null) GUI_Map_Prepare_Frame.Instance.locked = false;
					if (GUI_Map_Weekly_Rank_Frame.Instance != null) GUI_Map_Weekly_Rank_Frame.Instance.locked = false;
					// Any nonzero errno unlocks the frames, opens the banana purchase frame and
					// refreshes the banana count from the server.
					Root.Instance.ShowPurchaseFrame(E_ITEM.BANANA);
					Instance.Request_Banana_Info();
					break;
				}
			}
			www.Dispose();
		}
	}
	
	/// <summary>
	/// Offline, the in-game connection-fail panel is shown instead of sending the result.
	/// </summary>
	public void Request_SaveResult(bool _is_high_score, int _episode, int _stage, int _score, int _star) {
		if (!MobileManager.Instance.app_is_online()) {
			var trans = (Transform)Instantiate(SceneGame.Instance.prefab_GUI_Game_ConnectionFail);
			trans.parent = SceneGame.Instance.Panel_UI_1;
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
		} else {
			StartCoroutine(_Request_SaveResult(_is_high_score, _episode, _stage, _score, _star));
		}
	}
	
	IEnumerator _Request_SaveResult(bool _is_high_score, int _episode, int _stage, int _score, int _star) {
		StringBuilder sb = new StringBuilder();
		var temp_count = 0;
		// game_loss_data holds item uses whose server call failed with ERR_CONNECTION. They are
		// written as a JSON object of item number to count; for example an item numbered 3 used
		// twice gives "3":"2".
		foreach (var temp_key in Information.Instance.game_loss_data.Keys) {
			var temp_info = Information.Instance.GetItemPrice(temp_key);
			var temp_value = Information.Instance.game_loss_data[temp_key];
			
			if (0 == temp_count) {
				sb.Append(string.Format("\"{0}\":\"{1}\"", temp_info.item_no, temp_value));
			} else {
				sb.Append(string.Format(",\"{0}\":\"{1}\"", temp_info.item_no, temp_value));
			}
			
			++temp_count;
		}
		
		// info holds game_key, stage id, score, stars, the lost-use object, coins earned and a
		// flag. The flag is 1 only for a high score with three or more stars.
		string param = Util.Encrypt(string.Format("{{ \"cmd\":{0},\"uidx\":{1},\"rndkey\":{2},\"info\":[{3},{4},{5},{6},{{{7}}},{8},{9}],\"time\":\"\"}}", 
			(int) E_REQUEST.GAMERESULT, Information.Instance.save_info.uidx, Information.Instance.save_info.rndkey, 
			Information.Instance.game_key, _episode * 10 + _stage, 
			Information.Instance.game_score, Information.Instance.game_stars, sb.ToString(), Information.Instance.game_coin, 
			_is_high_score && _star >= 3 ? 1 : 0));
		
		GUI_Common_Web_Loading.Instance.Show();
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		GUI_Common_Web_Loading.Instance.Hide();
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case Config.ERR_CONNECTION:
			Transform trans = (Transform)Instantiate(SceneGame.Instance.prefab_GUI_Game_ConnectionFail);
			trans.parent = SceneGame.Instance.Panel_UI_1;
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			break;
		case 0:
			// Success clears the pending lost uses, since they were reported with this result,
			// then stores the stage data from info[3] and shows the result frame.
			Information.Instance.game_loss_data.Clear();
			Information.Instance.OnStageClear_1();
			Information.Instance.SaveStageData(_episode, _stage, R["info"][3].ToString());
			SceneGame.Instance.Show_Result_Frame(_is_high_score);
			break;
		default:
			// A server error returns the game to INTRO_LOAD after the message.
			Root.Instance.ShowErrorMessage(code);
			GUI_Common_Loading.Instance.FadeIn();
			Root.Instance.SetState(ROOT_STATE.INTRO_LOAD, 0.5f);
			
			break;
		}
		www.Dispose();
	}
	
	public void Request_Item_Use(E_ITEM _item) {
		StartCoroutine(_Request_Item_Use(_item));
	}
	
	IEnumerator _Request_Item_Use(E_ITEM _item) {
		var info = Information.Instance.save_info;
		// The item's server number comes from the price table, so item prices must already be
		// registered.
		var price = Information.Instance.GetItemPrice(_item);
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[{3}],\"time\":\"\"}}",
			(int) E_REQUEST.RECORDS_ITEM_USE, info.uidx, info.rndkey, price.item_no));
		
		var form = new WWWForm();
		form.AddField("enc", param);		
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		// A use that fails to reach the server is counted in game_loss_data and sent later with
		// the game result.
		case Config.ERR_CONNECTION:
			var value = 0;
			if (Information.Instance.game_loss_data.TryGetValue(_item, out value)) {
				Information.Instance.game_loss_data[_item] = value + 1;
			} else {
				Information.Instance.game_loss_data.Add(_item, 1);
			}
			break;
		case 0:
			MobileManager.Instance.AppsFlyer_Report(_item.ToString(), string.Empty);
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
			break;
		}
		www.Dispose();
	}

	public void Request_Unregister() {
		if (!MobileManager.Instance.app_is_online()) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
			return;
		}
		StartCoroutine(_Request_Unregister());
	}	
	
	IEnumerator _Request_Unregister() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"time\":\"\"}}", (int) E_REQUEST.UNREGISTER, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);		
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		// A connection failure shows the same error message as any server error.
		case Config.ERR_CONNECTION: goto default;
		case 0:
			// After a successful unregister the SNS-side unregister runs for KAKAO and GUEST
			// accounts; FACEBOOK accounts do nothing more.
			switch (Information.Instance.save_info.sns_type) {
			case E_SNS.KAKAO: MobileManager.Instance.kakao_unregister(); break;
			case E_SNS.GUEST: MobileManager.Instance.guest_unregister(); break;
			case E_SNS.FACEBOOK: break;
			}
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
			break;
		}
		www.Dispose();
	}

	public void Request_Banana_Info() {
		StartCoroutine(_Request_Banana_Info());
	}
	
	IEnumerator _Request_Banana_Info() {
		var info = Information.Instance.save_info;
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[]}}", (int) E_REQUEST.BANANA_INFO, info.uidx, info.rndkey));
		
		var form = new WWWForm();
		form.AddField("enc", param);		
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		if (www.error != null || www.isDone == false) {
			Root.Instance.ShowMessageBox(E_MESSAGE.ERR_CONNECTION);
		} else {
			string result = Util.Decrypt(www.text);
			Debug.Log(result);
			JSONNode R = JSONNode.Parse(result);
			int code = R["errno"].AsInt;
			switch (code) {
			case 0:
				// info holds the banana count and the seconds until the next banana, the same
				// layout as the play reply.
				Information.Instance.banana_value = R["info"][0].AsInt;
				var remain_time = R["info"][1].AsInt;
				Information.Instance.banana_update_time = DateTime.Now + TimeSpan.FromSeconds(remain_time);
				if (GUI_Map_Banana_Frame.Instance != null) GUI_Map_Banana_Frame.Instance.UpdateData();
				break;
			default:
				Root.Instance.ShowMessageBox(E_MESSAGE.ERR_UNKNOWN_N, R["errno"]);
				break;
			}
		}
		www.Dispose();
	}

	public void Request_Block_Kakao_Message(int _is_blocked, bool _is_login_process) {
		StartCoroutine(_Request_Block_Kakao_Message(_is_blocked, _is_login_process));
	}
	
	IEnumerator _Request_Block_Kakao_Message(int _is_blocked, bool _is_login_process) {
		var info = Information.Instance.save_info;
		// The setting goes into info as a quoted string.
		string param = Util.Encrypt(string.Format("{{\"cmd\":{0},\"uidx\":{1},\"rndkey\":\"{2}\",\"info\":[\"{3}\"],\"time\":\"\"}}",
			(int) E_REQUEST.MSGBLOCK, info.uidx, info.rndkey, _is_blocked));
		
		var form = new WWWForm();
		form.AddField("enc", param);
		var www = new WWW(Config.url_server, form);
		
		var waitTime = 0f;
		while (www.error == null && !www.isDone && waitTime <= Config.www_wait_time) {
			yield return 0;
			waitTime += Time.deltaTime;
		}
		
		JSONNode R = null;
		int code = ParseResult(www, out R);
		switch (code) {
		case 0:
			// The value is stored and saved only after the server accepts it. During login the
			// relay then goes on to the event list.
			Information.Instance.SetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM, _is_blocked);
			Information.Instance.SaveLocalData();
			if (GUI_Map_Config_Frame.Instance != null) GUI_Map_Config_Frame.Instance.UpdateData();
			
			if (_is_login_process) {
				Instance.Request_Event_List(true);
			}
			break;
		default:
			Root.Instance.ShowErrorMessage(code);
			if (_is_login_process) {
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
			break;
		}
		www.Dispose();
	}
}
