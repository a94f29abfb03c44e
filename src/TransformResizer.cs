/*
 * Sets the target's X scale from the screen aspect ratio, interpolating linearly between minScaleX
 * and maxScaleX. It reapplies when the settings' combined value changes and, when Utils.CheckIdle
 * allows, when the screen resolution changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TransformResizer : MonoBehaviour
{
	public Transform target;
	public float minScreenAspect = 4.0f/3;
	public float maxScreenAspect = 16.0f/10;
	public float minScaleX = 111f;
	public float maxScaleX = 222f;
	private int idleReinitFullScreenCounter = 0;
	private Vector2 savedResolution = new Vector2();
	private float easyHash = 0;

void Start()
{
}

void ApplyScaleX()
{
	if (target && maxScreenAspect > minScreenAspect)
	{
		float aspect = (float)Screen.width / Screen.height;
		float scale;
		if (aspect <= minScreenAspect)
			scale = minScaleX;
		else if (aspect >= maxScreenAspect)
			scale = maxScaleX;
		else
			scale = minScaleX + (maxScaleX - minScaleX) * (aspect - minScreenAspect) / (maxScreenAspect - minScreenAspect);
	
		target.localScale = new Vector3(scale, target.localScale.y, target.localScale.z);
	} else {
		Debug.LogError("Invalid arguments for ApplyScaleX()");
	}
}

float getEasyHash()
{
	// Mixes all four settings into one number so that an edit to any of them is noticed by Update.
	return minScaleX/512 + maxScaleX + (minScreenAspect + maxScreenAspect * 8) * 4096;
}

// Update is called once per frame
void Update()
{
	float hash = getEasyHash();
	// easyHash starts at 0, so the first Update applies the scale.
	if (hash != easyHash)
		ApplyScaleX();
	easyHash = hash;
	if (Utils.CheckIdle(ref idleReinitFullScreenCounter, 7))
	{
		if (Utils.IsScreenResolutionChanged(ref savedResolution))
			ApplyScaleX();
	}
}

}; // class
