using UnityEngine;

public class DebugInfo : MonoBehaviour
{
	public UILabel debugLabel;

	// Use this for initialization
	private void Start()
	{
		if (my == null)
		{
			my = this;
		}
	}

	// Update is called once per frame
	private void Update()
	{

	}
	
	private static DebugInfo my;
	
	public static void Write(string str)
	{
		if (my && my.debugLabel)
		{
			my.debugLabel.text = str;
		}
		
		Debug.Log (str);
	}
}
