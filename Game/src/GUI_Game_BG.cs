/*
 * Background input panel that turns a press and drag into aiming and a shot, and loads the stage
 * background image. OnClicking starts aiming only when no other UI blocks it, the touch lies
 * inside colid and the scene is PLAYING or GO. OnClickMove redraws the guide line and cancels the
 * shot if the finger leaves colid. OnClick fires unless the shot was cancelled. m_cancel carries
 * that cancellation from the drag to the release and is cleared on the next press.
 */
using UnityEngine;

public class GUI_Game_BG : GUIBase {
	public Collider2D		colid;
	public UI2DSprite		image;
	public Transform		root;
	public UISprite			frame_bottom;

	public Camera			main_camera;

	bool		m_cancel = false;

	private static GUI_Game_BG		ms_Instance = null;
	public static GUI_Game_BG		Instance { get { return ms_Instance; } }

	protected override void	OnShowing() {}
	protected override void	OnShow() {}
	protected override void	OnHiding() {}
	protected override void	OnHide() {}
	protected override void	OnMouseEnter() {	}
	protected override void OnMouseLeave ()	{	}

	protected override bool OnClicking (float x, float y)
	{
		if (Information.common_ui_count > 0) {
			return false;
		}

		// 조각 선택 중
		if (GUI_Game_Signal.Instance.is_show) {
			return false;
		}

		// 투명도설정 화면
		if (GUI_Game_Config_Frame.Instance != null) {
			return false;
		}
		
		if (GUI_Game_Replace.Instance.IsClicked) {
			return false;
		}

		m_cancel	= false;

		// 조준선 보여주기
		Vector2 pos_rel	= new Vector2(x, y);
		// Hit testing uses the Camera_Obj camera, while the aim direction below uses the
		// background camera.
		Vector2 pos_world = Camera_Obj.Instance.cam.ScreenToWorldPoint(pos_rel);
		if (!colid.OverlapPoint(pos_world)) {
			return false;
		}

		switch (SceneGame.Instance.State) {
		case SceneGame.STATE.PREVIEW_1:
			// A tap during the first preview only advances to the second preview and starts no
			// aim.
			SceneGame.Instance.SetState(SceneGame.STATE.PREVIEW_2);
			return false;
		case SceneGame.STATE.PLAYING:
		case SceneGame.STATE.GO:
			// Move on!
			break;
		default:
			return false;
		}


		Vector3			pos_start_abs		= Object_Starter.Instance.transform.position;

		Vector3	pos_end_abs	= Camera_BG.Instance.cam[0].ScreenToWorldPoint(new Vector3(x, y, 0));
		if (SceneGame.Instance.bullets [1] == null) {
			return false;
		}
		Vector3		dir_end	= pos_end_abs - pos_start_abs;

		// bullets[1] is the bullet about to be fired, and its color picks the guide. Aiming, blind
		// mode and a true result happen only if Show_Guide accepts the direction.
		if (Object_Starter.Instance.Show_Guide(SceneGame.Instance.bullets[1].color, dir_end)) {
			Object_Boy.Instance.Aim();
			Object_Ball_List.Instance.SetBlindMode(true);
			return true;
		}

		return	false;
	}

	protected override void OnClickMove (float x, float y)
	{
		if (! SceneGame.Instance.is_playing) {
			return ;
		}
		
		if (m_cancel) {
			return ;
		}

		// 조준선 보여주기
		Vector2 pos_rel	= new Vector2(x, y);
		Vector2 pos_world = Camera_Obj.Instance.cam.ScreenToWorldPoint(pos_rel);
		if (!colid.OverlapPoint(pos_world)) {
			// The cancel stays in force for the rest of this drag, even if the finger returns
			// inside colid.
			m_cancel	= true;
			Object_Starter.Instance.Hide_Guide();
			Object_Boy.Instance.Idle();
			return;
		}
		Object_Boy.Instance.Aim();

		Vector3			pos_start_abs		= Object_Starter.Instance.transform.position;

		Vector3	pos_end_abs	= Camera_BG.Instance.cam[0].ScreenToWorldPoint(new Vector3(x, y, 0));
		Vector3		dir_end	= pos_end_abs - pos_start_abs;

		if (Object_Starter.Instance.Show_Guide(SceneGame.Instance.bullets[1].color, dir_end)) {
		}
	}

	protected override void	OnClick(bool success)	{
		// Blind mode is switched off on every release, including a cancelled one.
		Object_Ball_List.Instance.SetBlindMode(false);


		if (m_cancel) {
			m_cancel	= false;
			return ;
		}
		Object_Starter.Instance.Hide_Guide();
		SceneGame.Instance.Shoot();
	}

	void Start() {
		ms_Instance	= this;
		Install(640, 960, SceneGame.Instance.ui_root.manualHeight);
	}
	void OnDisable() {
		UnInstall();

		ms_Instance	= null;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Done in LateUpdate so the background matches the preview position after this frame's
		// Update calls.
		root.localPosition	= SceneGame.Instance.preview.localPosition;
	}

	public void		InitBackground() {
		// With no bg_index, the playing episode wraps into 1..max_background; for a max of 10,
		// episode 11 gives (11+9)%10+1 = 1 and episode 10 gives 10.
		int	episode	= Object_Ball_List.Instance.game.info.bg_index <= 0
			? (Information.Instance.playing_episode + Config.max_background - 1) % Config.max_background + 1
				: Object_Ball_List.Instance.game.info.bg_index;

		string	bg_idx_text	= string.Format("episode_{0:D02}.png", episode);
		string		file	= string.Format("{0}/import/stage_background/{1}",
							Application.persistentDataPath, bg_idx_text);

		Texture2D	tex	= Information.Instance.LoadImage(file, 320, 512);
		// Only 510 of the 512 loaded rows go into the sprite.
		Sprite		img	= Sprite.Create(tex, new Rect(0, 0, 320, 510), Vector2.zero);
		image.sprite2D	= img;

		// Unity textures start at the bottom row, so this is the top-left pixel, and the camera
		// clear color matches the image's top edge.
		main_camera.backgroundColor	= image.sprite2D.texture.GetPixel(0, image.sprite2D.texture.height - 1);

		switch (episode) {
			case 8: frame_bottom.spriteName = "bottom_snow_ui_001"; break;
			default: frame_bottom.spriteName = "bottom_ui_001"; break;
		}
	}
}
