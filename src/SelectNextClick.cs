using UnityEngine;

public class SelectNextClick : MonoBehaviour {

    public CardSelector     cardSelector;
    public bool             forwardDirection = true;

void OnClick()
{
    // When forwardDirection is false, this steps to the previous card.
    cardSelector.SelectNext(forwardDirection, CardSelector.SelectionEffect.SpringSpeedIncreasedFromZero);
}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
