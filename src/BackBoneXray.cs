/*
 * Controls the X-ray step: it logs the scene on start and returns to level selection on back. On
 * next it sets LevelId to 2 and raises GameLevel to at least 3.
 */
using UnityEngine;

public class BackBoneXray : MonoBehaviour
{	
	public	GameObject LoadingScreen;

	// Use this for initialization
	void Start ()
	{	
		DMAD.Instance.LogEvent ("Scene_4");
		GameManager.Instance.isScene = true;
	}
	
	//back button click   
	public void onbackbuttonclick ()
	{
		Application.LoadLevel ("LevelSelection");		
	}

	//next button click    
	public void onnextbuttonclick ()
	{
		int gameLevel = PlayerPrefs.GetInt ("GameLevel");		
		
		GameManager.Instance.LevelId = 2;
		if (gameLevel < 3) {
			PlayerPrefs.SetInt ("GameLevel", 3);
		}
		Application.LoadLevel ("LevelSelection");
	}

	void Update ()
	{
		
	}
}
