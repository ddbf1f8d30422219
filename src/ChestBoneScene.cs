/*
 * Logs this scene on start and returns to level selection on back. On next it sets LevelId to 7
 * and raises GameLevel to at least 8.
 */
using UnityEngine;

public class ChestBoneScene : MonoBehaviour
{
	public	GameObject LoadingScreen;

	void Start ()
	{
		DMAD.Instance.LogEvent ("Scene_9");
	}
	
	public void onbackbuttonclick ()
	{
		Application.LoadLevel ("LevelSelection");	
	}
	//next button clicked  
	public void onnextbuttonclick ()
	{
		int gameLevel = PlayerPrefs.GetInt ("GameLevel");	

		GameManager.Instance.LevelId = 7;
		if (gameLevel < 8) {
			PlayerPrefs.SetInt ("GameLevel", 8);
		}		
		Application.LoadLevel ("LevelSelection");	
	}
	
	void Update ()
	{

	}
}
