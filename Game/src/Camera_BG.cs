/*
 * Publishes the last awakened instance statically and keeps two cameras at one shared orthographic
 * size.
 */
using UnityEngine;

public class Camera_BG : MonoBehaviour
{
	public Camera[] cam;

	private static Camera_BG ms_Instance = null;
	public static Camera_BG Instance { get { return ms_Instance; } }	

	public float orthographicSize
	{
		get { return cam[0].orthographicSize; }
		// Writes only indices 0 and 1, so cam needs two entries.
		set
		{
			cam[0].orthographicSize = value;
			cam[1].orthographicSize = value;
		}
	}

    private void Awake()
    {
        ms_Instance = this;
    }
}
