/*
 * Fits this camera's viewport to the screen-space box between two world transforms, as seen by a
 * source camera, on each LateUpdate. Start caches this camera and falls back to the main camera
 * when no source is set. Viewport and orthographic size are recomputed together, so the view's
 * scale follows the box height.
 */
using UnityEngine;

/// <summary>
/// Attaching UITexture with a Viewport script will allow you to automatically adjust its texture to fill the specified viewport.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;

    public float fullSize = 1.0f;

    private Camera mCam;

    void Start() 
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector2 topLeftPoint = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector2 bottomRightPoint = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Normalized rect with its origin at bottom-left: on a 1000x500 screen, topLeft at
            // (100,400) and bottomRight at (600,100) give (0.1, 0.2, 0.5, 0.6).
            Rect rect = new Rect(
                    topLeftPoint.x/ Screen.width ,
                    bottomRightPoint.y/Screen.height ,
                    (bottomRightPoint.x-topLeftPoint.x)/Screen.width, 
                    (topLeftPoint.y-bottomRightPoint.y)/Screen.height);
            
            float size = fullSize * rect.height;

            if (rect != mCam.rect)
                mCam.rect = rect;

            if (mCam.orthographicSize != size)
                mCam.orthographicSize = size;
        }
    }
}
