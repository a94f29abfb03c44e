using UnityEngine;

public class AutoDisableObjectOnAwake : MonoBehaviour {

	private bool disabled = false;

	public bool EnableAutoDisable = true;

	void Awake () 
    {
		if (EnableAutoDisable) {
            // Deactivating in Awake hides the object before it is ever rendered.
            gameObject.SetActive(false);
        }
	}

	void LateUpdate()
	{
		if (!disabled) {
			disabled = true;
		}
	}
}
