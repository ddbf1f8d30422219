/*
 * Drag handler for the laser in the heart-cleaning scene, built like CreamDMC but with firing
 * visuals. Pressing shows lazerFire and saves the start pose, and dragging makes the laser follow
 * the cursor while testing collidingObject's box against each active target. A hit locks input,
 * parks the laser beside the target and shows lazerDot. It also hides the target and starts the
 * matching bump's ScaleUpDown, and CallTargetFunction later unlocks and resets. After five hits,
 * MoveLazerOut restores the targets, sends the laser off screen and moves HeartCleaning on to the
 * next tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class LazerDMC : MonoBehaviour {

	public 	HeartCleaning HeartCleaning_Objects;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Quaternion startRotation;
	public GameObject collidingObject;
	public GameObject targetObject; // assign the target object
	

	public string targetFunction; // assign the target function to be called when colliding
	public string targetFunctionOnClick; // assign the target function to be called when clicked
	public AudioClip Pressing;
	public float XPos_moveOnActive;
	public float rotationDegree_OnClick;
	public float delayTime;
	public float time;
	public bool isDragging;
	public bool rotateFlag;
	public bool sizeFlag;
	public bool changeToolFlag;
	private Vector3 startPosition;
	/// <summary>
	/// Counts hits; reaching 5 starts MoveLazerOut.
	/// </summary>
	private int BumpsCount;
	public GameObject[] collisionObjects;
	public GameObject[] Bumps;

	
	
	void Start () {
		if (gameObject.GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
		}
		gameObject.GetComponent<AudioSource> ().playOnAwake = false;
		gameObject.GetComponent<AudioSource> ().clip = Pressing;
		startRotation = gameObject.transform.localRotation;
		iTween.MoveTo (gameObject, iTween.Hash ("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
	}

	private void OnMouseDown()
	{
		if (isDragging) {
			return;
		}
		gameObject.GetComponent<AudioSource> ().Play ();
		startPosition = gameObject.transform.position;
		// targetObject needs a method named by targetFunctionOnClick to receive this message.
		targetObject.SendMessage (targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		iTween.Pause (gameObject, "ScaleTo");
		HeartCleaning_Objects.lazerFire.SetActive (true);
		if (changeToolFlag) {
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive (true);
		} else {
			gameObject.transform.localScale = new Vector3 (1.2f, 1.2f);
			
		}
		if (rotateFlag) {
			iTween.RotateTo (gameObject, iTween.Hash ("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
		}
	}
	
	private void OnMouseUp()
	{
		if (isDragging) {
			return;
		}
		// A release without a hit puts the laser back and switches off the fire and the dot.
		iTween.Resume (gameObject, "ScaleTo");
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3 (1f, 1f);	
		gameObject.transform.rotation = startRotation;
		HeartCleaning_Objects.lazerFire.SetActive (false);
		HeartCleaning_Objects.lazerDot.GetComponent<MeshRenderer> ().enabled = false;
	}

	void OnMouseDrag(){
		if (isDragging) {
			return;
		}

		Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		transform.position = currentPosition;
		for (int i = 0; i <= collisionObjects.Length - 1; i++) {
			
			// Targets must be active and have an enabled BoxCollider, and a missing
			// collidingObject turns detection off. Bumps is indexed with the same i.
			if (collidingObject != null && collisionObjects [i].activeSelf && collisionObjects [i].GetComponent<BoxCollider> () != null && collisionObjects [i].GetComponent<BoxCollider> ().enabled==true) {

				if (collidingObject.GetComponent<BoxCollider> ().bounds.Intersects (collisionObjects [i].GetComponent<BoxCollider> ().bounds)) {
					Debug.Log ("colliding" + i);
					isDragging = true;
					// Parks the laser at the target's position offset by (+2, -1.2).
					gameObject.transform.localPosition = new Vector3 (collisionObjects [i].transform.position.x + 2f, collisionObjects [i].transform.position.y - 1.2f, collisionObjects [i].transform.position.z);

					// Only the target object is hidden and its collider stays enabled;
					// MoveLazerOut reactivates every target later.
					collisionObjects [i].SetActive (false);
					HeartCleaning_Objects.gpTools [0].GetComponent<AudioSource> ().Play ();
					HeartCleaning_Objects.lazerDot.GetComponent<MeshRenderer> ().enabled = true;
					Bumps [i].transform.GetChild (0).GetComponent<ScaleUpDown> ().enabled = true;
					BumpsCount++;
					Invoke ("CallTargetFunction", 2.2f);
					if (BumpsCount >= 5) {
						StartCoroutine (MoveLazerOut ());
					}
					// A nonzero delayTime schedules another CallTargetFunction after that many
					// seconds, in addition to the 2.2 s one.
					if (delayTime != 0) {
						Invoke ("CallTargetFunction", delayTime);
					}
				}
			}
		}

	}

	public void CallTargetFunction(){
		isDragging = false;
		HeartCleaning_Objects.lazerFire.SetActive (false);
		iTween.Resume (gameObject, "ScaleTo");
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3 (1f, 1f);
		gameObject.transform.rotation = startRotation;
		HeartCleaning_Objects.lazerDot.GetComponent<MeshRenderer> ().enabled = false;
	}

	IEnumerator MoveLazerOut(){
		// Waiting 3 s lets the 2.2 s reset finish first. isDragging is then set again so the laser
		// takes no input while moveTo carries it off.
		yield return new WaitForSeconds(3f);
		HeartCleaning_Objects.Pointers.SetActive (false);
		// Turns every target's own active flag back on after the five hits hid them.
		for (int i = 0; i <= collisionObjects.Length - 1; i++) {
			collisionObjects [i].SetActive (true);
		}
		isDragging = true;
		gameObject.GetComponent<moveTo> ().MoveOutOfScreen = true;
		gameObject.GetComponent<moveTo> ().enabled = true;
		// After 1.1 s for the exit move, the next tool in gpTools appears.
		yield return new WaitForSeconds(1.1f);
		HeartCleaning_Objects.callShowNextTool ();
	}
}
