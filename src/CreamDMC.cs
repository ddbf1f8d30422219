/*
 * Drag handler for the cream tube in the heart-cleaning scene. Pressing saves the start pose and
 * forwards a click message, and dragging makes the tube follow the cursor while testing
 * collidingObject's box against each active collisionObjects entry. A hit locks input through
 * isDragging, snaps the tube beside that target, hides the target and reveals the matching Bumps
 * child. CallTargetFunction then unlocks and restores the tube 2.2 s later. After five hits,
 * MoveCreamOut sends the tube away and shows the finish through HeartCleaning_Objects.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class CreamDMC : MonoBehaviour {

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
	/// Counts hits so far; reaching 5 ends the step.
	/// </summary>
	private int BumpsCount;
	/// <summary>
	/// Holds the index of the last hit target, which CallTargetFunction reads later to pick the
	/// Bumps entry.
	/// </summary>
	private int woundNumber;
	public GameObject[] collisionObjects;
	public GameObject[] Bumps;

	void Start () {
		if (gameObject.GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
		}
		gameObject.GetComponent<AudioSource> ().playOnAwake = false;
		gameObject.GetComponent<AudioSource> ().clip = Pressing;
		startRotation = gameObject.transform.localRotation;
		// Slides in horizontally to XPos_moveOnActive over one second, keeping its height.
		iTween.MoveTo (gameObject, iTween.Hash ("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
	}

	private void OnMouseDown()
	{
		// isDragging stays set while a hit plays out, so every mouse handler ignores input until
		// then.
		if (isDragging) {
			return;
		}
		gameObject.GetComponent<AudioSource> ().Play ();
		startPosition = gameObject.transform.position;
		targetObject.SendMessage (targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// The offset between the tube and the cursor's world point keeps the grab point fixed
		// instead of snapping the tube's centre to the cursor.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		iTween.Pause (gameObject, "ScaleTo");
		// With changeToolFlag set, this mesh hides and child 0 shows; otherwise the tube grows to
		// 1.2 scale while held.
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
		iTween.Resume (gameObject, "ScaleTo");
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3 (1f, 1f);	
		gameObject.transform.rotation = startRotation;
	}

	void OnMouseDrag(){
		if (isDragging) {
			return;
		}

		Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		transform.position = currentPosition;

		for (int i = 0; i <= collisionObjects.Length - 1; i++) {
			
			// Only active targets with an enabled BoxCollider count, and with no collidingObject
			// nothing is detected. Bumps is indexed in parallel, so it must be at least as long as
			// collisionObjects.
			if (collidingObject != null && collisionObjects [i].activeSelf && collisionObjects [i].GetComponent<BoxCollider> () != null && collisionObjects [i].GetComponent<BoxCollider> ().enabled==true) {

				if (collidingObject.GetComponent<BoxCollider> ().bounds.Intersects (collisionObjects [i].GetComponent<BoxCollider> ().bounds)) {
					Debug.Log ("colliding" + i);
					woundNumber = i;
					isDragging = true;
					// Parks the tube at the target's position plus (1.12, 1.6).
					gameObject.transform.localPosition = new Vector3 (collisionObjects [i].transform.position.x + 1.12f, collisionObjects [i].transform.position.y + 1.6f, collisionObjects [i].transform.position.z);
					gameObject.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
				
					HeartCleaning_Objects.gpTools [1].GetComponent<AudioSource> ().Play ();
					// Disabling and hiding the target keeps it from being hit a second time.
					collisionObjects [i].GetComponent<BoxCollider> ().enabled = false;
					collisionObjects [i].SetActive (false);
				
					HeartCleaning_Objects.Drop.SetActive (true);
					BumpsCount++;
					Bumps [i].transform.GetChild (1).gameObject.SetActive (true);
					Invoke ("CallTargetFunction", 2.2f);
					if (BumpsCount >= 5) {
						StartCoroutine (MoveCreamOut ());
					}
				}
			}
		}
	}

	public void CallTargetFunction(){
		isDragging = false;
		HeartCleaning_Objects.Drop.SetActive (false);
		iTween.Resume (gameObject, "ScaleTo");
		gameObject.transform.position = startPosition;
		gameObject.transform.localScale = new Vector3 (1f, 1f);
		gameObject.transform.rotation = startRotation;
		Bumps [woundNumber].GetComponent<ScaleUpDown> ().enabled = true;
	}

	IEnumerator MoveCreamOut(){
		// The 3 s wait outlasts the 2.2 s CallTargetFunction, which clears isDragging. Setting it
		// again here keeps the tube locked while moveTo carries it off.
		yield return new WaitForSeconds(3f);
		isDragging = true;
		gameObject.GetComponent<moveTo> ().MoveOutOfScreen = true;
		gameObject.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds(1.1f);
		HeartCleaning_Objects.Balloons.SetActive(true);
		HeartCleaning_Objects.nextButton.SetActive(true);
	}

}
