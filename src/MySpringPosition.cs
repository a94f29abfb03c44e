using UnityEngine;

// Springs its object's position (world or local) to a target and stops there. The step of a
// frame may be capped at first (speedStartLimit's length) and reach full over
// increaseSpeedTimeSecs from the Begin.
public class MySpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public Vector3 speedStartLimit = Vector3.zero;	//step of the first frame at most this long
	public float increaseSpeedTimeSecs = 0f;		//0 - no cap

	private float elapsed;
	private float lastRealTime;


	//------------------------------------------------
	// Gets or adds the spring of go and (re)starts it
	public static MySpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		MySpringPosition sp = go.GetComponent<MySpringPosition>();
		if (sp == null)
		{
			sp = go.AddComponent<MySpringPosition>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.speedStartLimit = Vector3.zero;
		sp.increaseSpeedTimeSecs = 0f;
		sp.elapsed = 0f;
		sp.lastRealTime = Time.realtimeSinceStartup;
		if (!sp.enabled)
		{
			sp.enabled = true;
		}
		return sp;
	}


	//------------------------------------------------
	private void OnEnable()
	{
		lastRealTime = Time.realtimeSinceStartup;
	}


	//------------------------------------------------
	private void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		elapsed += delta;

		Vector3 current = worldSpace ? transform.position : transform.localPosition;
		Vector3 step = (target - current) * (1f - (float)System.Math.Exp(-strength * delta));
		if (increaseSpeedTimeSecs > 0 && elapsed < increaseSpeedTimeSecs)
		{
			float limit = Mathf.Lerp(speedStartLimit.magnitude, step.magnitude, elapsed / increaseSpeedTimeSecs);
			if (step.magnitude > limit)
			{
				step = step.normalized * limit;
			}
		}
		current += step;
		if ((target - current).magnitude < 0.001f)
		{
			current = target;
			enabled = false;
		}
		if (worldSpace)
		{
			transform.position = current;
		}
		else
		{
			transform.localPosition = current;
		}
	}
}
