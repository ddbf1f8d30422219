/*
 * Handles the treatment scene's two bottle steps and its navigation. Opening either cap hides the
 * cap and its hint marker, then enables the Animator and BoxCollider on the matching tool, so the
 * plucker or syringe works only after its cap is off. Next sets LevelId to 3 and raises GameLevel
 * to at least 4.
 */
using UnityEngine;

public class BackTreatment : MonoBehaviour
{
	public	GameObject BottleCap;
	public	GameObject InjectionBottleCap;
	public	GameObject BottolPoint;
	public	GameObject injbottlepoint;
	public	GameObject Plucker;
	public	GameObject Injection;

	public	GameObject LoadingScreen;

	// Use this for initialization
	void Start ()
	{	
		DMAD.Instance.LogEvent ("Scene_5");
		GameManager.Instance.isScene = true;
	}
	
	public void onbackbuttonclick ()
	{
		Application.LoadLevel ("LevelSelection");		
	}

	public void onnextbuttonclick ()
	{
		// An absent key reads as 0, and the stored level is raised, never lowered.
		int gameLevel = PlayerPrefs.GetInt ("GameLevel");	
		
		GameManager.Instance.LevelId = 3;
		if (gameLevel < 4) {
			PlayerPrefs.SetInt ("GameLevel", 4);
		}
		Application.LoadLevel ("LevelSelection");		
	}

	//bottle cap button click
	
	public void OnBottleCapClick ()
	{
		BottolPoint.SetActive (false);
		BottleCap.SetActive (false);
		Plucker.GetComponent<Animator> ().enabled = true;
		Plucker.GetComponent<BoxCollider> ().enabled = true;		
	}

	//injection button click
	
	public void OnInjectionBottleCapClick ()
	{
		injbottlepoint.SetActive (false);
		InjectionBottleCap.SetActive (false);
		Injection.GetComponent<Animator> ().enabled = true;
		Injection.GetComponent<BoxCollider> ().enabled = true;
	}
	
	void Update ()
	{
		
	}
}
