/*
 * Runs a timed closing procedure. Button handlers hand pointers from one tool to the next,
 * collision callbacks tween a tool into place, and coroutines then chain animations, sounds and
 * camera zooms. Progress is shared through GameManager.Instance.ToolCounter: callShowNextTool
 * advances it and swaps which gpTools entry is visible. The left opener must be pressed before the
 * right, because only the left handler shows the right pointer. The right opener starts the chest
 * sequence, the needle runs the stitching sequence, and the bandage ends with the balloons and
 * next button. NextScene and PreviousScene reset the counter before loading another level.
 */
using UnityEngine;
using System.Collections;

public class SkinJoiningScene : MonoBehaviour {

	public GameObject needle;
	public GameObject woundStichingAni;
	public GameObject NeedlePointer;
	
	public GameObject bandageRoll;
	public GameObject bandage;
	
	public GameObject cutComplete;
	
	public GameObject leftOpener;
	public GameObject rightOpener;
	
	public GameObject leftOpenerPointer;
	public GameObject rightOpenerPointer;
	
	
	public GameObject OpenChest;
	
	public GameObject nextButton;
	public GameObject Balloons;
	
	public GameObject ToolParticles;
	
	public GameObject LoadingScreen;
	
	public GameObject[] gpTools;
	public tk2dCamera MyCamera;
	
	
	void Start () {
		// Logs a fixed event name through DMAD.Instance once, when the component starts.
		DMAD.Instance.LogEvent("Scene_16");
		
	}
	
	/// <summary>
	/// Moves the left opener away and passes the pointer to the right opener, so the right side
	/// comes second.
	/// </summary>
	public void LeftOpenerBtnPressed()
	{
		leftOpener.GetComponent<moveTo>().enabled = true;
		
		leftOpenerPointer.SetActive(false);
		rightOpenerPointer.SetActive(true);
		
	}
	
	public void RightOpenerBtnPressed()
	{
		rightOpenerPointer.SetActive(false);
		rightOpener.GetComponent<moveTo>().enabled = true;
		StartCoroutine(CloseChestWithAni());
	}
	
	
	public void NeedleBtnPressed()
	{
		NeedlePointer.SetActive(true);
	}
	
	/// <summary>
	/// The bandage reuses NeedlePointer as its target; BandageCollidedWithPointer hides it again.
	/// </summary>
	public void BandageBtnPressed()
	{
		NeedlePointer.SetActive(true);
	}
	
	public void NeedleCollidedWithPointer()
	{
		NeedlePointer.SetActive(false);
		// Tweens the needle to x 0.26, y 2.5 over 0.5 s; MoveNeedleOut waits 1 s first, so this
		// tween has finished before the needle animation starts.
		iTween.MoveTo(needle,iTween.Hash("x",0.26f,"y",2.5f,"time",0.5f,"easeType",iTween.EaseType.linear));
		StartCoroutine(MoveNeedleOut());
	}
	
	public void BandageCollidedWithPointer()
	{
		NeedlePointer.SetActive(false);
		iTween.MoveTo(bandageRoll,iTween.Hash("x",0.1126704f,"y",2.65f,"time",0.5f,"easeType",iTween.EaseType.linear));
		StartCoroutine(MoveBandageOut());
	}
	
	/// <summary>
	/// Timeline from the collision: at 1 s the roll starts moving and the bandage appears, at 3 s
	/// it stops, at 3.5 s it is switched to move off screen, and at 4.5 s the balloons and next
	/// button show.
	/// </summary>
	IEnumerator MoveBandageOut()
	{
		
		yield return new WaitForSeconds(1.0f);
		bandageRoll.GetComponent<moveTo>().enabled = true;
		bandage.SetActive(true);
		
		
		yield return new WaitForSeconds(2.0f);
		bandageRoll.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		bandageRoll.GetComponent<moveTo>().MoveOutOfScreen = true;
		bandageRoll.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		Balloons.SetActive(true);
		nextButton.SetActive(true);
	}
	
	/// <summary>
	/// Timeline: at 1 s the needle animator starts; at 2 s the stitching sound is scheduled every
	/// second from 3 s, and the needle moves while the wound animation replaces the open chest; at
	/// 9 s it all stops; at 10 s the needle leaves; at 11 s the next tool shows.
	/// </summary>
	IEnumerator MoveNeedleOut()
	{
	
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		InvokeRepeating("PlayStichingSound",1f,1f); 
		needle.GetComponent<moveTo>().enabled = true;
		woundStichingAni.SetActive(true);
		OpenChest.SetActive(false);
		yield return new WaitForSeconds(7.0f);
		// CancelInvoke with no arguments stops every pending Invoke on this component, which here
		// is the repeating stitching sound.
		CancelInvoke();
		needle.GetComponent<Animator>().enabled = false;
		needle.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<moveTo>().MoveOutOfScreen = true;
		needle.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		callShowNextTool();
	}
	
	/// <summary>
	/// Timeline from the right opener press: at 1 s camera zoom is enabled, at 3 s the cut is
	/// swapped for the open chest, at 5 s the camera zooms out, and at 7 s the next tool appears.
	/// </summary>
	IEnumerator CloseChestWithAni()
	{
		
		yield return new WaitForSeconds(1.0f);
		MyCamera.GetComponent<ZoomCamera>().enabled = true;
		yield return new WaitForSeconds(2.0f);
		
		cutComplete.SetActive(false);
		OpenChest.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds(2.0f);
		callShowNextTool();
	}
	
	public void PlayStichingSound()
	{
		woundStichingAni.GetComponent<AudioSource>().Play();
	}
	
	public void callShowNextTool()
	{
		// Deactivating and then activating the particle object makes its components go through
		// OnDisable and OnEnable again for each new tool.
		ToolParticles.SetActive(false);
		ToolParticles.SetActive(true);
		Debug.Log("show tool number = "+GameManager.Instance.ToolCounter);
		// The counter is raised before indexing, so with ToolCounter 2 it becomes 3, gpTools[2] is
		// hidden and gpTools[3] is shown; the new value must stay below gpTools.Length or the
		// index throws.
		GameManager.Instance.ToolCounter++;
		gpTools[GameManager.Instance.ToolCounter-1].SetActive(false);
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);
	}


public void NextScene()
		{
		// Resetting to zero lets the next scene's tool sequence start from its first tool;
		// isDental is set for the scene being loaded.
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.isDental = true;
		Application.LoadLevel("SmilyFace");
		}

		public void PreviousScene()
		{GameManager.Instance.ToolCounter = 0;
			Application.LoadLevel("RibsJoiningScene");
		}
}
