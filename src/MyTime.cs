using UnityEngine;

/// <summary>
/// Smoothed frame time. Each frame moves the average 10% of the way toward Time.deltaTime.
/// </summary>
public class MyTime : MonoBehaviour {

    const float TimeSmothFactor = 0.1f;

    static float averageDeltaTime = 0.02f;

	// Use this for initialization
	void Start () {
        // Seeded from the physics step.
        averageDeltaTime = Time.fixedDeltaTime;
	}

    public static float deltaTime
    {
        get
        {
            return averageDeltaTime;
        }
    }

	// Update is called once per frame
	void Update () {
        float d = (Time.deltaTime - averageDeltaTime) * TimeSmothFactor;
        // A frame at least twice the average only raises it by 10%. With an average of 0.02 and a
        // 0.5 s frame, the average becomes 0.022.
        if (d < averageDeltaTime * TimeSmothFactor)
        {
            averageDeltaTime += d;
        }
        else
        {
            averageDeltaTime *= 1.1f;
        }
	}

}
