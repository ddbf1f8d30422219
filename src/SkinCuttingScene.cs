/*
 * Holds the skin cutting scene's objects and runs its steps: marker, scalpel, left opener and
 * right opener, each started by a button that shows its pointer. Tool scripts call the collision
 * callbacks here, which place the tool and start the next step. callShowNextTool swaps the active
 * gpTools entry by GameManager.ToolCounter. Placing the right opener zooms the camera and runs
 * OpenChestWithAni, which ends with the next button and balloons.
 */
using UnityEngine;
using System.Collections;

public class SkinCuttingScene : MonoBehaviour {
	public GameObject marker;
	public GameObject markerLine;
	public GameObject markerPointer;
	public GameObject scalpel;
	public GameObject scalpelPointers;
	public GameObject cutComplete;
	public GameObject leftOpener;
	public GameObject rightOpener;
	public GameObject leftOpenerPointer;
	public GameObject rightOpenerPointer;
	public GameObject OpenChest;
	public GameObject nextButton;
	public GameObject Balloons;
	public GameObject[] gpTools;
	public GameObject ToolParticles;
	public GameObject LoadingScreen;
	public tk2dCamera MyCamera;
	// Use this for initialization
	void Start () {

		DMAD.Instance.LogEvent("Scene_12");
		
	}

	public void MarkerBtnPressed(){
		markerPointer.SetActive (true);
	}

	public void ScalpelBtnPressed(){
		scalpelPointers.SetActive (true);
	}
	public void LeftOpenerBtnPressed(){
		leftOpenerPointer.SetActive (true);
	}
	public void RightOpenerBtnPressed(){
		rightOpenerPointer.SetActive (true);
	}

	/// <summary>
	/// Shows the marker line and enables moveTo on the marker; MoveMarkerOut then handles the rest.
	/// </summary>
	public void MarkerCollidedWithPointer(){
		markerPointer.SetActive (false);
		markerLine.SetActive (true);
		marker.GetComponent<moveTo>().enabled = true;
		StartCoroutine(MoveMarkerOut());
	}

	public void leftOpennerCollidedWithPointer(){
		// Both opener callbacks play gpTools[2]'s sound, turn off the opener's collider so it
		// takes no more mouse events, and set a fixed local pose.
		gpTools[2].GetComponent<AudioSource>().Play ();
		leftOpener.GetComponent<BoxCollider>().enabled = false;
		leftOpenerPointer.SetActive (false);
		leftOpener.transform.localScale= new Vector3(1f,1f);
		leftOpener.transform.rotation = Quaternion.Euler(0f,0f,0f);
		 leftOpener.transform.localPosition = new Vector3(-1.04f, 0.7f, 0f);
		// Placing the left opener first is what enables the right opener.
		rightOpener.SetActive (true);
	}
	public void RightOpennerCollidedWithPointer(){
		gpTools[2].GetComponent<AudioSource>().Play ();
		rightOpener.GetComponent<BoxCollider>().enabled = false;
		rightOpenerPointer.SetActive (false);
		rightOpener.transform.localScale= new Vector3(1f,1f);
		rightOpener.transform.rotation = Quaternion.Euler(0f,0f,0f);
		
		rightOpener.transform.localPosition = new Vector3(1.23f, 0.7f, 0f);
		MyCamera.GetComponent<ZoomCamera>().enabled = true;
		StartCoroutine(OpenChestWithAni());
	}
	/// <summary>
	/// Stops moveTo after 1.1 s, waits 3 s, stops the line sound, sends the marker off screen and
	/// shows the next tool 1 s later, about 5.1 s after the hit.
	/// </summary>
	IEnumerator MoveMarkerOut(){
		yield return new WaitForSeconds(1.1f);

		marker.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(3f);
		markerLine.GetComponent<AudioSource>().Stop ();
		marker.GetComponent<moveTo>().MoveOutOfScreen=true;
		marker.GetComponent<moveTo>().enabled = true;
		Invoke("callShowNextTool",1f);
		

	}
	/// <summary>
	/// After 3 s, swap cutComplete for OpenChest and slide the openers to x -1.91 and 2.08 over 1
	/// s, both at the left opener's height. 2 s later zoom out; 2 s after that, show the balloons
	/// and the next button.
	/// </summary>
	IEnumerator OpenChestWithAni(){
		yield return new WaitForSeconds(3f);
		cutComplete.SetActive(false);
		OpenChest.SetActive(true);
		iTween.MoveTo(leftOpener, iTween.Hash("x", -1.91f, "y", leftOpener.transform.position.y, "time", 1.0f, "easeType", iTween.EaseType.linear));
		iTween.MoveTo(rightOpener, iTween.Hash("x", 2.08f, "y", leftOpener.transform.position.y, "time", 1.0f, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds(2f);
		MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds(2f);
		Balloons.SetActive(true);
		nextButton.SetActive (true);
	}
	public void callShowNextTool(){
		Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
		ToolParticles.SetActive(false);
		ToolParticles.SetActive(true);
		GameManager.Instance.ToolCounter+=1;
		// With ToolCounter at 0, this hides gpTools[0] and shows gpTools[1].
		gpTools[GameManager.Instance.ToolCounter-1].SetActive(false);
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);
	}
	
	public void NextScene(){
	
		GameManager.Instance.ToolCounter=0;
		int gameLevel= PlayerPrefs.GetInt ("GameLevel");

		GameManager.Instance.LevelId= 10;
		// Unlocks level 11 only when the saved level is lower.
		if(gameLevel<11){
			PlayerPrefs.SetInt("GameLevel",11);
		}
		Application.LoadLevel("LevelSelection");
	}
	public void PreviousScene(){
		
		GameManager.Instance.ToolCounter=0;
		Application.LoadLevel("LevelSelection");
	}
}
