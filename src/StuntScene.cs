/*
 * Runs a procedure whose tools are listed in order in gpTools. Button handlers show the pointer
 * group for the current tool. Collision callbacks from the draggable tools place them and start
 * coroutines that chain animations, sounds and camera zooms. Most sequences end in
 * callShowNextTool, which raises GameManager.Instance.ToolCounter and swaps the visible tool. The
 * stunt collision zooms in and opens the left opener; removing the right opener closes the vein.
 * The needle sequence ends with the balloons and next button. NextScene stores the stage progress
 * in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class StuntScene : MonoBehaviour {

	public GameObject[] gpTools;//0 cream,1 scalpel,2 OpenerLeft,3 OpenerRight,4 Stunt,5 Vein Close,6 Needle
	
	public GameObject Pointers;
	
	public GameObject scalpel;
	public GameObject scalpelCuts; //pointers for cut left,right and center
	public GameObject woundPointers;
	
	public GameObject cutComplete;
	
	public GameObject leftOpener;
	public GameObject rightOpener;
	
	public GameObject leftOpenerPointer;
	public GameObject rightOpenerPointer;
	
	
	public GameObject OpenChest;
	
	public GameObject CreamTube;
	
	public GameObject Drop;
	
	public GameObject stunt;
	public GameObject closeVein;
	public GameObject needle;
	
	public GameObject woundStichingAni;
	public tk2dCamera MyCamera;
	
	public GameObject nextButton;
	public GameObject Balloons;
	
	
	void Start () {
		
	}
	
	public void CreamBtnPressed()
	{
		Pointers.SetActive(true);
	}
	
	/// <summary>
	/// Scalpel, stunt and needle share the same woundPointers group as their target.
	/// </summary>
	public void ScalpelBtnPressed()
	{
		woundPointers.SetActive(true);
	}
	
	public void LeftOpenerBtnPressed()
	{
		leftOpenerPointer.SetActive(true);
	}
	
	public void RightOpenerBtnPressed()
	{
		rightOpenerPointer.SetActive(true);
	}
	
	public void StuntBtnPressed()
	{
		woundPointers.SetActive(true);
	}
	
	/// <summary>
	/// Slides the left opener away and enables the right opener's button, so the right one can only
	/// be removed after the left.
	/// </summary>
	public void RemoveLeftOpenerBtnPressed()
	{
		leftOpener.GetComponent<moveTo>().enabled = true;
		leftOpenerPointer.SetActive(false);
		rightOpenerPointer.SetActive(true);
		rightOpener.GetComponent<tk2dButton>().enabled =true;
		
	}
	
	/// <summary>
	/// Sends the right opener away and starts the vein-closing sequence, which ends with the next
	/// tool.
	/// </summary>
	public void RemoveRightOpenerBtnPressed()
	{
		rightOpenerPointer.SetActive(false);
		rightOpener.GetComponent<moveTo>().enabled = true;
		StartCoroutine(VeinCloseWithAni());
	}
	
	
	public void NeedleBtnPressed()
	{
		woundPointers.SetActive(true);
	}
	
	public void NeedleCollidedWithPointer()
	{
		woundPointers.SetActive(false);
		// Tweens the needle to x -1.43, y 2.44 over 0.5 s; MoveNeedleOut waits 1 s, so the tween
		// ends first.
		iTween.MoveTo(needle,iTween.Hash("x",-1.43f,"y",2.44f,"time",0.5f,"easeType",iTween.EaseType.linear));
		StartCoroutine(MoveNeedleOut());
	}
	
	/// <summary>
	/// Replaces the stunt and open chest with the closing vein, then zoomcameraOnCut brings in the
	/// left opener.
	/// </summary>
	public void StuntCollidedWithPointer()
	{
		stunt.SetActive(false);
		woundPointers.SetActive(false);
		OpenChest.SetActive(false);
		closeVein.SetActive(true);
		StartCoroutine(zoomcameraOnCut()); 
	}
	
	public void leftOpennerCollidedWithPointer()
	{
		// Stops further dragging of the left opener and fixes it at scale 1, no rotation, local
		// position (-1.69, 0.23).
		gpTools[2].GetComponent<AudioSource>().Play();
		leftOpener.GetComponent<DragAndColide>().enabled = false;
		leftOpenerPointer.SetActive(false);
		leftOpener.transform.localScale = new Vector3(1f, 1f);
		leftOpener.transform.rotation = Quaternion.Euler(0f,0f,0f);
		leftOpener.transform.localPosition = new Vector3(-1.69f,0.23f,0f);
		rightOpener.SetActive(true);
	}
	
	public void RightOpennerCollidedWithPointer()
	{
		rightOpener.GetComponent<DragAndColide>().enabled = false;
		rightOpenerPointer.SetActive(false);
		rightOpener.transform.localScale = new Vector3(1f, 1f);
		rightOpener.transform.rotation = Quaternion.Euler(0f,0f,0f);
		rightOpener.transform.localPosition = new Vector3(0.25f,0.27f,0f);
		// Zoom is enabled here before OpenChestWithAni, which later sets it to zoom out.
		MyCamera.GetComponent<ZoomCamera>().enabled = true;
		StartCoroutine(OpenChestWithAni());
		
	}
	public void PlayStichingSound()
	{
		woundStichingAni.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// From the right opener press: at 1 s the vein animation and its sound start, at 3 s the
	/// camera zooms out, and at 5 s the next tool shows.
	/// </summary>
	IEnumerator VeinCloseWithAni()
	{
		yield return new WaitForSeconds(1.0f);
		closeVein.GetComponent<tk2dSpriteAnimator>().enabled = true;
		closeVein.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(2.0f);
		MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds(2.0f);
		callShowNextTool();
	}
	/// <summary>
	/// One second in, the camera zooms in; at 3 s the left opener's pointer and button turn on, so
	/// its removal cannot start before the zoom.
	/// </summary>
	IEnumerator zoomcameraOnCut()
	{
		yield return new WaitForSeconds(1.0f);
		MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomIn;
		yield return new WaitForSeconds(2.0f);
		leftOpenerPointer.SetActive(true);
		leftOpener.GetComponent<tk2dButton>().enabled = true;
	}
	
	/// <summary>
	/// At 2 s the cut is swapped for the open chest and the openers spread to (-2.17, 0.15) and
	/// (0.76, 0.37) over 1 s. At 4 s the camera zooms out, and at 6 s the next tool shows.
	/// </summary>
	IEnumerator OpenChestWithAni()
	{
		yield return new WaitForSeconds(2.0f);
		cutComplete.SetActive(false);
		OpenChest.SetActive(true);
		iTween.MoveTo(leftOpener,iTween.Hash("x",-2.17f,"y",0.15,"time",1f,"easeType",iTween.EaseType.linear));
		iTween.MoveTo(rightOpener,iTween.Hash("x",0.76f,"y",0.37,"time",1f,"easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(2.0f);
		MyCamera.GetComponent<ZoomCamera>().Zooming = Zoom.zoomOut;
		yield return new WaitForSeconds(2.0f);
		callShowNextTool();
	}
	
	/// <summary>
	/// From 3 s the stitching sound repeats each second until the CancelInvoke at 9 s. At 10 s the
	/// needle leaves, and at 11 s it is hidden and the balloons and next button appear, instead of
	/// advancing the tool.
	/// </summary>
	IEnumerator MoveNeedleOut()
	{
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<moveTo>().enabled = true;
		woundStichingAni.SetActive(true);
		InvokeRepeating("PlayStichingSound",1f,1f); 
		closeVein.SetActive(false);
		yield return new WaitForSeconds(7.0f);
		CancelInvoke();
		needle.GetComponent<Animator>().enabled = false;
		needle.GetComponent<moveTo>().enabled = false;
		yield return new WaitForSeconds(1.0f);
		needle.GetComponent<moveTo>().MoveOutOfScreen = true;
		needle.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		needle.SetActive(false);
		Balloons.SetActive(true);
		nextButton.SetActive(true);
	}
	
	/// <summary>
	/// The new tool is always shown, but the previous one is hidden only when the new counter is
	/// not 3. So going from 2 to 3 shows gpTools[3] and keeps gpTools[2], while going from 3 to 4
	/// shows gpTools[4] and hides gpTools[3].
	/// </summary>
	public void callShowNextTool()
	{
		Debug.Log("show tool number = "+GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter++;
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);
		
		if(GameManager.Instance.ToolCounter != 3)
		{
		gpTools[GameManager.Instance.ToolCounter-1].SetActive(false);
		}
	}


public void NextScene()
		{
		// Copies SaveplayerPrefs into StageSelected and saves it under "stagesUnlocked" before
		// returning to level selection.
		GameManager.Instance.ToolCounter = 0;
		GameManager.Instance.StageSelected = GameManager.Instance.SaveplayerPrefs;
		PlayerPrefs.SetInt("stagesUnlocked",GameManager.Instance.StageSelected);
		Application.LoadLevel("LevelSelection");
		}

		public void PreviousScene()
		{
			// Resetting the counter lets the next run of a tool scene start from its first tool.
			GameManager.Instance.ToolCounter = 0;
			Application.LoadLevel("LevelSelection");
		}
}
