/*
 * Publishes the last awakened instance statically and, in Awake, sizes every effect camera by
 * Util.GetManualHeight divided by 960.
 */
using UnityEngine;

public class Camera_Obj : MonoBehaviour
{
	[SerializeField] public Camera cam;
	[SerializeField] public Camera[] cam_effect;
	private float m_manualHeight = 960.0f;

    private static Camera_Obj ms_Instance = null;
    public static Camera_Obj Instance { get { return ms_Instance; } }

    /// <summary>
    /// Scales local position by half of 960; local x of 1.0 gives 480.
    /// </summary>
    public Vector3 pos { get { return transform.localPosition * 0.5f * m_manualHeight; } }

    private void Awake()
    {
        ms_Instance = this;

		foreach ( Camera effect_cam in cam_effect )
		{
			effect_cam.orthographicSize = Util.GetManualHeight () / 960.0f;
		}
    }
}
