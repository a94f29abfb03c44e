using UnityEngine;

public class Main: MonoBehaviour {
	// Use this for initialization
	private void Start() {
	}
	
	// Update is called once per frame
	private void Update() {
	}
}
