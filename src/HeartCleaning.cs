/*
 * Holds the heart-cleaning scene's shared objects, which LazerDMC and CreamDMC reach through their
 * HeartCleaning_Objects field, and steps through gpTools. Both tool buttons simply show the
 * Pointers targets. callShowNextTool advances GameManager.ToolCounter, hiding the current tool and
 * showing the next. Both exits reset that counter to 0, and NextScene also stores stagesUnlocked.
 */
using UnityEngine;
using System.Collections;

public class HeartCleaning : MonoBehaviour {
	public GameObject[] gpTools;
	public GameObject lazerGun;
	public GameObject Pointers;
	public GameObject lazerFire;
	public GameObject lazerDot;
	public GameObject CreamTube;
	public GameObject Drop;
	public GameObject nextButton;
	public GameObject Balloons;

	// Use this for initialization
	void Start () {
	
	}

	public void LazerBtnPressed(){
		Pointers.SetActive (true);
	}

	public void CreamBtnPressed(){
		Pointers.SetActive (true);
	}

	IEnumerator MoveElectrodesOut ()
	{
		yield return new WaitForSeconds (1.1f);

	}
	public void callShowNextTool ()
	{
		
		Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter + 1;
		gpTools [GameManager.Instance.ToolCounter - 1].SetActive (false);
		gpTools [GameManager.Instance.ToolCounter].SetActive (true);
	}

	public void NextScene ()
	{
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.StageSelected = GameManager.Instance.SaveplayerPrefs;
		PlayerPrefs.SetInt ("stagesUnlocked", GameManager.Instance.StageSelected);
		Application.LoadLevel ("LevelSelection");
	}
	
	public void PreviousScene ()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel ("LevelSelection");
	}
}
