using UnityEngine;

[ExecuteInEditMode]
public class ScrollerFrameResize : MonoBehaviour
{
	public Transform target;
    public float margineX = 0;
	/// <summary>
	/// Starts at 0x0, so the first LateUpdate always counts as a change.
	/// </summary>
	private Vector2	savedScreenSize;

	/// <summary>
	/// Stores the new size when it differs, so a second call in the same frame returns false.
	/// </summary>
	public bool IsScreenResolutionChanged()
	{
		bool isChanged = (savedScreenSize.x != Screen.width) || (savedScreenSize.y != Screen.height); 
		if(isChanged){
			savedScreenSize.x = Screen.width;
			savedScreenSize.y = Screen.height;
		}
		return isChanged;
	}	

	void LateUpdate () {
        margineX = Mathf.Clamp(margineX, 0, 1);
		if(IsScreenResolutionChanged() && target)
        {
			// margineX is a fraction per side; 0.1 gives a width of Screen.width * 0.8.
			target.localScale = new Vector3(Screen.width * (1-margineX*2), target.localScale.y, target.localScale.z);
			Debug.Log ("Reize:"+target.localScale);
		}
	}
}
