// Stands in for the NGUI widgets the game uses (UIRect, UIWidget, UILabel, UISprite, UISpriteData, UITexture, UI2DSprite,
// UIPanel, UIRoot, UISlider, UIButton): components that hold what is set on them; nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha = 1;
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public Texture mainTexture;
	public Material material;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISpriteData
{
	public int width, height;
}

public class UISprite : UIWidget
{
	public string spriteName;
	// The atlases are missing: every sprite name has blank data of the sprite's own size.
	public UISpriteData GetAtlasSprite() { return new UISpriteData { width = width, height = height }; }
}

public class UITexture : UIWidget { }

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIPanel : UIRect
{
	public Vector4 baseClipRegion;
}

// As NGUI's root at a fixed height: its scale maps manualHeight pixels onto the 2 world units a camera of size 1 shows.
public class UIRoot : MonoBehaviour
{
	int m_manualHeight = 720;
	public int manualHeight { get { return m_manualHeight; } set { m_manualHeight = value; Awake(); } }
	void Awake() { float s = 2f / m_manualHeight; transform.localScale = new Vector3(s, s, s); }
}

public class UISlider : MonoBehaviour
{
	float m_value;
	public float value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
}

public class UIButton : MonoBehaviour { }
