/*
 * Scene entry for the cinema scene. It instantiates the Root prefab when no Root exists,
 * initializes Root with this scene's UI root, and exposes itself as Instance.
 */
using UnityEngine;

public class SceneCinema : MonoBehaviour
{
	private static SceneCinema ms_Instance = null;
	public static SceneCinema Instance
	{
		get { return ms_Instance; }
	}

	public Transform		prefab_Root;

	public Transform		prefab_GUI_Cinema_BG;

	public UIRoot			ui_root;
	public Transform		Panel_BG;

	void Awake()
	{
		ms_Instance = this;

		if (Root.Instance == null)
		{
			Instantiate(prefab_Root);
		}
		Root.Instance.Init(ui_root);
	}

	void OnDisable()
	{
		ms_Instance = null;
	}
}
