/*
 * Shows the credits text while enabled and counts itself in common_ui_count so map buttons ignore
 * clicks. On Close it reopens the config frame and then destroys itself.
 */
using UnityEngine;

using Soomla;
using Raldevex;

public class GUI_Map_Credit_Frame : MonoBehaviour
{
	public UILabel title;
	public UILabel desc;

    void OnEnable()
    {
		Util.UpdateFonts(this);
     
		Information.common_ui_count ++;
		
		title.text = Util.GetString(E_MESSAGE.UI_CONFIG_BUTTON_CREDIT);
		
		TextAsset txt = Resources.Load("Credit/credit_kr") as TextAsset;
		// If the text asset is missing, the description keeps whatever text it already had.
		if (txt != null)
		{
			desc.text = txt.text;
			Resources.UnloadAsset(txt);
		}
    }

    void OnDisable()
    {
		Information.common_ui_count --;
	}

	public void Close()
	{
		SoundMgr.PlaySound(SOUND.UI, "ui_button_close");

		Transform tr = null;
		tr = (Transform)Instantiate(SceneMap.Instance.prefab_GUI_Map_Config_Frame);
		tr.parent = SceneMap.Instance.Panel_UI_0;
		tr.localPosition = Vector3.zero;
		tr.localScale = Vector3.one;

		Destroy(gameObject);
	}
}
