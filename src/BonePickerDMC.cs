/*
 * Drives a draggable bone picker that lifts ribs one at a time and drops them into a tray. Start
 * slides the tool to XPos_moveOnActive. OnMouseDown records the grab offset. OnMouseDrag moves the
 * tool and tests its collidingObject box against each enabled pick zone and then against the tray.
 * OnMouseUp restores scale and rotation, and also the start position while nothing has been
 * picked. Ribs, collisionObjects and BoneInTray are read with shared indices, and BoneInBP shows
 * whether a rib is held. After the third drop, MoveBonePickerOut locks the tool, sends it off
 * screen, dips the tray and shows the next button.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]

public class BonePickerDMC : MonoBehaviour
{
	/// <summary>
	/// Scene holder whose hand, BonePicker sprite, tray, nextButton and Balloons objects this
	/// picker switches on and off.
	/// </summary>
	public RibsCuttingScene RibsCuttingScene_Objects;
	Vector3 screenPoint;
	/// <summary>
	/// World-space gap between tool and cursor at grab time, added back on every drag frame so the
	/// tool keeps its grip point instead of jumping to the cursor.
	/// </summary>
	Vector3 offset;
	Quaternion startRotation;
	/// <summary>
	/// Box tested for overlap; while it is null, OnMouseDrag skips every pick and drop check.
	/// </summary>
	public GameObject collidingObject;
	
	public GameObject targetObject;
	/// <summary>
	/// Message names sent to targetObject: targetFunctionOnClick on each press, and targetFunction
	/// after delayTime once a rib is picked.
	/// </summary>
	public string targetFunction;
	public string targetFunctionOnClick;
	
	public AudioClip Pressing;
	

	public float XPos_moveOnActive;
	public float rotationDegree_OnClick;
	public float delayTime;
	public float time;
	
	/// <summary>
	/// Set by MoveBonePickerOut; once true, the drag and release handlers return at once, so the
	/// tool can no longer be moved.
	/// </summary>
	public bool isDragging;
	public bool rotateFlag;
	public bool sizeFlag;
	public bool changeToolFlag;
	Vector3 startPosition;
	/// <summary>
	/// Ribs lifted so far; also used as the index of the rib whose third child is shown when a bone
	/// is dropped.
	/// </summary>
	int bonesPicked=0;
	/// <summary>
	/// Next BoneInTray slot to show; reaching 3 ends the task.
	/// </summary>
	int BonesInTrayCounter=0;
	/// <summary>
	/// Parallel to Ribs: entry i is the pick zone for rib i, so Ribs needs at least as many entries
	/// as this array.
	/// </summary>
	public GameObject[] collisionObjects;

	public GameObject BoneInBP;
	public GameObject[] Ribs;
	public GameObject[] BoneInTray;
	/// <summary>
	/// Set on the first pick and never cleared here, so after that a release leaves the tool where
	/// it was dropped.
	/// </summary>
	public bool isCollided=false;

	void Start ()
    {
		
		if (GetComponent<AudioSource> () == null)
        {
			gameObject.AddComponent<AudioSource> ();
		}
		GetComponent<AudioSource>().playOnAwake = false;
		GetComponent<AudioSource>().clip = Pressing;
		
		// Saved once here; OnMouseUp puts it back after any click rotation.
		startRotation = gameObject.transform.localRotation;
		iTween.MoveTo (gameObject, iTween.Hash ("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1.0f, "easeType", iTween.EaseType.linear));
	}
	
	void OnMouseDown()
    {
		GetComponent<AudioSource>().Play ();
		
		
		// Return point for a release while isCollided is still false.
		startPosition= gameObject.transform.position;
		
		
			targetObject.SendMessage (targetFunctionOnClick);
			screenPoint= Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset= gameObject.transform.position- Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
		
		if(changeToolFlag){
			GetComponent<MeshRenderer>().enabled=false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else{
			// The tool is held at scale 1.2; OnMouseUp and CallTargetFunction set it back to 1.
			gameObject.transform.localScale= new Vector3(1.2f, 1.2f);
		}
		
		if(rotateFlag){
			iTween.RotateTo(gameObject, 
				iTween.Hash(
					"x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick,
						"time",time, "easeType", iTween.EaseType.linear
				));
		}
			// Pauses any ScaleTo tween while held; OnMouseUp resumes it only when the tool returns
			// to its start.
			iTween.Pause (gameObject, "ScaleTo");
	
	}
	
	void OnMouseUp()
    {
		if(isDragging){
			return;
		}

			gameObject.transform.rotation = startRotation;
			gameObject.transform.localScale= new Vector3(1.0f, 1.0f);
		if(isCollided==false){
			gameObject.transform.position = startPosition;
			iTween.Resume (gameObject, "ScaleTo");
		}
		
	}

	void OnMouseDrag()
    {
		if(isDragging){
			return;
		}
		
		iTween.Pause (gameObject, "ScaleTo");

		Vector3 curScreenPoint= new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 newPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
						transform.position = newPosition;
		
		
			// For each zone, rib i is tried first; then, if the picker's child 1 is active, a drop
			// into the tray is tried. Both checks run on every drag frame.
			for(int i=0; i<= collisionObjects.Length-1; i++){
			if(collidingObject!=null){
					if(collisionObjects[i].activeSelf){
						if(collisionObjects[i].GetComponent<BoxCollider>()!=null){
							if(collisionObjects[i].GetComponent<BoxCollider>().enabled){
				// An inactive rib has already been taken, so it cannot be picked twice; nor can a rib
				// be taken while the picker holds one.
				if(Ribs[i].activeSelf && !BoneInBP.activeSelf){
									if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds)){
						
										Debug.Log ("colliding"  + i);
										isCollided=true;
										RibsCuttingScene_Objects.hand.SetActive (true);
										Ribs[i].SetActive (false);
										RibsCuttingScene_Objects.BonePicker.GetComponent<tk2dSprite>().SetSprite ("3 2");
										BoneInBP.SetActive (true);
										bonesPicked+=1;
										
											// With a delayTime of zero no follow-up message is
											// scheduled.
											if(delayTime==0){
										}
									else{
											Invoke ("CallTargetFunction", delayTime);
										}
										// Skips the tray test for this index in the frame the rib
										// is lifted.
										continue;

									}
								}
				
			if(RibsCuttingScene_Objects.BonePicker.transform.GetChild(1).gameObject.activeSelf){
						if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects( RibsCuttingScene_Objects.tray.GetComponent<BoxCollider>().bounds)){
					
					// With bonesPicked at 1, this shows the third child of Ribs[1]; at 3 or more
					// nothing is shown.
					if(bonesPicked<=2){
						Ribs[bonesPicked].transform.GetChild(2).gameObject.SetActive (true);
								}
							RibsCuttingScene_Objects.hand.SetActive (false);
						RibsCuttingScene_Objects.BonePicker.GetComponent<tk2dSprite>().SetSprite ("2 2");
								BoneInBP.SetActive (false);
						// Drops fill tray slots in order 0, 1, 2.
						BoneInTray[BonesInTrayCounter].SetActive(true);
						
						BonesInTrayCounter++;
						
						
						
						if(BonesInTrayCounter>=3){
								RibsCuttingScene_Objects.tray.GetComponent<BoxCollider>().enabled=false;
							
									StartCoroutine(MoveBonePickerOut());
								}
							}
						}
							}
						}
					}
				}
				
		}
	}
	
	public void CallTargetFunction(){
		gameObject.transform.localScale= new Vector3(1f, 1f);
				targetObject.SendMessage (targetFunction);
	}
	/// <summary>
	/// Timed exit: after 1 s, lock dragging and let moveTo carry the tool off screen. After another
	/// 1 s, lower the tray to y -5.5, which hides the tray bones on arrival. 1.5 s later, raise it
	/// to y -4.12, and 1 s after that show the next button and balloons.
	/// </summary>
	IEnumerator MoveBonePickerOut(){
		yield return new WaitForSeconds(1f);
		isDragging=true;
		gameObject.GetComponent<moveTo>().MoveOutOfScreen=true;
						gameObject.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1f);
		iTween.MoveTo (RibsCuttingScene_Objects.tray, iTween.Hash ("x", RibsCuttingScene_Objects.tray.transform.position.x, "y", -5.5f, "time", 1.0f, "easeType", iTween.EaseType.linear,  "oncompletetarget",gameObject, "oncomplete", "DisableBonesInTray"));
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo (RibsCuttingScene_Objects.tray, iTween.Hash ("x", RibsCuttingScene_Objects.tray.transform.position.x, "y", -4.12f, "time", 1.0f, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		RibsCuttingScene_Objects.nextButton.SetActive (true);
		RibsCuttingScene_Objects.Balloons.SetActive (true);
	}
	/// <summary>
	/// Called by iTween when the tray's downward move ends; BoneInTray needs at least three
	/// entries.
	/// </summary>
	public void DisableBonesInTray(){
		for(int i=0; i<= 2; i++){
			BoneInTray[i].SetActive(false);
		}
	}
}
