/*
 * Holds the rib joining scene's objects. On start it logs the scene and shows an interstitial,
 * readies the bone picker step, and leaves for the skin joining or heart scene, resetting the tool
 * counter.
 */
using UnityEngine;

public class RibsJoiningScene : MonoBehaviour {
	public GameObject BonePicker;
	public GameObject BonePointer1;
	public GameObject BonePointer2;
	public GameObject BonePointer3;
	public GameObject tray;
	public GameObject nextButton;
	public GameObject Balloons;
	public GameObject LoadingScene;
	public tk2dCamera MyCamera;
	// Use this for initialization
	void Start () {

		DMAD.Instance.LogEvent("Scene_15");

		AdsCalling.Instance.ShowInterstitial();


	}
	

	public void BonePickerBtnPressed(){
		BonePointer1.SetActive (true);

		tray.GetComponent<BoxCollider>().enabled = true;
	}
	
	
	public void NextScene(){

		GameManager.Instance.ToolCounter=0;
		Application.LoadLevel("skinJoiningScene");
	}
	public void PreviousScene(){
		
		GameManager.Instance.ToolCounter=0;
		Application.LoadLevel("HeartReplaceScene");
	}
}
