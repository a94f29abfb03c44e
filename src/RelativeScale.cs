using UnityEngine;

[ExecuteInEditMode]
public class RelativeScale : MonoBehaviour {

	Transform trans;
	public Transform masterObject;
	Transform masterTrans;
	public float relativeScale = 100;

	void Start () {
		trans = transform;
		if ( masterObject ) {
			masterTrans = masterObject.transform;
		}
	}
	
	void Update () {
		if ( masterTrans ) {
			// relativeScale is a percentage: 50 with a master scale of (2,2,2) gives (1,1,1).
			trans.localScale = masterTrans.localScale * ( relativeScale / 100.0f );
		}
		else if ( masterObject ) {
			// Picks up a master assigned after Start.
			masterTrans = masterObject.transform;
		}
	}
}
