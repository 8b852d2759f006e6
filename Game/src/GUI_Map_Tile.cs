/*
 * Loads one map background tile from a vertically stacked set and hides its sprite when the tile
 * is far from view. Init loads the image only once and places the tile 2044 units per index.
 * Update switches the sprite on or off from the combined parent and tile offset.
 */
using UnityEngine;

public class GUI_Map_Tile : MonoBehaviour {

	public int index;
	public UI2DSprite image;

	bool m_init = false;
	public void Init() {
		if (m_init) {
			return;
		}

		m_init = true;

		string file_name = string.Format("map_{0:D02}.png", index);
		string path = string.Format("{0}/import/map_background/{1}", Application.persistentDataPath, file_name);
		var tex = Information.Instance.LoadImage(path, 1024, 1024);
		tex.wrapMode = TextureWrapMode.Repeat;

		// The rect uses rows 1 to 1022 of the 1024-pixel texture, dropping one row at each edge.
		image.sprite2D = Sprite.Create(tex, new Rect(0, 1, 1024, 1022), Vector2.zero);

		transform.localPosition = new Vector3(0, 2044 * index, 0);
	}

	void Update() {
		var pos = transform.parent.localPosition + transform.localPosition;
		// The gap between 3000 and 2000 keeps a tile sitting near one threshold from toggling
		// every frame.
		if (Mathf.Abs(pos.y) > 3000 && image.enabled == true) {
			image.enabled = false;		
		}

		if (Mathf.Abs(pos.y) < 2000 && image.enabled == false) {
			image.enabled = true;
		}
	}
}
