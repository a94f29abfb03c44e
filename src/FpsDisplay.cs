using UnityEngine;

public class FpsDisplay : MonoBehaviour {

	public UILabel fpsLabel;

	private float accum = 0f;
	private float frames = 0f;
	private float timeleft;
	
	private float updateInterval =0.5f;

	// Use this for initialization
	void Start () {
		if (!fpsLabel) { 
			fpsLabel=GetComponent<UILabel>();
		}
		if(!fpsLabel)
		{

			print ("FramesPerSecond needs a fpsLabel component!");
			// Disables itself so Update never runs without a label.
			enabled = false;
			return;
		}

		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () {

		timeleft -= Time.deltaTime;
		// Averages per-frame rates scaled by timeScale. Frames of 0.02 s and 0.04 s at scale 1
		// show 37.50, and scale 0 shows 0.
		accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)

			fpsLabel.text = "FrameRate = " + (accum/frames).ToString("f2");

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
