/*
 * Each LateUpdate, projects topLeft and bottomRight through sourceCamera to the screen and fits
 * the attached camera's viewport and orthographic size to the box between them. Start defaults
 * sourceCamera to Camera.main.
 */
using UnityEngine;

/// <summary>
/// Viewport camera rendering is causing more trouble than it's worth. Now I'm just going for a manual approach.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

	void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so the bottom edge comes from br.y. With a 1000×500 screen,
            // tl at (100,400) and br at (300,200), the rect is (0.1, 0.4, 0.2, 0.4) and size is
            // 0.4 × fullSize.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
