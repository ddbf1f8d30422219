/*
 * Handles dragging the bone picker. On press it plays its clip, sends targetFunctionOnClick to
 * targetObject and pauses its scale tween. It then either swaps its mesh for its first child or
 * grows, and may rotate. While dragging with the scene BonePicker's first child hidden,
 * overlapping an active collision object picks a bone: that object is hidden, the child shown and
 * the tray slid in. While that child is shown, overlapping the tray drops the bone, shows the next
 * tray bone and slides the tray back. After three drops the picker leaves and the scene shows its
 * next tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class BonePartsPicker : MonoBehaviour {

	public BoneCureScene BoneCureScene_Objects;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Quaternion startRotation;
	public GameObject collidingObject,targetObject;
	public string targetFunction,targetFunctionOnClick;
	public AudioClip Pressing;
	public float XPos_moveOnActive,rotationDegree_OnClick,delayTime;
	public bool isDragging,rotateFlag,sizeFlag,changeToolFlag;
	Vector3 startPosition;
	int bonesPicked;
	public GameObject[] collisionObjects;
	public GameObject[] BoneInTray;
	public float time;
	public bool isCollided;
	
	// Use this for initialization
	void Start () {
		//adding audio component on tool
		if(gameObject.GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		// Turning off play-on-awake means the clip sounds only when OnMouseDown plays it.
		gameObject.GetComponent<AudioSource>().playOnAwake = false;
		gameObject.GetComponent<AudioSource>().clip = Pressing;
		// Stored so that OnMouseUp can undo the rotation applied on click.
		startRotation = gameObject.transform.localRotation;
		// Slides the picker in to XPos_moveOnActive over one second and keeps its current y.
		iTween.MoveTo(gameObject,iTween.Hash("x",XPos_moveOnActive,"y",gameObject.transform.position.y,"time",1f,"easeType",iTween.EaseType.linear));

	}
	void OnMouseDown()
	{
		gameObject.GetComponent<AudioSource>().Play();
		startPosition = gameObject.transform.position;
		// By default SendMessage needs a receiver, so targetObject must have a method with the
		// configured targetFunctionOnClick name.
		targetObject.SendMessage(targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		// This is the gap between the object and the pointer's world point. Dragging keeps the
		// grab point under the pointer rather than snapping the centre to it.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		//pausing iTween Animation
		iTween.Pause(gameObject,"ScaleTo");
		if(changeToolFlag)
		{
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else{
		gameObject.transform.localScale = new Vector3(1.2f,1.2f);
		}
		if(rotateFlag)
		{
			// Turns to rotationDegree_OnClick on z over time seconds and keeps the current x and y
			// angles.
			iTween.RotateTo(gameObject,iTween.Hash("x",gameObject.transform.localRotation.eulerAngles.x,"y",gameObject.transform.localRotation.eulerAngles.y,"z",rotationDegree_OnClick,"time",time,"easeType",iTween.EaseType.linear));
		}
	}
	void OnMouseUp()
	{
		// While isDragging is set, release does nothing, so a picker moving with the tray or
		// leaving the screen is not reset.
		if(isDragging)
			return;
		gameObject.transform.rotation = startRotation;
		gameObject.transform.localScale = new Vector3(1,1);
		// It snaps back only if no bone was ever picked. Nothing in this class sets isCollided
		// back to false.
		if(!isCollided)
		{
			gameObject.transform.position = startPosition;
			iTween.Resume(gameObject,"ScaleTo");
		}
	}
	void OnMouseDrag()
	{
		if(isDragging)
			return;
		
		Vector3 pos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPos = Camera.main.ScreenToWorldPoint (pos) + offset;
		transform.position = curPos;

		// The else branch runs for any entry that is inactive or has no enabled collider. So once
		// a picked part has been hidden, its entry lets the drop-into-tray check run.
		for(int i =0; i<=collisionObjects.Length-1; i++)
		{
			if(collidingObject != null && collisionObjects[i].activeSelf && collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled)
			{
				// Only one bone can be held at a time, so picking is skipped while the held-bone
				// child is shown.
				if(!BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf)
				{
					if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects( collisionObjects[i].GetComponent<BoxCollider>().bounds ) )
					{
						//disabling the collision object as it is no more required
						isCollided = true;
						collisionObjects[i].SetActive(false);
						BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.SetActive(true);
						BoneCureScene_Objects.BonePicker.GetComponent<MeshRenderer>().enabled = false;
					// The tray slides in to x = -1.77 over half a second to receive the bone.
					iTween.MoveTo(BoneCureScene_Objects.tray,iTween.Hash("x",-1.77f,"y",BoneCureScene_Objects.tray.transform.position.y,"time",.5f,"easeType",iTween.EaseType.linear));
					}
				}
			}
			else
			{	if(BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf)
				{
					if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects( BoneCureScene_Objects.tray.GetComponent<BoxCollider>().bounds ) )
					{	isDragging = true;
						bonesPicked = bonesPicked+1;
						Debug.Log("colliding"+bonesPicked);
						BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.SetActive(false);
						BoneCureScene_Objects.BonePicker.GetComponent<MeshRenderer>().enabled = true;
						// bonesPicked counts drops. The first drop shows BoneInTray[0] and the
						// third shows BoneInTray[2].
						BoneInTray[bonesPicked-1].SetActive(true);
						iTween.MoveTo(BoneCureScene_Objects.tray,iTween.Hash("x",-5.18f,"y",BoneCureScene_Objects.tray.transform.position.y,"time",.5f,"easeType",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","EnableDrag"));
						// On the third drop the tray collider is turned off so no further drops
						// register, and the picker's exit begins.
						if(bonesPicked >= 3)
						{
							BoneCureScene_Objects.tray.GetComponent<BoxCollider>().enabled = false;
							StartCoroutine(MoveBonePickerOut());
						}
					}
				}
			}
		}
	}
	public void EnableDrag()
	{
		isDragging = false;//enabling drag on object
	}
	IEnumerator MoveBonePickerOut()
	{
		yield return new WaitForSeconds(1);
		// This is set after the one-second wait because the tray tween calls EnableDrag at half a
		// second and would otherwise clear the lock.
		isDragging = true;//disabling drag on object
		// moveTo's OnEnable reads MoveOutOfScreen, so the flag must be set before the component is
		// enabled.
		gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
		gameObject.GetComponent<moveTo>().enabled = true;
		BoneCureScene_Objects.tray.SetActive(false);
		yield return new WaitForSeconds(1);
		BoneCureScene_Objects.callShowNextTool();
	}

	public void DisableBonesInTray()
	{
		// Hides the three tray bones, one for each of the three drops.
		for(int i =0; i<=2; i++)
		{
			BoneInTray[i].SetActive(false);
		}
	}
}
