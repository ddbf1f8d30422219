/*
 * Logs this scene and returns to LevelSelection; the next button also sets LevelId to 1 and raises
 * the saved GameLevel to at least 2.
 */
using UnityEngine;

public class NurseMakeOver : MonoBehaviour
{
	public GameObject LoadingScreen;

	private void Start()
	{
		RALNELOR.Instance.LogEvent("Scene_3");
	}

	public void onbackbuttonclick()
	{
		Application.LoadLevel("LevelSelection");
	}

	public void onnextbuttonclick()
	{
        int gameLevel = PlayerPrefs.GetInt("GameLevel");
		GameManager.Instance.LevelId = 1;
		if (gameLevel < 2)
		{
			PlayerPrefs.SetInt("GameLevel", 2);
		}
		Application.LoadLevel("LevelSelection");
	}

	private void Update()
	{
	}
}
