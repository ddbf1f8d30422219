/*
 * Drives a draggable bone cutter that opens each cut zone it is dragged across and hands over to
 * the next tool after six cuts. Start slides it to XPos_moveOnActive. OnMouseDown saves the start
 * position and grab offset and enlarges or swaps the tool. OnMouseDrag follows the cursor and
 * tests collidingObject against each enabled zone in collisionObjects. OnMouseUp returns the tool,
 * stops the tool sound and turns off the animator on child 1; RibsCuttingScene.CutterBtnPressed
 * turns those on.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]

public class CutterDMC : MonoBehaviour
{

	/// <summary>
	/// Scene holder supplying gpTools for the sound and callShowNextTool for the hand-over.
	/// </summary>
	public RibsCuttingScene RibsCuttingScene_Objects;
	Vector3 screenPoint;
	/// <summary>
	/// Grab offset between tool and cursor, reapplied each drag frame so the tool does not jump to
	/// the cursor.
	/// </summary>
	Vector3 offset;
	
	Quaternion startRotation;
	public GameObject collidingObject;
	
	public GameObject targetObject;
	public string targetFunction;
	public string targetFunctionOnClick;
	
	public AudioClip Pressing;
	
	public float XPos_moveOnActive;
	public float rotationDegree_OnClick;
	public float delayTime;
	public float time;
	
	public bool isDragging;
	public bool rotateFlag;
	public bool sizeFlag;
	public bool changeToolFlag;
	

	Vector3 startPosition;

	/// <summary>
	/// Zones cut so far; reaching 6 starts MoveCutterOut.
	/// </summary>
	int boneCuts=0;

	/// <summary>
	/// Cut zones; each needs a BoxCollider, a MeshRenderer and a first child that is shown once it
	/// is cut.
	/// </summary>
	public GameObject[] collisionObjects;

	void Start ()
    {
		if (GetComponent<AudioSource> () == null)
        {
			gameObject.AddComponent<AudioSource> ();
		}
		GetComponent<AudioSource>().playOnAwake = false;
		GetComponent<AudioSource>().clip = Pressing;
		
		// Rotation restored on every release after any click rotation.
		startRotation = gameObject.transform.localRotation;
		iTween.MoveTo (gameObject, iTween.Hash ("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1.0f, "easeType", iTween.EaseType.linear));
	}
	
	void OnMouseDown()
    {
		GetComponent<AudioSource>().Play ();
		
		
		startPosition= gameObject.transform.position;
		
		
		// Sent on every press, before any drag begins.
		targetObject.SendMessage (targetFunctionOnClick);
		screenPoint= Camera.main.WorldToScreenPoint (gameObject.transform.position);
		offset= gameObject.transform.position- Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
		
		if(changeToolFlag){
			GetComponent<MeshRenderer>().enabled=false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else{
			gameObject.transform.localScale= new Vector3(1.2f, 1.2f);
		}
		
		if(rotateFlag){
			iTween.RotateTo(gameObject, 
				iTween.Hash(
					"x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick,
						"time",time, "easeType", iTween.EaseType.linear
				));
		}
		iTween.Pause (gameObject, "ScaleTo");
		
	}
	
	void OnMouseUp()
    {
		if(isDragging){
			return;
		}
	
		// Stops the sound on gpTools[0] that CutterBtnPressed starts.
		RibsCuttingScene_Objects.gpTools[0].GetComponent<AudioSource>().Stop ();
		iTween.Resume (gameObject, "ScaleTo");
		// Unlike the bone picker, the cutter always goes back to where it was grabbed.
		gameObject.transform.position = startPosition;
			gameObject.transform.localScale= new Vector3(1.0f, 1.0f);
			gameObject.transform.rotation = startRotation;
		
		gameObject.transform.GetChild(1).gameObject.GetComponent<Animator>().enabled = false;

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
		
		
		
		for(int i=0; i<= collisionObjects.Length-1; i++){
			
			if(collidingObject!=null){
				if(collisionObjects[i].activeSelf){
					if(collisionObjects[i].GetComponent<BoxCollider>()!=null){
						if(collisionObjects[i].GetComponent<BoxCollider>().enabled){
							if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds)){
								Debug.Log ("colliding"  + i);
				
									// Turning off the collider fails the enabled check above, so
									// each zone counts once; its mesh is hidden, its ScaleBy tween
									// paused and child 0 shown instead.
									collisionObjects[i].GetComponent<BoxCollider>().enabled = false;
									collisionObjects[i].GetComponent<MeshRenderer>().enabled = false;
									iTween.Pause (collisionObjects[i], "ScaleBy");
									collisionObjects[i].transform.GetChild(0).gameObject.SetActive(true);
				
				
								
								boneCuts+=1;
								// Only the sixth cut starts the exit, so a later cut in the 1 s
								// before isDragging is set does not start it again.
								if(boneCuts==6){
									StartCoroutine(MoveCutterOut());
								}
								
								// A zero delayTime schedules no follow-up message.
								if(delayTime==0){
								}
								else{
									Invoke ("CallTargetFunction", delayTime);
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
	/// After 1 s, lock dragging, send the tool off screen through moveTo and stop the tool sound;
	/// 1.1 s later, ask the scene to show the next tool.
	/// </summary>
	IEnumerator MoveCutterOut(){
		yield return new WaitForSeconds(1f);
		isDragging=true;
		gameObject.GetComponent<moveTo>().MoveOutOfScreen=true;
		gameObject.GetComponent<moveTo>().enabled = true;
		RibsCuttingScene_Objects.gpTools[0].GetComponent<AudioSource>().Stop ();
		yield return new WaitForSeconds(1.1f);
		RibsCuttingScene_Objects.callShowNextTool();
	}

}
