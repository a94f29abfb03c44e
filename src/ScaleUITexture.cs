using UnityEngine;

[ExecuteInEditMode]
public class ScaleUITexture : MonoBehaviour {

	UITexture	texture;

	public float scale = 1;
	float savedScale;

	void Start () {
		texture = transform.GetComponent<UITexture>();
	}

	void Update () {
		if ( texture ) {
			// The UV rect is rebuilt only when scale changes.
			if ( savedScale != scale ) {
				savedScale = scale;
				// This calculates uvRect
				UnityEngine.Rect uvr = new UnityEngine.Rect();
				// Zooms around the centre: scale 2 gives width 0.5 and offset 0.25, showing the
				// middle half. The clamp keeps scale between 0.01 and 100.
				uvr.width = 1.0f / Mathf.Clamp(scale, 0.01f, 100f);
				uvr.height = uvr.width;
				uvr.x = (1.0f - uvr.width) / 2.0f;
				uvr.y = uvr.x;
				texture.uvRect = uvr;
			}
		}
	}
}
