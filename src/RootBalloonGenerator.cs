using UnityEngine;

// Hands the level's balloon atlas to the balloon generators (and their balloons).
public class RootBalloonGenerator : MonoBehaviour
{
	public static UIAtlas balloonAtlas;
	public UIAtlas atlas;

	//------------------------------------------------
	private void Awake()
	{
		balloonAtlas = atlas;
	}
}
