/*
 * Map button that opens the weekly ranking, hooked into GUIBase through the On* overrides. Showing
 * places it near the top of the screen, enables its sprites and textures and refreshes the frame;
 * hiding disables them. A press is refused while any common dialog or map frame is open or the map
 * is zooming. An accepted press nudges the frame down, and the release restores it and opens the
 * ranking only on success.
 */
using UnityEngine;

public class GUI_Map_Weekly_Button : GUIBase {

	static GUI_Map_Weekly_Button ms_Instance = null;
	public static GUI_Map_Weekly_Button Instance { get { return ms_Instance; } }

	public GUI_Common_Localized_Frame root;
    public ParticleSystem effect;
    public BoxCollider2D colid;

	protected override void OnShowing() {
	}

	protected override void OnShow() {
		Vector3 pos = transform.localPosition;
		// For example, a manual height of 1280 gives y = 640 - 160 = 480.
		pos.y = Util.GetManualHeight() / 2 - 160;
		Reposition (pos);

		foreach (UISprite sprite in transform.GetComponentsInChildren<UISprite> ()) {
			sprite.enabled = true;
		}

		foreach (UITexture texture in transform.GetComponentsInChildren<UITexture> ()) {
			texture.enabled = true;
		}

        // As in the stage panel, the particle child is shifted so it appears at the effect-space
        // position of the button.
        effect.transform.localPosition = Util.ToEffectPos(transform.localPosition) - transform.localPosition;

        UpdateData();
	}

	protected override void OnHiding() {
	}

	protected override void OnHide() {
		foreach (UISprite sprite in transform.GetComponentsInChildren<UISprite> ()) {
			sprite.enabled = false;
		}

		foreach (UITexture texture in transform.GetComponentsInChildren<UITexture> ()) {
			texture.enabled = false;
		}
	}

	protected override void OnMouseEnter() {
	}

	protected override void OnMouseLeave() {
	}

	protected override bool OnClicking(float x, float y) {

		// Any open common dialog or any of these map frames blocks the press.
		if (Information.common_ui_count > 0 ||
			GUI_Map_Prepare_Frame.is_show ||
			GUI_Map_Shop.is_show ||
			GUI_Map_Event_Frame.is_show ||
			GUI_Map_Friend_Frame.is_show ||
			GUI_Map_Invite_Frame.is_show ||
			GUI_Map_Mail_Frame.is_show ||
			GUI_Map_Config_Frame.is_show) {
			return false;
		}

		switch (GUI_Map_BG.Instance.state2) {
		case GUI_Map_BG.STATE2.ZOOM_IN:
		case GUI_Map_BG.STATE2.ZOOM_OUT:
			return false;
		}

		SoundMgr.PlaySound(SOUND.UI, "ui_button_open");

		// This gives a pressed look: the frame drops 6 units until OnClick puts it back at zero.
		this.root.transform.localPosition = new Vector3 (0, -6, 0);
		return true;
	}

	protected override void OnClickMove(float x, float y) {

	}

	/// <summary>
	/// The frame is restored on both outcomes; only a successful click opens the ranking.
	/// </summary>
	protected override void OnClick(bool success) {
		this.root.transform.localPosition = Vector3.zero;

		if (success) {
			SceneMap.Instance.Show_Weekly_Rank(true);
		}
	}

	void Start () {
		Util.UpdateFonts (this);

		ms_Instance = this;
		Install (110, 110, SceneMap.Instance.ui_root.manualHeight);
	}
	
	void OnDisable() {
		UnInstall ();
		ms_Instance = null;
	}

    /// <summary>
    /// Tests a world-space point against the button's 2D collider.
    /// </summary>
    public bool Touching(Vector2 point) {
        if (this.colid.OverlapPoint(point)) {
            return true;
        }
        return false;
    }

	public void UpdateData() {
		this.root.UpdateData ();
	}

}
