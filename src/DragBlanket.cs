/*
 * Lets the player drag a blanket onto the patient, then swaps it for the placed blanket and brings
 * in the mask. Pick-up enlarges the blanket to 1.3 and shows Pointer as the drop target, and a
 * release before the drop sends it back to (0, -4.0211) at scale 1. Once its collider overlaps
 * Pointer's collider, the dragged blanket shrinks away while BlanketAfterPick grows in. The end of
 * that grow calls onComplete, which slides Mask to x 0 and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBlanket : MonoBehaviour 
{

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Mask;
	public GameObject Pointer;

	public GameObject BlanketAfterPick;

	public GameObject ToolsParticle;

	private bool isDrag;


	void OnMouseDown()
	{
		if(!isDrag)
		{
			ToolsParticle.SetActive (false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.3f, "y", 1.3f, "time", 0.3f));
			Pointer.transform.position = new Vector3 (0f, -0.29f, 0f);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);

		}
	}

	void OnMouseUp()
	{
		if(!isDrag)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.0211f,"time",0.3f));
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.3f));
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);


		}
	}

	void OnMouseDrag()
	{
		if(isDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// The drop target is Pointer's own collider, which OnMouseDown moves to (0, -0.29) each
		// time the blanket is picked up.
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds))
		{
			BlanketAfterPick.SetActive (true);
			iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y",0f,"time",0.5f));
			iTween.ScaleTo (BlanketAfterPick, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
			Pointer.SetActive (false);
			isDrag = true;
		}
	}

	//This function will be called when the blanket has been placed...the mask will tween in for the next action
	void onComplete()
	{
		if (!GameManager.Instance.isMute) 
		{
			SoundEffectHelper.Instance.ToolCompletionSound ();
		}
		ToolsParticle.SetActive (true);
		iTween.MoveTo (Mask, iTween.Hash ("x",0f, "time", 1f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragBlanket> ());
	}
}
