/*
 * Plays named audio clips on a fixed array of AudioSource channels through a static instance set
 * in Awake. Clips are loaded once from Resources into a dictionary keyed by clip name. PlaySound
 * looks a name up and checks the channel's stored priority. It then either starts the channel at
 * once or queues a snd_message, which Update counts down and plays when its delay runs out.
 * Channel 0 is switched by EnableBGM and every other channel by EnableSound.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundMgr : MonoBehaviour {
	public AudioSource[] sounds;
	/// <summary>
	/// Priority of the clip last started on each channel, indexed like sounds; it starts at 0 for
	/// every channel.
	/// </summary>
	int[] m_priority;
	/// <summary>
	/// Keyed by AudioClip.name rather than by the Resources path, so "Sound/ball_coin" is looked up
	/// as "ball_coin".
	/// </summary>
	Dictionary<string, AudioClip> m_SoundList = new Dictionary<string, AudioClip>();

	private static SoundMgr ms_Instance = null;
	public static SoundMgr Instance{
		get{
			return ms_Instance;
		}
	}

	/// <summary>
	/// Delayed play requests waiting for Update to count them down.
	/// </summary>
	List<snd_message> m_msg_queue = new List<snd_message>();

	private bool m_enable_music = true;
	private bool m_enable_sound = true;

	public bool enable_music {get{return m_enable_music;}}
	public bool enable_sound {get{return m_enable_sound;}}

	void Awake () {
		ms_Instance = this;
		m_priority = new int[sounds.Length];
		RegisterSounds ();
	}

	void Update () {
		if (m_msg_queue.Count == 0) return;

		// Iterates a copy because entries are removed inside the loop.
		foreach (snd_message sm in m_msg_queue.ToArray()){
			sm.delay -= Time.deltaTime;
			if (sm.delay <= 0f) {
				// Goes through the four-argument overload, so the queued sound plays with priority
				// 1 and no delay. The message is removed even when the channel check skips
				// playback.
				PlaySound (sm.channel, sm.sound_name, sm.repeat, sm.volume);
				m_msg_queue.Remove (sm);
			}
		}
	}

	static void PushMsg (SOUND _channel, string _sound_name, bool _repeat, float _volume, float _delay)
	{
		// Requests made before Awake are dropped.
		if (ms_Instance == null)
			return;

		snd_message sm = new snd_message ();
		sm.channel = _channel;
		sm.sound_name = _sound_name;
		sm.volume = _volume;
		sm.repeat = _repeat;
		sm.delay = _delay;
		ms_Instance.m_msg_queue.Add (sm);
	}

	bool Register(string path){
		AudioClip sound = (AudioClip)Resources.Load (path, typeof(AudioClip));
		// A missing resource or a name already registered returns false, so the first clip loaded
		// under a name is kept.
		if (sound != null && !m_SoundList.ContainsKey (sound.name)) {
			m_SoundList.Add (sound.name, sound);
			return true;
		}
		return false;
	}

	public void RegisterSounds(){
		Register ("Sound/ball_attach");
		Register ("Sound/ball_bee");
		Register ("Sound/ball_bee_end");
		Register ("Sound/ball_bomb");
		Register ("Sound/ball_bounce_bottom");
		Register ("Sound/ball_coin");
		Register ("Sound/ball_exchange");
		Register ("Sound/ball_explode");
		Register ("Sound/ball_explode_1");
		Register ("Sound/ball_explode_animal");
		Register ("Sound/ball_explode_arrow");
		Register ("Sound/ball_explode_blink");
		Register ("Sound/ball_explode_ice");
		Register ("Sound/ball_explode_ink");
		Register ("Sound/ball_explode_lit");
		Register ("Sound/ball_explode_minus");
		Register ("Sound/ball_explode_plus");
		Register ("Sound/ball_explode_star");
		Register ("Sound/ball_explode_wood");
		Register ("Sound/ball_fire");
		Register ("Sound/ball_jam");
		Register ("Sound/ball_rainbow");
		Register ("Sound/ball_skeleton");
		Register ("Sound/ball_shoot_1");
		Register ("Sound/ball_shoot_2");
		Register ("Sound/ball_spray");
		Register ("Sound/ball_thorn");
		Register ("Sound/bgm_boss");
		Register ("Sound/bgm_game");
		Register ("Sound/bgm_title");
		Register ("Sound/bgm_town");
		Register ("Sound/bgm_game_success");
		Register ("Sound/bgm_game_fail");
		Register ("Sound/combo_1");
		Register ("Sound/combo_2");
		Register ("Sound/combo_3");
		Register ("Sound/game_ready");
		Register ("Sound/game_go");
		Register ("Sound/result_fail");
		Register ("Sound/result_success_new");
		Register ("Sound/result_success");
		Register ("Sound/result_surprise");
		Register ("Sound/halmang_damage");
		Register ("Sound/halmang_lose");
		Register ("Sound/halmang_skill_active");
		Register ("Sound/halmang_skill_fog");
		Register ("Sound/halmang_skill_ready");
		Register ("Sound/halmang_win");
		Register ("Sound/ui_button_close");
		Register ("Sound/ui_button_open");
		Register ("Sound/ui_button_item_disable");
		Register ("Sound/ui_button_item_enable");
		Register ("Sound/ui_episode_move");
		Register ("Sound/ui_episode_open");
		Register ("Sound/ui_stage_open");
		Register ("Sound/ui_use_banana");
	}

	public AudioClip GetSound(string key){
		AudioClip clip;
		if (m_SoundList.TryGetValue (key, out clip)) {
			return clip;
		}
		return null;
	}

	public void EnableBGM(bool value){
		m_enable_music = value;
		// Only index 0 passes the check. sounds must hold at least SOUND.MAX_COUNT entries,
		// because the loop bound is not sounds.Length.
		for (int i=0; i<(int)SOUND.MAX_COUNT; ++i) {
			if( 0 != i )
				continue;
			
			AudioSource el = sounds [i];
			el.enabled = value;
		}
	}

	public void EnableSound(bool value){
		m_enable_sound = value;
		for (int i=0; i<(int)SOUND.MAX_COUNT; ++i) {
			if (0 == i)
				continue;

			AudioSource el = sounds [i];
			el.enabled = value;
		}
	}

	public static bool IsPlayingSound(SOUND channel){
		// Channels past the end of sounds report not playing.
		if ((int)channel < Instance.sounds.Length)
			return Instance.sounds[(int)channel].isPlaying;

		return false;
	}

	public static float PlaySound(SOUND channel, string name){
		return PlaySound (channel, name, false, 1f, 1, 0);
	}

	public static float PlaySound(SOUND channel, string name, bool repeat){
		return PlaySound (channel, name, repeat, 1f, 1, 0);
	}

	public static float PlaySound(SOUND channel, string name, bool repeat, float volume){
		return PlaySound (channel, name, repeat, volume, 1, 0);
	}

	public static float PlaySound(SOUND channel, string name, bool repeat, float volume, int priority, float delay){
		AudioClip sound;
		if (Instance != null && Instance.m_SoundList.TryGetValue (name, out sound)) {
			// A busy channel is kept when the new priority number is larger than the stored one.
			// With stored 1, a call with 2 is skipped and returns the clip length, while 0 or 1
			// replaces the clip.
			if (Instance.sounds [(int)channel].isPlaying && priority > Instance.m_priority[(int)channel]) {
				return sound.length;
			}

			if( delay <= 0 ){
				Instance.m_priority [(int)channel] = priority;
				Instance.sounds [(int)channel].clip = sound;
				Instance.sounds [(int)channel].volume = volume;
				Instance.sounds [(int)channel].loop = repeat;
				Instance.sounds [(int)channel].Play ();
				return sound.length;
			}else{
				// The queued request keeps name, volume and repeat but not priority.
				PushMsg(channel, name, repeat, volume, delay);
				// Reports the time until the clip ends, so a 2 s clip with a 0.5 s delay returns
				// 2.5.
				return (sound.length + delay);
			}
		}

		// An unknown name or a missing instance returns 0 and plays nothing.
		return 0;
	}

	public static void StopSound(SOUND channel){
		if (Instance == null || Instance.sounds.Length <= (int)channel)
			return;
		
		Instance.sounds [(int)channel].Stop ();
	}

	public static void StopAllSound(){
		if (Instance == null)
			return;

		foreach(AudioSource el in Instance.sounds){
			el.Stop();
		}
	}
}
