using UnityEngine;

public class StudyCardsMain : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Resources.UnloadUnusedAssets ();
		
		#if UNITY_ANDROID && !UNITY_EDITOR
		VkApi.GoImmersiveMode(true);
		#endif
	}

	//------------------------------------------------
	// The exam button's receiver
	void OnButtonExamClick()
	{
		Levels.SelectLevel(Levels.Exam);
	}
}
