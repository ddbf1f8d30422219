using UnityEngine;

public class StitchingScene : MonoBehaviour
{
	//back button click
	public void onbackbuttonclick ()
	{
		Application.LoadLevel ("LevelSelection");	
	}

	//next button click
	public void onnextbuttonclick ()
	{
		// Raises saved progress to at least 9 and never lowers it.
		int gameLevel = PlayerPrefs.GetInt ("GameLevel");	

		GameManager.Instance.LevelId = 8;
		if (gameLevel < 9) {
			PlayerPrefs.SetInt ("GameLevel", 9);
		}		
		Application.LoadLevel ("LevelSelection");	
	}
}
