using UnityEngine;

public class HideIfFullVersion : MonoBehaviour {
	
	public UITexture uit;

	private bool switched;

	void Awake () {
		if (!uit) {
			uit = transform.GetComponent<UITexture>();
		}
	}

	/// <summary>
	/// Applied once, on the first Update. Later changes to IsFullVersion have no effect.
	/// </summary>
	void Update() {
		if (!switched) {
			if(uit)
				uit.gameObject.SetActive(!AppInfo.IsFullVersion);
			switched=true;
		}
	}
}
