using UnityEngine;

public class ParamTest : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Params.Put ("Test", "Hello!!!");
		string resStr = Params.Get<string> ("Test");
		if (resStr != null) {
			Debug.Log (resStr);
		}
		// Reads the string value back as int to see how Get handles a type mismatch.
		int resInt = Params.Get<int> ("Test");
		Debug.Log (resInt);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
