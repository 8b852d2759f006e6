/*
 * Sets up the intro scene. Awake publishes the component as the static Instance, makes sure a Root
 * exists, initialises it with ui_root and clears the locked flag, which callers can read or set;
 * OnDisable clears Instance again. The two Show_ methods instantiate the license frame or a rejoin
 * frame and parent it to Panel_UI_1. They then reset its local scale and position so it sits at
 * the panel origin.
 */
using UnityEngine;
using LitJson;

using Raldevex;

public class SceneIntro : MonoBehaviour
{
    public Transform prefab_Root;
    public Transform prefab_GUI_Intro_License;
    public Transform prefab_GUI_Intro_ReJoin_Frame;

    public UIRoot ui_root;
	public Transform Panel_UI_0;
	public Transform Panel_UI_1;

    public GUI_Intro_Button[] buttons;

    static SceneIntro ms_Instance = null;
    static public SceneIntro Instance
    {
        get { return ms_Instance; }
    }

    private bool m_locked = false;
    public bool locked
    {
        get { return m_locked; }
        set { m_locked = value; }
    }

    void Awake()
    {
        ms_Instance = this;

        // The Init call that follows assumes that instantiating prefab_Root leaves Root.Instance
        // set.
        if (Root.Instance == null)
        {
            Instantiate(prefab_Root);
        }

        Root.Instance.Init(ui_root);
        SceneIntro.Instance.locked = false;
    }

    void OnDisable()
    {
        ms_Instance = null;
    }

    public void Show_Agreement()
    {
        Transform frame = Instantiate(prefab_GUI_Intro_License) as Transform;
        frame.parent = Panel_UI_1;
        frame.localScale = Vector3.one;
        frame.localPosition = Vector3.zero;
    }

    public void Show_ReJoin(E_SNS _sns_type, string _sns_id, string _nickname)
    {
        Transform frame = Instantiate(prefab_GUI_Intro_ReJoin_Frame) as Transform;
        GUI_Intro_ReJoin_Frame rejoin_frame = frame.GetComponent<GUI_Intro_ReJoin_Frame>();
        // Init receives the SNS type, id and nickname before the frame is reparented.
        rejoin_frame.Init(_sns_type, _sns_id, _nickname);
        frame.parent = Panel_UI_1;
        frame.localScale = Vector3.one;
        frame.localPosition = Vector3.zero;
    }
}
