/*
 * Returns to the main menu when this object receives a click.
 */
using UnityEngine;

//-------------------------------------------------------------------------
public class BackToMenuOnClick : MonoBehaviour
{
	void OnClick()
	{
    	Levels.SelectLevel( (int)Levels.LevelID.MainMenu ); 
    }
}
