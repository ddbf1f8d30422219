/*
 * Drives a two-step retractor sequence on the spine view and advances game progress. Each click
 * starts an iTween move whose oncomplete callback, named by string, runs the next step on this
 * component, so those strings must match the method names here. Retracter1 opens Retracter2's
 * button, and Retracter2 then removes the rods and, one second later, reveals the second wound.
 * The next button raises the saved GameLevel to at least 5.
 */
using UnityEngine;

public class BackBoneSurgery : MonoBehaviour
{
	public	GameObject Retracter1;
	public	GameObject Retracter2;
	public	GameObject pointer;
	public	GameObject Backview2;
	public	GameObject woundanim;
	public	GameObject Wound2;
	public	GameObject Rods;
	public	GameObject Pin;

	public	GameObject LoadingScreen;
	public	GameObject screwAfterTightening;

	// Use this for initialization
	void Start ()
	{	
		DMAD.Instance.LogEvent ("Scene_6");
		GameManager.Instance.isScene = true;
	}
	
	public void onbackbuttonclick ()
	{
		Application.LoadLevel ("LevelSelection");				
	}

	public void onnextbuttonclick ()
	{
		// A missing key reads as 0. GameLevel only rises: 3 becomes 5, while 7 stays 7.
		int gameLevel = PlayerPrefs.GetInt ("GameLevel");	
		
		GameManager.Instance.LevelId = 4;
		if (gameLevel < 5) {
			PlayerPrefs.SetInt ("GameLevel", 5);
		}
		Application.LoadLevel("SmilyFace");			
	}


	public void OnRetracter1Click ()
	{

		// Slides to x=6 over one second, then calls OpenRetracter2Button, which unlocks the second
		// step.
		iTween.MoveTo (Retracter1, iTween.Hash ("x", 6f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenRetracter2Button"));
		pointer.transform.GetChild (0).gameObject.SetActive (false);
	}


	public void OpenRetracter2Button ()
	{
		Retracter2.GetComponent<tk2dButton> ().enabled = true;
		pointer.transform.GetChild (1).gameObject.SetActive (true);	
	}


	public void OnRetracter2Click ()
	{
		// Retracter2's tween lasts 1 s and Backview2's lasts 2 s, so RemoveRods runs before
		// ShowWound2.
		iTween.MoveTo (Retracter2, iTween.Hash ("x", -6f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "RemoveRods"));
		iTween.MoveTo (Backview2, iTween.Hash ("x", 0f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowWound2"));
		Backview2.SetActive (true);
		woundanim.SetActive (true);
		pointer.transform.GetChild (1).gameObject.SetActive (false);
	}
	
	public void ShowWound2 ()
	{
		pointer.SetActive (false);
		woundanim.transform.GetChild (4).gameObject.SetActiveRecursively (false);
		// Drops the pin to y=-4 over 0.3 s.
		iTween.MoveTo (Pin, iTween.Hash ("y", -4f, "time", 0.3f));
		Wound2.SetActive (true);
		Wound2.GetComponent<Animator> ().enabled = false;
	}


	public void RemoveRods ()
	{
		Rods.SetActive (false);
		screwAfterTightening.SetActive (false);
	}


	void Update ()
	{
		
	}
}
