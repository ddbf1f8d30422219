/*
 * Holds the rib cutting scene's objects and reacts to tool buttons, tool hand-over and scene
 * exits; the cutter and bone picker scripts read its fields and call callShowNextTool.
 */
using UnityEngine;

public class RibsCuttingScene : MonoBehaviour {
	public GameObject cutter;
	public GameObject hand;
	public GameObject BonePicker;
	public GameObject BonePointer1;
	public GameObject BonePointer2;
	public GameObject BonePointer3;
	public GameObject tray;
	public GameObject nextButton;
	public GameObject Balloons;
	public GameObject ToolParticles;
	public GameObject LoadingScreen;
	public GameObject[] gpTools;
	public tk2dCamera MyCamera;
	// Use this for initialization
	void Start () {

		DMAD.Instance.LogEvent("Scene_13");

	}

	public void CutterBtnPressed(){
		// Starts the cutter's child animator and the tool sound; CutterDMC.OnMouseUp turns both
		// off.
		cutter.transform.GetChild(1).gameObject.GetComponent<Animator>().enabled = true;
		gpTools[0].GetComponent<AudioSource>().Play ();
	}

	public void BonePickerBtnPressed(){
		BonePointer1.SetActive (true);
		
		tray.GetComponent<BoxCollider>().enabled = true;
	}
	
	public void callShowNextTool(){
		Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
		
		ToolParticles.SetActive(false);
		ToolParticles.SetActive(true);
		GameManager.Instance.ToolCounter+=1;
		// GameManager.ToolCounter indexes gpTools: with a counter of 0, this call hides gpTools[0]
		// and shows gpTools[1].
		gpTools[GameManager.Instance.ToolCounter-1].SetActive(false);
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);
	}
	public void NextScene(){
		
		GameManager.Instance.ToolCounter=0;
		int gameLevel= PlayerPrefs.GetInt ("GameLevel");
		
		GameManager.Instance.LevelId= 11;
		// Unlocks level 12 only when the saved level is lower, so a higher saved level is kept.
		if(gameLevel<12){
			PlayerPrefs.SetInt("GameLevel",12);
		}
		Application.LoadLevel("LevelSelection");
	}
	public void PreviousScene(){
		
		GameManager.Instance.ToolCounter=0;
		Application.LoadLevel("LevelSelection");
	}
}
