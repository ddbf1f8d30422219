/*
 * Runs the screwdriver step: the player drags the screwdriver onto each placed screw in turn, and
 * a timed animation swaps it for a tightened screw. OnMouseDown aims Pointer at child `count` of
 * ScrewAfterPlacing. OnMouseDrag detects the hit and schedules GoBackToPosition. That method swaps
 * the screw and, through OpenDrag, advances `count`. After the screw at index 5, onComplete brings
 * in the clamp and removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScrewDriver : MonoBehaviour
{
	private Vector3 screenPoint;
	/// <summary>
	/// Gap between the object's position and the pointer's world point at press time, so the tool
	/// does not jump to the cursor while dragged.
	/// </summary>
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject ScrewDriverAfterPick;
	public GameObject ScrewAfterPlacing;
	public GameObject ScrewAfterTightening;
	public GameObject Tray;
	public GameObject Clamp;
	bool isDrag;
	/// <summary>
	/// True from a hit until OpenDrag runs; while set, presses and releases are ignored so the
	/// screwing animation cannot be disturbed.
	/// </summary>
	bool iscollide;
	/// <summary>
	/// Index of the current screw; it is shared by ScrewAfterPlacing and ScrewAfterTightening, so
	/// both need matching child order.
	/// </summary>
	int count = 0;
	public GameObject ScrewDriverAnim;

	public GameObject ToolParticle;
	public GameObject UpperBone;
	public GameObject LowerBone;
	//Detecting the Mouse Event of the tool clicked state and making the boolean values false
	void OnMouseDown()
	{
		if(!iscollide)
		{
			isDrag = false;
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			// moving the point item under the inactive area
			Pointer.transform.position = new Vector3(-0.31f,-0.28f,0f);
			GetComponent<MeshRenderer>().enabled = false;
			ScrewDriverAfterPick.SetActive(true);
			//Deactivating the animator
			GetComponent<Animator>().enabled = false;

				// Puts the pointer on the screw currently waiting to be tightened.
				Pointer.transform.position = ScrewAfterPlacing.transform.GetChild(count).gameObject.transform.position;
			Pointer.SetActive(true);
		}
	}

	//Detecting the Mouse Event of Click Up
	void OnMouseUp()
	{
		if(!iscollide)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.0211,"time",0.3));

			GetComponent<MeshRenderer>().enabled = true;

			ScrewDriverAfterPick.SetActive(false);
			GetComponent<Animator>().enabled = true;
			Pointer.SetActive(false);
		}
	}

	//Opening drag when the animation is completed.
	public void OpenDrag()
	{
		iscollide = false;
		GetComponent<Animator>().enabled = true;
		count = count+1;
	}
	//Animation and position of ScrewDriver for the left screw placing 
	public void GoBackToPosition()
	{
		// After the second screw is done the animation is turned by 180 degrees to face the
		// opposite side.
		if(count == 2)
		{
			ScrewDriverAfterPick.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			ScrewDriverAnim.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);
		}

		GetComponent<AudioSource>().enabled = false;
		// For indices 0 to 4 the tool returns to its tray, and OpenDrag then increments `count`.
		// At index 5 it slides off instead and no further screw follows.
		if(count < 5)
		{
			
			ScrewDriverAnim.SetActive(false);
			// The return tween's callback is what clears iscollide and advances `count`, so the
			// next drag aims at the next screw only after the tween ends.
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"y",-4.0211,"time",0.3,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			ScrewAfterPlacing.transform.GetChild(count).gameObject.SetActive(false);
			ScrewAfterTightening.transform.GetChild(count).gameObject.SetActive(true);
			GetComponent<MeshRenderer>().enabled = true;
			ScrewDriverAfterPick.SetActive(false);
			GetComponent<Animator>().enabled = true;

		}else 
		{
			ScrewDriverAnim.SetActive(false);
			ScrewAfterPlacing.transform.GetChild(count).gameObject.SetActive(false);
			ScrewAfterTightening.transform.GetChild(count).gameObject.SetActive(true);
			iTween.MoveTo(gameObject,iTween.Hash("x",-8.0f,"time",0.3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			//getting the same effects as in MouseUp event
			GetComponent<MeshRenderer>().enabled = true;
			ScrewDriverAfterPick.SetActive(false);
			GetComponent<Animator>().enabled = true;
		}


	}

	// Code is for the drag of the tool
	void OnMouseDrag()
	{
		if(isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// The hit is tested with the picked-up copy's collider, not this object's own collider.
		if(ScrewDriverAfterPick.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			// The three-second delay leaves time for the screwing animation and sound before the
			// screw is swapped.
			Invoke("GoBackToPosition",3f);
			// Screws 0 to 2 place the animation 0.8 left and 0.25 below the screw, the rest 0.8
			// right and 0.25 above, matching the rotation applied at index 2.
			if(count < 3)
			{
				ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(count).gameObject.transform.position.x-0.8f,ScrewAfterPlacing.transform.GetChild(count).gameObject.transform.position.y-0.25f,0);
			}else 
			{
				ScrewDriverAnim.transform.position = new Vector3(ScrewAfterPlacing.transform.GetChild(count).gameObject.transform.position.x+0.8f,ScrewAfterPlacing.transform.GetChild(count).gameObject.transform.position.y+0.25f,0);

			}
			Pointer.SetActive(false);
			if(!GameManager.Instance.isMute)
			{
				GetComponent<AudioSource>().enabled = true;
			}
			ScrewDriverAnim.SetActive(true);
			ScrewDriverAfterPick.SetActive(false);
			iscollide = true;
			isDrag = true;

		}
	}

	//Enableling the next tool
	void onComplete()
	{
		if(!GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive(true);
		iTween.MoveTo(Clamp,iTween.Hash("y",-4f,"time",0.3));
		// Only this script is removed; the object stays in the scene.
		Destroy (gameObject.GetComponent<DragScrewDriver> ());

	}

}
