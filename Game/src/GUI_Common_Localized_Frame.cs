/*
 * Shows the title texture for the configured language, sized to the texture's own dimensions;
 * config values past the end of textures fall back to the EN_US entry.
 */
using UnityEngine;
using Raldevex;

public class GUI_Common_Localized_Frame : MonoBehaviour
{
    public UITexture frame;
    public Texture[] textures;

    public void UpdateData()
    {
        int value = Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_LANGUAGE);

        if (value >= textures.Length)
            value = (int)E_LANGUAGE.EN_US;

        frame.mainTexture = textures[value];
        frame.width = frame.mainTexture.width;
        frame.height = frame.mainTexture.height;
    }
}
