using UnityEngine;
using System.Collections;

//-------------------------------------------------------------------------
public class MainScreenInit : MonoBehaviour
{
	public UIGrid itemGrid = null;
	public MyButton hintMessageSun = null;
	
	private MyDraggableCamera cam;
	private UIRoot mRoot;

	/// <summary>
	/// A negative value means no Escape press is pending.
	/// </summary>
	private float startTime = -1f;

//-------------------------------------------------------------------------
void Start()
{
	// Sets up the main menu screen. It restores the camera X position saved in Params, then
	// constrains the draggable camera one frame later. On Android and WP8, the first Escape press
	// starts a timer. A second Escape while that timer is running quits, and its timeout shows the
	// sun hint button instead. The About and Language handlers save the camera X before switching
	// scenes.
	Resources.UnloadUnusedAssets();
	cam = GetComponent<MyDraggableCamera>();
	mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	
	float posX = Params.Get<float>("CameraPosX");
	// Zero is treated as "no saved position", so a camera genuinely at X 0 keeps its scene
	// position.
	if (posX != 0)
		GetComponent<Camera>().transform.localPosition = new Vector3(posX, GetComponent<Camera>().transform.localPosition.y, GetComponent<Camera>().transform.localPosition.z);
	
	StartCoroutine(ConstrainToBounds());
}
//-------------------------------------------------------------------------
IEnumerator ConstrainToBounds()
{
	// Deferred by one frame, so the constraint applies after the position restored in Start.
	yield return 0;
	cam.ConstrainToBounds(true);		// Constraint camera to boundary
}
//-------------------------------------------------------------------------
void LateUpdate()
{
	if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
	{
		// Once the 0.5 s window after the first Escape passes, the pending state is cleared and
		// the hint is shown for 1.8 s.
		if (startTime > 0 && Utils.IsTimeoutReached(ref startTime, 0.5f))
		{
			startTime = -1f;
			if (hintMessageSun)
				hintMessageSun.ShowButtonTimeout(1.8f);
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// A second Escape inside the window quits.
			if (startTime > 0)
			{
			 	Application.Quit();
				return;
			}
			startTime = Time.realtimeSinceStartup;
		}
	}
}
//-------------------------------------------------------------------------
void OnButtonAboutLongClick()
{
	if (cam && cam.GetComponent<Camera>())
		Params.Put("CameraPosX", cam.GetComponent<Camera>().transform.localPosition.x);
	Levels.SelectLevel( (int)Levels.LevelID.Credits );
}
//-------------------------------------------------------------------------
void OnButtonLanguageClick()
{
	if (cam && cam.GetComponent<Camera>())
		Params.Put("CameraPosX", cam.GetComponent<Camera>().transform.localPosition.x);
	Levels.SelectLevel( (int)Levels.LevelID.Settings );
}

}; // class
