/*
 * Runs the bone-joining step. The joiner button shows the pointer. Contact with the pointer hides
 * it, starts the joiner animation, plays the rib sound and starts the rib's moveTo. Three seconds
 * later the joiner moves away and the balloons and next button appear. callShowNextTool moves
 * forward through gpTools using the shared GameManager tool counter. NextScene and PreviousScene
 * reset that counter before loading another scene.
 */
using UnityEngine;

public class BoneCureScene : MonoBehaviour {

	public GameObject BonePicker,tray,BoneJoiner,RibBone,pointer,nextButton,Balloons;
	public GameObject[] gpTools;
	public tk2dCamera MyCamera;
	
	// Use this for initialization
	void Start () {

	}

	public void BoneJoinerBtnPressed()
	{
		pointer.SetActive(true);
	}

	public void BoneJoinerCollidedWithPointer()
	{
		pointer.SetActive(false);
		BoneJoiner.GetComponent<Animator>().enabled = true;
		RibBone.GetComponent<AudioSource>().Play();
		RibBone.GetComponent<moveTo>().enabled = true;
		// Invoke finds the method by its name, so MoveJoinerOut must keep this exact name.
		Invoke("MoveJoinerOut",3);
	}

	public void MoveJoinerOut()
	{
		BoneJoiner.GetComponent<Animator>().enabled = false;
		BoneJoiner.GetComponent<moveTo>().enabled = true;
		Balloons.SetActive(true);
		nextButton.SetActive(true);
	}

	public void callShowNextTool()
	{
		//setting next object true
		Debug.Log("show tool number = "+GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter+1;
		gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);

	}
	public void NextScene()
	{
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.StageSelected =  GameManager.Instance.SaveplayerPrefs;
		// The stage picked on the selection screen is saved as the unlocked stage count.
		PlayerPrefs.SetInt("stagesUnlocked",GameManager.Instance.StageSelected);
		Application.LoadLevel("skinJoiningScene");
	}

	public void PreviousScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("skinCuttingScene");
	}
}
