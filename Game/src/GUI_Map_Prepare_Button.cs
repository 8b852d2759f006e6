/*
 * Action button on the stage-prepare screen: index 0 closes the frame and index 1 starts play.
 * OnClicking rejects presses while a popup is counted or the frame is locked. OnClick restores the
 * press offset and acts only on success. OnEnable calls Install with sizes chosen by index.
 */
using UnityEngine;
using Raldevex;

public class GUI_Map_Prepare_Button : GUIBase
{
	public GUI_Map_Prepare_Frame frame;
	public int index;
	public Transform root;
	public UILabel button_text;

	protected override void OnShowing() { }
	protected override void OnShow() { }
	protected override void OnHiding() { }
	protected override void OnHide() { }
	protected override void OnMouseEnter() { }
	protected override void OnMouseLeave() { }

	protected override bool OnClicking(float x, float y)
	{
		if (Information.common_ui_count > 0)
			return false;

		if (GUI_Map_Prepare_Frame.Instance.locked)
			return false;

		// Pressed feedback: the visual drops 2 units until OnClick resets it to zero.
		root.localPosition = new Vector3(0f, -2f, 0f);
		return true;
	}

	protected override void OnClickMove(float x, float y) { }

	protected override void OnClick(bool success)
	{
		root.localPosition = Vector3.zero; 
		if (success)
		{
			switch (index)
			{
				case 0:
					frame.Close();
					break;

				case 1:
					frame.Play();
					break;
			}
		}
	}


	void OnEnable()
	{
		Util.UpdateFonts(this);
		switch (index)
		{
			case 0:
				Install(80f, 80f, Util.GetManualHeight());
				break;

			case 1:
				Install(340f, 90f, Util.GetManualHeight());
				button_text.text = Util.GetString(E_MESSAGE.UI_PREPARE_START);
				break;
		}
	}

	void OnDisable()
	{
		UnInstall();
	}
}
