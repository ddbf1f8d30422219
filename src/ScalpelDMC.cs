/*
 * Drives a draggable scalpel that makes one skin cut along a marked line. OnMouseDown places
 * collisionObject at Cut and activates it, then saves the pose and grab offset. OnMouseDrag
 * follows the cursor, and when collidingObject overlaps that target it locks dragging, plays the
 * cut by growing Cut and moving the tool down, and starts MoveScalpelOut. A release before then
 * hides the target and resets the tool to a fixed pose.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(AudioSource))]

public class ScalpelDMC : MonoBehaviour
{	
	public SkinCuttingScene skinCutting_Objects;
	Vector3 screenPoint;
	Vector3 offset;

	Quaternion startRotation;
	public GameObject collidingObject;

	public GameObject targetObject;
	/// <summary>
	/// Cut object: its position places the target on each press, and it grows to 0.78 when the cut
	/// is made.
	/// </summary>
	public GameObject Cut;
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
	int scalpelCuts=0;
	public GameObject collisionObject;
	/// <summary>
	/// Pose a release puts the scalpel back to (world x, world y and local z rotation), rather than
	/// the position saved on press.
	/// </summary>
	public float startposx;
	public float startposy;
	public float startrotz;

	void Start ()
    {
		
		if (GetComponent<AudioSource> () == null)
        {
			gameObject.AddComponent<AudioSource> ();
		}
		GetComponent<AudioSource>().playOnAwake = false;
		GetComponent<AudioSource>().clip = Pressing;
		
		startRotation = gameObject.transform.localRotation;
		iTween.MoveTo (gameObject, iTween.Hash ("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1.0f, "easeType", iTween.EaseType.linear));
	}

	void OnMouseDown()
    {
		GetComponent<AudioSource>().Play ();
		// Moving the target onto Cut at each press keeps the hit zone on the cut line.
		collisionObject.transform.position = Cut.transform.position;
		// Saved on every press here, whereas the other tools save it once in Start.
		startRotation = gameObject.transform.localRotation;
		startPosition= gameObject.transform.position;
		
		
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
		// The target can be hit only while the tool is held; OnMouseUp hides it again.
		collisionObject.SetActive(true);
		
		iTween.Pause (gameObject, "ScaleTo");

	}

	void OnMouseUp()
    {
		if(isDragging){
			return;
		}
		collisionObject.SetActive (false);
		iTween.Resume (gameObject, "ScaleTo");
			gameObject.transform.position = new Vector3(startposx, startposy, 0f);
			gameObject.transform.localScale= new Vector3(1.0f, 1.0f);
				gameObject.transform.localRotation= Quaternion.Euler(0f,0f,startrotz);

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
		
		
		
				if(collidingObject!=null){
					if(collisionObject.activeSelf){
						if(collisionObject.GetComponent<BoxCollider>()!=null){
							if(collisionObject.GetComponent<BoxCollider>().enabled){
								if(	collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObject.GetComponent<BoxCollider>().bounds)){
								collisionObject.SetActive(false);
				// Set at once so later drag and release events return before MoveScalpelOut sets
				// it again.
				isDragging=true;
						// Snaps to a fixed cut start, then moves 3.3 down over 1.5 s while Cut
						// grows over the same time; from y 1.18 it ends at y -2.12.
						gameObject.transform.position = new Vector3(-1.24f, 1.18f, 0f);
					
						iTween.ScaleTo(Cut, iTween.Hash("x", 0.78, "y",0.78, 
							"time", 1.5f, "easetype", iTween.EaseType.linear));
						
						iTween.MoveTo (gameObject, iTween.Hash ("y", gameObject.transform.position.y-3.3f, "time", 1.5f, "easetype", iTween.EaseType.linear,  "oncompletetarget",gameObject, "oncomoplete", "MoveScalpelOut"));
						// Started directly; its first 1.5 s wait matches the end of both tweens.
						StartCoroutine(MoveScalpelOut());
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
	/// After the cut, send the tool off screen, hide the marker line and pointers, and show
	/// cutComplete; 1.1 s later, hand over to the next tool.
	/// </summary>
	IEnumerator MoveScalpelOut(){
		yield return new WaitForSeconds(1.5f);
		isDragging=true;
		gameObject.GetComponent<moveTo>().MoveOutOfScreen=true;
						gameObject.GetComponent<moveTo>().enabled = true;
		skinCutting_Objects.markerLine.SetActive(false);
				skinCutting_Objects.scalpelPointers.SetActive(false);
		skinCutting_Objects.cutComplete.SetActive(true);
		yield return new WaitForSeconds(1.1f);
		skinCutting_Objects.callShowNextTool();
	}
}
