using UnityEngine;

public class CameraTest : MonoBehaviour {

	public Camera cam;
	public UILabel label;
	public UIRoot uiroot;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Screen point (0,0) is the bottom-left pixel, so wp shows that corner in world space.
		Vector3 wp=cam.ScreenToWorldPoint(new Vector3(0,0));

		label.text="Cam:"+cam.pixelWidth+"x"+cam.pixelHeight+"  wp:"+wp.x+"x"+wp.y;
	
	}

	private void OnClick() {

	}
}
