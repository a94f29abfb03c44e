/*
 * Each frame, fits this camera's viewport to the screen rectangle between the topLeft and
 * bottomRight transforms as seen by sourceCamera. Its orthographic size scales with the viewport
 * height. When that size is unchanged or fixed, the attached MyDraggableCamera's X scale is set so
 * drags match the UI's pixel scale.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class MyViewPort : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	public bool fixedSize = false;
	private MyDraggableCamera dragCam;
	private UIRoot mRoot;
	private Camera mCam;

	// Use this for initialization
	void Start()
	{
		mCam = GetComponent<Camera>();
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);

		if (sourceCamera == null)
			sourceCamera = Camera.main;
		
		if (mCam)
			dragCam = mCam.GetComponent<MyDraggableCamera>();
	}
	// Update is called once per frame
	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 ltScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 rbScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);
			Rect port = new Rect();
			// Example: screen 1000x500, corners at (100,400) and (600,100) give x 0.1, y 0.2,
			// width 0.5, height 0.6.
			port.x = ltScreen.x / Screen.width;
			port.y = rbScreen.y / Screen.height;
			port.width = (rbScreen.x - ltScreen.x) / Screen.width;
			port.height = (ltScreen.y - rbScreen.y) / Screen.height;
			float size = fullSize * port.height;
			if (port != mCam.rect)
				mCam.rect = port;
			if (mCam.orthographicSize != size && !fixedSize)
				mCam.orthographicSize = size;
			else // Update draggable camera scale
			{
				// The drag scale is updated only on frames where the size is not changed.
				float screenHeightPx = ltScreen.y - rbScreen.y;
				if (dragCam && mRoot && screenHeightPx > 0 )
					dragCam.scale.x = mRoot.manualHeight / screenHeightPx / mRoot.pixelSizeAdjustment;
			}
		}
	}
}
