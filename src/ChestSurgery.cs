/*
 * Handles navigation for chest surgery: start clears GameManager.isScene and back loads level
 * selection. On next it sets LevelId to 6 and raises the saved GameLevel to at least 7.
 */
using UnityEngine;

public class ChestSurgery : MonoBehaviour
{
	public GameObject LoadingScreen;

	// Use this for initialization
	void Start ()
	{	
		GameManager.Instance.isScene = false;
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

		GameManager.Instance.LevelId = 6;
		if (gameLevel < 7) {
			PlayerPrefs.SetInt ("GameLevel", 7);
		}		
		Application.LoadLevel("LevelSelection");	
	}
	
	void Update ()
	{
		
	}
}
