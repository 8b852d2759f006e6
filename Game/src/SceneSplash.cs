/*
 * Publishes the splash scene as the static Instance, which OnDisable clears, and instantiates
 * prefab_Root when no Root exists, without calling Root.Init.
 */
using UnityEngine;
using LitJson;

using Raldevex;

public class SceneSplash : MonoBehaviour
{
    public UIRoot ui_root;
    public Transform prefab_Root;

    static SceneSplash ms_Instance = null;
    static public SceneSplash Instance
    {
        get { return ms_Instance; }
    }

    void Awake()
    {
        ms_Instance = this;
        if (Root.Instance == null) {
            Instantiate(prefab_Root);
        }
    }

    void OnDisable()
    {
        ms_Instance = null;
    }
}
