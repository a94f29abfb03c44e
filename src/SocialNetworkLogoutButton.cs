using UnityEngine;

public class SocialNetworkLogoutButton : MonoBehaviour {

	public MyButton			logoutButton;
	public MyVkontakte		vk;
	public MyFacebook		fb;
	
	float startTime;

	void Start () {
		if ( !logoutButton || !vk || !fb ) {
			Debug.LogError( this.GetType().ToString() + ": missing valuses" );
		}
	}
	
	void Update () {
		// The button is shown while either network is logged in, checked only when
		// Utils.IsTimeoutReached allows.
		if ( Utils.IsTimeoutReached( ref startTime, 1 ) ) {
			bool doActivate = (vk && vk.IsLoggedIn()) || (fb && fb.IsLoggedIn());
			if ( logoutButton ) {
				logoutButton.gameObject.SetActive( doActivate );
			}
		}
	}

	/// <summary>
	/// Logs out of every network that is logged in.
	/// </summary>
	void LogountButtonClick() {
		if ( vk && vk.IsLoggedIn() ) {
			vk.Logout();
		}
		if ( fb && fb.IsLoggedIn() ) {
			fb.Logout();
		}
	}
}
