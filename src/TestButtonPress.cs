using UnityEngine;

public class TestButtonPress : MonoBehaviour {

	public CardSelector cardSelector;
	public bool loadCard=true;

	/// <summary>
	/// NGUI sends OnClick; loadCard chooses which call runs on the selected card.
	/// </summary>
	private void OnClick() {
		if (loadCard) {
			cardSelector.selectedCard.PlayNameSound (true, true);
		} else {
			cardSelector.selectedCard.ApplyAspectFactor();
		}
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
