/*
 * Sets the UI root's manual height from Util.GetManualHeight each time the object is enabled.
 */
using UnityEngine;

public class UIRootInit : MonoBehaviour {
	public UIRoot ui_root;

	void OnEnable(){
		ui_root.manualHeight = Util.GetManualHeight ();
	}
}
