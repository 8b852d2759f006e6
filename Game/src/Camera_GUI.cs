/*
 * Publishes the last awakened instance through a static accessor, alongside its cameras array.
 */
using UnityEngine;

public class Camera_GUI : MonoBehaviour
{
    public Camera[] cams;

    private static Camera_GUI ms_Instance = null;
    public static Camera_GUI Instance { get { return ms_Instance; } }

    private void Awake()
    {
        ms_Instance = this;
    }
}
